/*
 * Zone bookmarks, kept in the user database rather than the system database, with one row expected
 * per zone.
 */
using System.Linq;

using BrimeVo.Models;

namespace BrimeVo.Data {
	public class ZoneLesezeichenRepository : RepositoryBase<BrimeVo.Models.ZoneLesezeichen> {
		public ZoneLesezeichenRepository () : base (UserDatabase.Instance) { }

		public BrimeVo.Models.ZoneLesezeichen GetByZone (int zoneId)
			=> Table.Where (z => z.ZoneId == zoneId).SingleOrDefault ();

		public int? GetFirstZoneId () {
			int zoneId = Table.Select (z => z.ZoneId).FirstOrDefault ();
			// An empty table yields the default 0, which becomes null. A stored ZoneId of 0 would
			// also read as none.
			return zoneId != 0 ? zoneId : (int?)null;
		}
	}
}
