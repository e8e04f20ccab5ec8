/*
 * Looks up Fahrzeug-to-Plakette link rows in the UserDatabase, matching on the vehicle's Id and,
 * for one pair, also on the Plakette's Id.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class FahrzeugPlaketteMapRepository : RepositoryBase<FahrzeugPlaketteMap>
	{
		public FahrzeugPlaketteMapRepository() : base(UserDatabase.Instance) { }

		public List<FahrzeugPlaketteMap> GetByFahrzeug(Fahrzeug fahrzeug)
		{
			return Table.Where(m => m.FahrzeugId == fahrzeug.Id).ToList();
		}

		public FahrzeugPlaketteMap GetByFahrzeugAndPlakette(Fahrzeug fahrzeug, Plakette plakette)
		{
			// Yields null when the pair is not linked; SingleOrDefault throws if the pair is
			// stored twice.
			return Table.Where(m => m.FahrzeugId == fahrzeug.Id && m.PlaketteId == plakette.Id).SingleOrDefault();
		}
	}
}
