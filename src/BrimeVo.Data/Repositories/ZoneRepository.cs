/*
 * Queries Zone rows in SystemDatabase.Instance for three cases: the child zones of a zone, the
 * zones of a Land, and the zones linked to a Plakette through ZonePlaketteMap rows.
 */
using System.Linq;
using System.Collections.Generic;

using BrimeVo.Models;

namespace BrimeVo.Data {
	public class ZoneRepository : RepositoryBase<BrimeVo.Models.Zone> {
		public ZoneRepository () : base (SystemDatabase.Instance) { }

		/// <summary>
		/// Zones whose ElternzoneId is null never match.
		/// </summary>
		public List<BrimeVo.Models.Zone> GetByElternzone (BrimeVo.Models.Zone zone)
			=> Table.Where (z => z.ElternzoneId == zone.Id).ToList ();

		public List<BrimeVo.Models.Zone> GetByLand (BrimeVo.Models.Land land)
			=> Table.Where (z => z.LandId == land.Id).ToList ();

		/// <summary>
		/// Each map row costs its own GetById call, and the results keep the order of the map rows.
		/// </summary>
		public List<BrimeVo.Models.Zone> GetByPlakette (BrimeVo.Models.Plakette plakette) {
			using (var repo = new ZonePlaketteMapRepository ())
				return repo.GetByPlakette (plakette).Select (m => GetById (m.ZoneId)).ToList ();
		}
	}
}
