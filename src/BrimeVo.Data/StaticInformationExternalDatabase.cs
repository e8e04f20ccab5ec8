/*
 * Extends the shared request building for reference data fetched by uid. Subclasses name their
 * table through Table and implement FetchAsync. GetHeadersAsync asks the server for that table's
 * header data, and the GetTypo3Url overload builds a POST for a chosen set of uids in every known
 * language.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BrimeVo.Models;
using BrimeVo.Data.Translation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrimeVo.Data
{
    public abstract class StaticInformationExternalDatabase<T> : ExternalDatabase where T : DatabaseObject
    {
        protected abstract Typo3Table Table { get; }

        public abstract Task<List<T>> FetchAsync();


        /// <summary>
        /// Joins uids and language ids with commas. The uids 3, 7 and 12 become "3,7,12", and the
        /// language ids are joined the same way from LanguageManager.Sprachen.
        /// </summary>
        protected string GetTypo3Url(Typo3Table table, IEnumerable<int> uids, out FormUrlEncodedContent parameters)
        {
            string url = GetTypo3Url(table, out Dictionary<string, string> parameterDictionary);
            parameterDictionary.Add("tx_dradevel_statusapp[uids]", string.Join(",", uids));
            parameterDictionary.Add("tx_dradevel_statusapp[spraches]",
                string.Join(",", LanguageManager.Sprachen.Select(l => l.Id)));

            parameters = new FormUrlEncodedContent(parameterDictionary);

            return url;
        }


        /// <summary>
        /// Sends a GET with the query string written out in full. It uses the same page, controller
        /// and table parameters as the reference-data branch of GetTypo3Url, but with allesHash as
        /// actionOrg. Unlike GetJsonContent, any non-success status throws, and the plain
        /// HttpClient keeps its default timeout.
        /// </summary>
        protected async Task<JToken> GetHeadersAsync()
        {
            string tableName = GetTableName(Table);

            using (HttpClient client = new HttpClient())
            using (
                var response =
                    await client.GetAsync(Helpers.ServerUrl.Of(
                        @"https://www.zonenstatus.example/index.php?id=777"
                        + @"&tx_dradevel_statusapp[action]=jsonOutput"
                        + @"&tx_dradevel_statusapp[controller]=StatusApp"
                        + @"&tx_dradevel_statusapp[lizenz]=LICENSE_KEY_PLACEHOLDER"
                        + @"&tx_dradevel_statusapp[tstamp]="
                        + @"&tx_dradevel_statusapp[signatur]="
                        + @"&tx_dradevel_statusapp[tabelle]=" + tableName
                        + @"&tx_dradevel_statusapp[output]=json"
                        + @"&tx_dradevel_statusapp[actionOrg]=allesHash"
                        + @"&tx_dradevel_statusapp[sprache4hash]=2"
                        ))
                    )
            {
                if (!response.IsSuccessStatusCode)
                {
                    throw new HttpRequestException(
                        "Fehler beim Abrufen der Header: Server hat Fehler " + (int)response.StatusCode + " zurückgegeben.");
                }

                var o = JObject.Parse(await response.Content.ReadAsStringAsync());
                // The reply must hold a "result" object keyed by the server table name, the same
                // name GetTableName supplied for the query.
                return o["result"][tableName];
            }
        }
    }
}
