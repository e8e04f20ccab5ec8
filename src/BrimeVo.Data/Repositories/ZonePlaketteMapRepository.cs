/*
 * Queries the zone–Plakette mapping table in the system database from either side. It returns all
 * mapping rows for one zone or for one Plakette as lists, and the entity overloads pass on the Id.
 */
using System.Linq;
using System.Collections.Generic;

using BrimeVo.Models;
using SQLite;
using Newtonsoft.Json.Linq;

namespace BrimeVo.Data {
	public class ZonePlaketteMapRepository : RepositoryBase<BrimeVo.Models.ZonePlaketteMap> {
		public ZonePlaketteMapRepository () : base (SystemDatabase.Instance) { }

		public List<BrimeVo.Models.ZonePlaketteMap> GetByZone (int zoneId)
			=> Table.Where (m => m.ZoneId == zoneId).ToList ();

		public List<BrimeVo.Models.ZonePlaketteMap> GetByZone (BrimeVo.Models.Zone zone)
			=> GetByZone (zone.Id);

		public List<BrimeVo.Models.ZonePlaketteMap> GetByPlakette (int plaketteId)
			=> Table.Where (m => m.PlaketteId == plaketteId).ToList ();

		public List<BrimeVo.Models.ZonePlaketteMap> GetByPlakette (BrimeVo.Models.Plakette plakette)
			=> GetByPlakette (plakette.Id);
	}
}
