/*
 * Gives plain RepositoryBase access to Plakettengruppe rows in the SystemDatabase.
 */
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class PlakettengruppeRepository : RepositoryBase<Plakettengruppe>
	{
		public PlakettengruppeRepository() : base(SystemDatabase.Instance) { }
	}
}
