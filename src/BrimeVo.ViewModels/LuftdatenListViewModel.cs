/*
 * Fetches air-measurement readings for one zone and one day by POSTing a form-encoded request,
 * parses the JSON array reply into a read-only list of view models, and caches that list by
 * calendar date. Each outcome, whether success, no data, server error, no connection or unreadable
 * data, is returned as a FetchResult value rather than thrown.
 */
using BrimeVo.Data.Translation;
using BrimeVo.Helpers.Extensions;
using BrimeVo.Models;
using BrimeVo.ViewModels.ModelBased;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace BrimeVo.ViewModels
{
    public class LuftdatenFetchResult
    {
        #region Properties

        public bool NoData { get; internal set; }

        public bool Cancelled { get; internal set; }

        public string Message { get; internal set; }

        public IEnumerable<LuftdatumViewModel> Data { get; internal set; }

        #endregion
    }

    public class LuftdatenListViewModel
    {
        #region Properties

        private readonly int zoneId;
        /// <summary>
        /// Starts as default(DateTime), so the first real date always triggers a request.
        /// </summary>
        private DateTime lastTimestamp;

        /// <summary>
        /// Null until the first successful fetch; errors and empty replies leave the previous list
        /// in place.
        /// </summary>
        public ReadOnlyCollection<LuftdatumViewModel> Luftdaten { get; private set; }

        #endregion

        public LuftdatenListViewModel(int zoneId)
        {
            this.zoneId = zoneId;
        }

        public async Task<FetchResult> FetchLuftdatenAsync(DateTime timestamp)
        {
            // Only the date part is compared, so 09:00 and 18:00 on the same day reuse the cached
            // list without a request.
            if(timestamp.Date == lastTimestamp.Date) // Data from timestamp is already fetched, reuse fetched data
            {
                return FetchResult.Ok;
            }

            var apiUrl = @"https://www.airstatus.example/index.php?id=2000";

            // The timestamp is sent as Unix seconds and the language id comes from the current
            // LanguageManager.
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "tx_greenzones_statusapp[controller]", "StatusApp" },
                { "tx_greenzones_statusapp[action]", "messdaten" },
                { "tx_greenzones_statusapp[statusApp][zone]", zoneId.ToString() },
                { "tx_greenzones_statusapp[statusApp][datum]", timestamp.ToUnixTimeSeconds().ToString() },
                { "tx_greenzones_statusapp[statusApp][L]", CommonServiceLocator.ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Id.ToString() }
            });

            try
            {
                using (var client = new HttpClient(new ModernHttpClient.NativeMessageHandler()))
                using (var response = await client.PostAsync(Helpers.ServerUrl.Of(apiUrl), content))
                {
                    // Only status 500 is mapped here; any other status falls through to parsing,
                    // where an unparsable body ends as InvalidData.
                    if(response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        return FetchResult.InternalServerError;
                    }

                    // The body must be a JSON array, otherwise JArray.Parse throws and the general
                    // catch returns InvalidData.
                    var json = JArray.Parse(await response.Content.ReadAsStringAsync());

                    if (json.Count == 0)
                    {
                        return FetchResult.NoData;
                    }

                    // The reading time arrives as Unix seconds, is read as int, and is converted
                    // to a UTC DateTime.
                    Luftdaten = json
                        .Select(l => new Luftdatum
                        {
                            Titel = l["titel"].Value<string>(),
                            Kurztitel = l["kurztitel"].Value<string>(),
                            Einheit = l["einheit"].Value<string>(),
                            Wert = l["wert"].Value<decimal>(),
                            Copyright = l["copyright"].Value<string>(),
                            Timestamp = DateTimeOffset
                                .FromUnixTimeSeconds((long)
                                  l["timestamp"].Value<int>())
                                  .UtcDateTime,
                            Status = l["status"].Value<int>()
                        })
                        .ToList()
                        .Select(l => new LuftdatumViewModel(l))
                        .ToList()
                        .AsReadOnly();

                    // The cache date is set only after mapping succeeds, so a failed fetch is
                    // retried on the next call.
                    lastTimestamp = timestamp;
                }
            }
            catch(WebException we)
            {
                // A connection failure means no network; every other web error is reported as a
                // server error.
                if(we.Status == WebExceptionStatus.ConnectFailure)
                {
                    return FetchResult.NoInternet;
                }
                else
                {
                    return FetchResult.InternalServerError;
                }
            }
            catch (Exception)
            {
                return FetchResult.InvalidData;
            }

            return FetchResult.Ok;
        }
    }
}
