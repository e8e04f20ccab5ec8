/*
 * Looks up which Sondereigenschaften are linked to a Fahrzeug in the UserDatabase, returning all
 * link rows of one vehicle or the one row for a pair.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class FahrzeugSondereigenschaftMapRepository : RepositoryBase<FahrzeugSondereigenschaftMap>
	{
		public FahrzeugSondereigenschaftMapRepository() : base(UserDatabase.Instance) { }

		public List<FahrzeugSondereigenschaftMap> GetByFahrzeug(Fahrzeug fahrzeug)
		{
			return Table.Where(m => m.FahrzeugId == fahrzeug.Id).ToList();
		}

		public FahrzeugSondereigenschaftMap GetByFahrzeugAndSondereigenschaft(Fahrzeug fahrzeug, Sondereigenschaft sondereigenschaft)
		{
			// Returns null if the pair has no link row, and throws if more than one exists.
			return Table.Where(m => m.FahrzeugId == fahrzeug.Id && m.SondereigenschaftId == sondereigenschaft.Id).SingleOrDefault();
		}
	}
}
