/*
 * Builds and sends form-encoded POST requests to a Typo3 status endpoint and parses the JSON
 * replies. GetTypo3Url picks the target page and fills a parameter dictionary for a Typo3Table.
 * GetTableName supplies the server-side table name that goes into those parameters. Subclasses add
 * their own parameters to the dictionary, wrap it as FormUrlEncodedContent and pass it with the
 * URL to GetJsonContent. Each request uses a fresh HttpClient over a NativeMessageHandler, and no
 * HTTP state is kept between calls.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using CommonServiceLocator;
using BrimeVo.Helpers;
using BrimeVo.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using ModernHttpClient;

namespace BrimeVo.Data
{
    public class ExternalDatabase
    {
        /// <summary>
        /// Sends one GET to a fixed page and throws the response away; only the side effect of the
        /// request matters.
        /// </summary>
        protected async Task InitializeHttpClientAsync()
        {
            // Any exception from the request is caught and dropped, so the method always
            // completes, even when the server cannot be reached.
            try
            {
                using (HttpClient externalHttpClient = new HttpClient(new NativeMessageHandler()))
                    await externalHttpClient.GetAsync(ServerUrl.Of(@"https://www.zonenstatus.example/index.php?id=2744"));
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Returns the page URL and hands back through the out parameter a dictionary already
        /// holding the controller, licence and output entries. Callers then add their own entries
        /// before encoding it, which is why it is returned as a mutable dictionary rather than as
        /// finished content. An unsupported table throws before any URL is returned.
        /// </summary>
        protected string GetTypo3Url(Typo3Table table, out Dictionary<string, string> parameters)
        {
            parameters = new Dictionary<string, string>
                          {
                              {"tx_dradevel_statusapp[controller]", "StatusApp"},

                              // Lizenz Importer
                              {"tx_dradevel_statusapp[lizenz]", "LICENSE_KEY_PLACEHOLDER"},
                              {"tx_dradevel_statusapp[tstamp]", ""},
                              {"tx_dradevel_statusapp[signatur]", ""},


                              {"tx_dradevel_statusapp[output]", @"json"}
                          };

            string url;
            switch ( table )
            {
                // Both Zonenmeldung tables use the same page and action and differ only in the
                // table name sent, placed under the statusApp sub-key.
                case Typo3Table.ZonenmeldungFinal:
                    url = @"https://www.zonenstatus.example/index.php?id=2743";
                    parameters.Add("tx_dradevel_statusapp[action]", "zmExport");
                    parameters.Add("tx_dradevel_statusapp[statusApp][tabelle]", GetTableName(table));
                    break;

                case Typo3Table.ZonenmeldungZeitlich:
                    url = @"https://www.zonenstatus.example/index.php?id=2743";
                    parameters.Add("tx_dradevel_statusapp[action]", "zmExport");
                    parameters.Add("tx_dradevel_statusapp[statusApp][tabelle]", GetTableName(table));
                    break;

                // The pre-warning export sends no table name, since the action alone identifies
                // the data.
                case Typo3Table.Zonenvorwarnung:
                    url = @"https://www.zonenstatus.example/index.php?id=2744";
                    parameters.Add("tx_dradevel_statusapp[action]", "zvwExport");
                    break;

                // Every reference-data table shares one page and the jsonOutput/allesExport pair;
                // here the table name goes in the plain tabelle key, not the statusApp sub-key
                // used above.
                case Typo3Table.Zone:
                case Typo3Table.Land:
                case Typo3Table.Plakette:
                case Typo3Table.Shop:
                case Typo3Table.Fahrzeugart:
                case Typo3Table.Zonenstatus:
                case Typo3Table.Fahrzeugkategorie:
                case Typo3Table.Zonenvorwarnwart:
                case Typo3Table.Kraftstoff:
                case Typo3Table.Plakettengruppe:
                case Typo3Table.Euronorm:
                case Typo3Table.Sondereigenschaft:
                case Typo3Table.SondereigenschaftAusprägung:
                    // Only Zone requests also send an explanation type, chosen from the app
                    // edition: fleetapp for the fleet edition, basicapp for any other edition.
                    if (table == Typo3Table.Zone)
                    {
                        var edition = ServiceLocator.Current.GetInstance<IVersionHelper>().Edition;
                        parameters.Add("tx_dradevel_statusapp[erklaerungTyp]", edition == AppEdition.Fleetapp ? "fleetapp" : "basicapp");
                    }

                    url = @"https://www.zonenstatus.example/index.php?id=777";
                    parameters.Add("tx_dradevel_statusapp[action]", "jsonOutput");
                    parameters.Add("tx_dradevel_statusapp[actionOrg]", "allesExport");
                    parameters.Add("tx_dradevel_statusapp[tabelle]", GetTableName(table));

                    break;

                // Any enum value not listed above, such as a newly added one, throws here rather
                // than sending a request to the wrong page.
                default:
                    throw new NotImplementedException(
                        "Für diese Typo3-Tabelle kann keine URL zum Abrufen zusammengestellt werden.");
            }

            return url;
        }


        /// <summary>
        /// Maps each Typo3Table to the table name the server expects. Several enum names differ
        /// from the server names, so it cannot be derived from the enum name. The result is sent as
        /// a request parameter, and StaticInformationExternalDatabase also uses it as the key into
        /// the header reply.
        /// </summary>
        protected string GetTableName(Typo3Table table)
        {
            switch ( table )
            {
                case Typo3Table.ZonenmeldungFinal: // tx_dradevel_domain_model_zonenmeldungfinal
                    return "tx_dradevel_domain_model_zonenmeldungfinal";

                case Typo3Table.ZonenmeldungZeitlich: // tx_dradevel_domain_model_zonenmeldungzeitlich
                    return "tx_dradevel_domain_model_zonenmeldungzeitlich";

                case Typo3Table.Zonenvorwarnung: // tx_dradevel_domain_model_zonenvorwarnung
                    return "tx_dradevel_domain_model_zonenvorwarnung";

                case Typo3Table.Zone: // tx_dradevel_domain_model_zone
                    return "tx_dradevel_domain_model_zone";

                case Typo3Table.Land: // static_countries
                    return "static_countries";

                case Typo3Table.Plakette: // tx_dradevel_domain_model_plakettenart
                    return "tx_dradevel_domain_model_plakettenart";

                case Typo3Table.Shop: // tx_dradevel_domain_model_shop
                    return "tx_dradevel_domain_model_shop";

                case Typo3Table.Fahrzeugart: // tx_dradevel_domain_model_fahrzeugart
                    return "tx_dradevel_domain_model_fahrzeugart";

                case Typo3Table.Zonenstatus: // tx_dradevel_domain_model_zonenstatus
                    return "tx_dradevel_domain_model_zonenstatus";

                case Typo3Table.Fahrzeugkategorie: // tx_dradevel_domain_model_fahrzeugartgruppe
                    return "tx_dradevel_domain_model_fahrzeugartgruppe";

                case Typo3Table.Zonenvorwarnwart: // tx_dradevel_domain_model_zonenvorwarnart
                    return "tx_dradevel_domain_model_zonenvorwarnart";

                case Typo3Table.Kraftstoff: // tx_dradevel_domain_model_kraftstoffart
                    return "tx_dradevel_domain_model_kraftstoffart";

                case Typo3Table.Plakettengruppe: // tx_dradevel_domain_model_plakettengruppenart
                    return "tx_dradevel_domain_model_plakettengruppenart";

                case Typo3Table.Euronorm: // tx_dradevel_domain_model_euronorm
                    return "tx_dradevel_domain_model_euronorm";

                case Typo3Table.Sondereigenschaft: // tx_dradevel_domain_model_ausnahmekategorie
                    return "tx_dradevel_domain_model_ausnahmekategorie";

                case Typo3Table.SondereigenschaftAusprägung: // tx_dradevel_domain_model_ausnahme
                    return "tx_dradevel_domain_model_ausnahme";

                default:
                    throw new NotImplementedException(
                        "Für diese Typo3-Tabelle wurde kein Name definiert.");
            }
        }


        /// <summary>
        /// POSTs the form content and parses the reply body as a JSON object. It throws
        /// HttpRequestException only for status 500 and 503; the body of any other status, success
        /// or not, is parsed. It returns null when the body is not a JSON object, so callers must
        /// handle null.
        /// </summary>
        protected async Task<JObject> GetJsonContent(string url, FormUrlEncodedContent parameters)
        {
            // The client-wide limit of ten minutes bounds the whole request, and the handler gets
            // its own two-minute limit below.
            var timeout = TimeSpan.FromMinutes(10);
            var nativeMessageHandler = new NativeMessageHandler();
            // Setting the handler timeout may throw on some platforms; the exception is ignored
            // and only the client timeout then applies.
            try
            {
                nativeMessageHandler.Timeout = TimeSpan.FromMinutes(2);
            }
            catch (Exception)
            {
            }
            using (HttpClient client = new HttpClient(nativeMessageHandler)
            {
                Timeout = timeout
            })
            {
                using (
                var response = await client.PostAsync(ServerUrl.Of(url),parameters)
                    )
                {
                    if (response.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        throw new HttpRequestException("Fehler beim Abrufen der zu importierenden Daten: Server hat Fehler 500 zurückgegeben.");
                    }

                    if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        throw new HttpRequestException("Fehler beim Abrufen der zu importierenden Daten: Server hat Fehler 503 zurückgegeben.");
                    }

                    var content = await response.Content.ReadAsStringAsync();

                    // A body that is empty, not JSON, or a JSON array makes JObject.Parse throw,
                    // and this turns every such case into a null result.
                    try
                    {
                        return JObject.Parse(content);
                    }
                    catch (Exception )
                    {
                        return null;
                    }
                }
            }
        }
    }
}
