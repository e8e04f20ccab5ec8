/*
 * Reads Plakette rows from the SystemDatabase and filters them by Land, by Plakettengruppe or by
 * the IsDefault flag. It can also resolve the Plaketten of a Zone through
 * ZonePlaketteMapRepository. Nested static classes group fixed Plakette Ids by country.
 */
using System.Collections.Generic;
using System.Linq;
using BrimeVo.Models;

namespace BrimeVo.Data
{
	public class PlaketteRepository : RepositoryBase<Plakette>
	{
		public PlaketteRepository() : base(SystemDatabase.Instance) { }

		public List<Plakette> GetByZone(int zoneId)
		{
			// One GetById call per Zone map row, keeping map-row order; ToList runs before the
			// using block ends and disposes the map repository.
			using (var repo = new ZonePlaketteMapRepository())
				return repo.GetByZone(zoneId).Select(m => GetById(m.PlaketteId)).ToList();
		}

		public List<Plakette> GetByZone(Zone zone)
		{
			return GetByZone(zone.Id);
		}

		public List<Plakette> GetByLand(int landId)
		{
			return Table.Where(p => p.LandId == landId).ToList();
		}

		public List<Plakette> GetByLand(Land land)
		{
			return GetByLand(land.Id);
		}

		public List<Plakette> GetByGruppe(int plakettengruppeId)
		{
			return Table.Where(p => p.PlakettengruppeId == plakettengruppeId).ToList();
		}

		public List<Plakette> GetByGruppe(Plakettengruppe plakettengruppe)
		{
			return GetByGruppe(plakettengruppe.Id);
		}

		/// <summary>
		/// Expects at most one default per Plakettengruppe: the result is null when the group has
		/// none, and SingleOrDefault throws when two are flagged.
		/// </summary>
		public Plakette GetDefaultByGruppe(int plakettengruppeId)
		{
			return Table.Where(p => p.PlakettengruppeId == plakettengruppeId && p.IsDefault == true).SingleOrDefault();
		}

		public Plakette GetDefaultByGruppe(Plakettengruppe plakettengruppe)
		{
			return GetDefaultByGruppe(plakettengruppe.Id);
		}

		/// <summary>
		/// Complements GetDefaultByGruppe: together they split a group into its default Plakette
		/// and the rest.
		/// </summary>
		public List<Plakette> GetByGruppeWithoutDefault(int plakettengruppeId)
		{
			return Table.Where(p => p.PlakettengruppeId == plakettengruppeId && p.IsDefault == false).ToList();
		}

		public List<Plakette> GetByGruppeWithoutDefault(Plakettengruppe plakettengruppe)
		{
			return GetByGruppeWithoutDefault(plakettengruppe.Id);
		}

		/// <summary>
		/// Holt alle Defaults
		/// </summary>
		/// <returns>Liste mit Plaketten</returns>
		public List<Plakette> GetAllDefaults()
		{
			// Sorted by PlakettengruppeId, so with one default per group the list holds one entry
			// per group in ascending group Id.
			return Table.Where(p => p.IsDefault == true).OrderBy(p => p.PlakettengruppeId).ToList();
		}

		/// <summary>
		/// These are Plakette Ids for Germany, not the Land Ids of LandRepository, even though the
		/// class shares the country name.
		/// </summary>
		public static class Deutschland
		{
			public const int Plakette4Grün = 1;
			public const int Plakette3Gelb = 2;
			public const int Plakette2Rot = 3;

			public const int PlaketteKeine = 22;

			public const int EPlakette = 389;
		}

		public static class Frankreich
		{
			public const int CritairEGrün = 12;
			public const int Critair1Violett = 13;
			public const int Critair2Gelb = 14;
			public const int Critair3Orange = 15;
			public const int Critair4Braun = 16;
			public const int Critair5Grau = 17;

			public const int CritairKeine = 21;
		}

		public static class Spanien
		{
			public const int Plakette0 = 333;
			public const int PlaketteEco = 332;
			public const int PlaketteC = 331;
			public const int PlaketteB = 330;

			public const int PlaketteKeine = 329;
		}

		public static class Österreich
		{
			public const int Plakette6Violett = 6;
			public const int Plakette5Blau = 5;
			public const int Plakette4Grün = 4;
			public const int Plakette3Gelb = 9;
			public const int Plakette2Rot = 8;
			public const int Plakette1Schwarz = 7;

			public const int PlaketteKeine = 20;
		}
	}
}
