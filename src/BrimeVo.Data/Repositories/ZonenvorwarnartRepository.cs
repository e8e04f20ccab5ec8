/*
 * Plain repository for Zonenvorwarnart rows in the system database.
 */
using BrimeVo.Models;

namespace BrimeVo.Data {
	public class ZonenvorwarnartRepository : RepositoryBase<BrimeVo.Models.Zonenvorwarnart> {
		public ZonenvorwarnartRepository () : base (SystemDatabase.Instance) { }
	}
}
