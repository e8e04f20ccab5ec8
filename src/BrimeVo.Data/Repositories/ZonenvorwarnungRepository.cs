/*
 * Reads zone pre-warnings from the system database. The main lookup finds the newest pre-warning
 * for a zone within a window around a display date. If the zone has none, it walks up the chain of
 * parent zones until one is found or the chain ends.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using BrimeVo.Models;
using Newtonsoft.Json.Linq;

namespace BrimeVo.Data {
	public class ZonenvorwarnungRepository : RepositoryBase<BrimeVo.Models.Zonenvorwarnung> {
		public ZonenvorwarnungRepository () : base (SystemDatabase.Instance) { }

		public IEnumerable<BrimeVo.Models.Zonenvorwarnung> GetByZone (int zoneId)
			=> Table.Where (z => z.ZoneId == zoneId);

		public IEnumerable<BrimeVo.Models.Zonenvorwarnung> GetByZone (BrimeVo.Models.Zone zone)
			=> GetByZone (zone.Id);

		public IEnumerable<BrimeVo.Models.Zonenvorwarnung> GetByZonenvorwarnart (int zonenvorwarnartId)
			=> Table.Where (z => z.ZonenvorwarnartId == zonenvorwarnartId);

		public IEnumerable<BrimeVo.Models.Zonenvorwarnung> GetByZonenvorwarnart (BrimeVo.Models.Zonenvorwarnart zonenvorwarnart)
			=> GetByZonenvorwarnart (zonenvorwarnart.Id);

		public BrimeVo.Models.Zonenvorwarnung GetNewestByZoneAndElternzoneAndDate (int zoneId, DateTime displayDate) {
			int? currentZoneId = zoneId;

			// The window runs from noon of the previous day to noon of displayDate's day, with
			// both ends inclusive. Example: displayDate day D at 18:00 gives D-1 12:00 to D 12:00.
			// A warning at D 13:00 only falls in the next day's window.
			DateTime spätesteEinstellZeit = displayDate.Date.AddHours (12);
			DateTime frühesteEinstellzeit = (displayDate.Date < DateTime.Today) ? spätesteEinstellZeit.AddDays (-1) : spätesteEinstellZeit.AddDays (-1);
			
			using (var zonenRepo = new ZoneRepository()) {
				// Checks the zone itself first, then each ElternzoneId in turn. The first zone
				// with a warning in the window wins, and its newest warning is returned.
				do {
					BrimeVo.Models.Zonenvorwarnung result = Table.Where (z => z.ZoneId == currentZoneId && z.Timestamp <= spätesteEinstellZeit && z.Timestamp >= frühesteEinstellzeit).OrderByDescending (z => z.Timestamp).FirstOrDefault ();
					if (result != null)
						return result;

					BrimeVo.Models.Zone currentZone = zonenRepo.GetById (currentZoneId.Value);
					currentZoneId = currentZone.ElternzoneId;
				} while (currentZoneId != null);
			}
			
			return null; // Es wurde keine Zonenvorwarnung für die überliegenden Zonen gefunden
		}

		/// <summary>
		/// Newest by highest local Id, not by Timestamp.
		/// </summary>
		public BrimeVo.Models.Zonenvorwarnung GetNewest ()
			=> Table.OrderByDescending (z => z.Id).FirstOrDefault ();
	}
}
