/*
 * Fetches time-based zone reports newer than a given uid from the remote server and turns the JSON
 * reply into ZonenmeldungZeitlich entities. Each top-level JSON property except "greenzones" is
 * one record. A record listing several vehicle-type ids becomes one entity per id. A null reply
 * gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrimeVo.Helpers;
using BrimeVo.Models;
using Newtonsoft.Json.Linq;

namespace BrimeVo.Data {
	public class ZonenmeldungZeitlichExternalDatabase : DynamicInformationExternalDatabase<BrimeVo.Models.ZonenmeldungZeitlich> {
		public override async Task<List<BrimeVo.Models.ZonenmeldungZeitlich>> FetchNewerThanAsync (int? newerThanUid) {
			List<BrimeVo.Models.ZonenmeldungZeitlich> result = new List<BrimeVo.Models.ZonenmeldungZeitlich> ();

			// A null uid is requested as 0. GetTypo3Url also supplies, through the out parameter,
			// the form body that is sent with the request.
			String reqUrl = GetTypo3Url (Typo3Table.ZonenmeldungZeitlich, newerThanUid ?? 0, out FormUrlEncodedContent fd);
			JObject json = await GetJsonContent (reqUrl, fd);

			if (json == null)
				return result;

			foreach (KeyValuePair<String, JToken> kp in json) {
				// "greenzones" is not a report record, so it is skipped.
				if (kp.Key == "greenzones")
					continue;

				JToken token = kp.Value;

				// In der Datenbank auf dem Server kann die Fahrzeugart_ids auch mehrere (durch Komma getrennt) Zahlen enthalten
				String fahrzeugartIdsStr = token["fahrzeugart_ids"].Value<String> ();
				// An empty value or "false" means no vehicle type, so the whole record is dropped.
				if (String.IsNullOrEmpty (fahrzeugartIdsStr) || fahrzeugartIdsStr.ToLower () == "false")
					continue;

				String[] fahrzeugartIds = fahrzeugartIdsStr.Split (new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

				foreach (String fzaId in fahrzeugartIds) {
					// Example: "3,5" gives two entities that share uid, zone, Plakette and status,
					// with FahrzeugartId 3 and 5. Int32.Parse throws on a non-numeric part. datum
					// is in Unix seconds and is converted to a UTC DateTime.
					BrimeVo.Models.ZonenmeldungZeitlich entity = new BrimeVo.Models.ZonenmeldungZeitlich () {
						Typo3Id = token["uid"].Value<Int32> (),
						ZoneId = token["zone_id"].Value<Int32> (),
						PlaketteId = token["plakettenart_id"].Value<Int32> (),
						ZonenstatusId = token["zonenstatus_id"].Value<Int32> (),
						FahrzeugartId = Int32.Parse (fzaId),

						Timestamp = System.DateTimeOffset.FromUnixTimeSeconds (token["datum"].Value<Int64> ()).UtcDateTime,

						HebtZonenmeldungAuf = token["hebt_meldung_auf"].Value<Boolean> ()
					};

					result.Add (entity);
				}
			}

			return result;
		}
	}
}
