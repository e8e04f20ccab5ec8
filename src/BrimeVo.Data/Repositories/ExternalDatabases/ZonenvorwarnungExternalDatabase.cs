/*
 * Fetches zone pre-warnings newer than a given uid from the remote server. It maps each top-level
 * JSON record except "greenzones" to one Zonenvorwarnung, and a null reply gives an empty list.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using BrimeVo.Helpers;
using BrimeVo.Models;
using Newtonsoft.Json.Linq;

namespace BrimeVo.Data {
	public class ZonenvorwarnungExternalDatabase : DynamicInformationExternalDatabase<BrimeVo.Models.Zonenvorwarnung> {
		public override async Task<List<BrimeVo.Models.Zonenvorwarnung>> FetchNewerThanAsync (int? newerThanUid) {
			List<BrimeVo.Models.Zonenvorwarnung> result = new List<BrimeVo.Models.Zonenvorwarnung>();

			// A null uid is requested as 0.
			string reqUrl = GetTypo3Url (Typo3Table.Zonenvorwarnung, newerThanUid ?? 0, out FormUrlEncodedContent fd);
			JObject json = await GetJsonContent (reqUrl, fd);

			if (json == null)
				return result;

			foreach (KeyValuePair<string, JToken> kp in json) {
				if (kp.Key == "greenzones")
					continue;

				JToken token = kp.Value;

				// datum holds Unix seconds and is stored as a UTC DateTime.
				BrimeVo.Models.Zonenvorwarnung entity = new BrimeVo.Models.Zonenvorwarnung () {
					Typo3Id = token["uid"].Value<int> (),
					ZoneId = token["zone_id"].Value<int> (),
					ZonenvorwarnartId = token["zonenvorwarnart_id"].Value<int> (),

					Timestamp = System.DateTimeOffset.FromUnixTimeSeconds (token["datum"].Value<long> ()).UtcDateTime
				};

				result.Add (entity);
			}

			return result;
		}
	}
}
