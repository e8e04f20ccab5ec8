/*
 * Reads time-based zone reports from the system database. The main query finds the report in force
 * for a zone, Plakette and vehicle type at a given time.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using BrimeVo.Models;
using Newtonsoft.Json.Linq;

namespace BrimeVo.Data {
	public class ZonenmeldungZeitlichRepository : RepositoryBase<BrimeVo.Models.ZonenmeldungZeitlich> {
		public ZonenmeldungZeitlichRepository () : base (SystemDatabase.Instance) { }

		/// <summary>
		/// Takes the newest report whose Timestamp is at or before forDate. Example: with reports
		/// at 08:00 and 14:00 and forDate 12:00, the 08:00 report is returned. Parameters bind to
		/// the ? marks in order. Returns null if no report matches.
		/// </summary>
		public BrimeVo.Models.ZonenmeldungZeitlich GetByZoneAndPlaketteAndFahrzeugartAndDate (int zoneId, int plaketteId, int fahrzeugartId, DateTime forDate)
			=> this.context.Connection.Query<BrimeVo.Models.ZonenmeldungZeitlich> (@"
				/* Erst holen wir alle Meldungen die in Frage kommen. Es kann passieren, dass es zwei Zonenmeldungen mit gleicher Zone, Plakette, Fahrzeugart und Timestamp gibt (nämlich, wenn eine falsche Zonenmeldung mit einer neuen überschrieben werden soll). In diesem Fall gewinnt die Meldung mit der größeren Typo3Id. */
				SELECT * FROM ZonenmeldungZeitlich
				WHERE ZoneId = ? AND PlaketteId = ? AND FahrzeugartId = ? AND Timestamp <= ? 
				ORDER BY Timestamp DESC, Typo3Id DESC",
			new List<object> () { zoneId, plaketteId, fahrzeugartId, forDate }.ToArray ()).FirstOrDefault ();

		/// <summary>
		/// Newest by highest local Id, not by Timestamp or Typo3Id.
		/// </summary>
		public BrimeVo.Models.ZonenmeldungZeitlich GetNewest ()
			=> Table.OrderByDescending (z => z.Id).FirstOrDefault ();
	}
}
