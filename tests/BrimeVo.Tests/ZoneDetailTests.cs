/*
 * Opens a zone's detail from the map and checks the shop link and the air-quality part. The app's
 * requests are answered by Luftdaten, or, where no server is set up, they go to the closed port
 * the app starts with.
 */
using System;
using System.Net;
using System.Web;
using Android.App;
using Xunit;

namespace BrimeVo.Tests
{
    public class ZoneDetailTests
    {
        /// <summary>
        /// Goes through DateTimeOffset, so a local time such as today's midnight becomes Unix
        /// seconds at the machine's offset.
        /// </summary>
        static long Unix(DateTime tag) => new DateTimeOffset(tag).ToUnixTimeSeconds();

        // The air quality server as a test answers it: Berlin's nitrogen dioxide at noon, higher before today; no
        // measurements of the other zones.
        static (int, string) Luftdaten(HttpListenerRequest request, string body)
        {
            var anfrage = HttpUtility.ParseQueryString(body);
            // Any other zone gets an empty list, which the app shows as its no-data message.
            if (anfrage["tx_greenzones_statusapp[statusApp][zone]"] != "601")
                return (200, "[]");
            // A requested date before today's midnight gets 52.7 and today gets 38.4. The
            // timestamp is always noon today, shown as 12:00.
            var wert = long.Parse(anfrage["tx_greenzones_statusapp[statusApp][datum]"]) < Unix(DateTime.Today) ? "52.7" : "38.4";
            return (200, $"[{{\"titel\":\"Stickstoffdioxid\",\"kurztitel\":\"NO<sub>2</sub>\",\"einheit\":\"µg/m³\",\"wert\":{wert},\"copyright\":\"UBA\",\"timestamp\":{Unix(DateTime.Today.AddHours(12))},\"status\":2}}]");
        }

        static void OpenZone(AndroidHost host, string lat, string lon)
        {
            host.Execute($"map {lat} {lon}");
            // Taps the first row of the overlay list at that point, which opens the zone's detail.
            host.Execute("item overlayListView 0");
        }

        [Fact]
        public void ShopRowOfAForbiddenStatusOpensTheShopLinkInTheAppsLanguage()
        {
            // Started in English, so the shop link carries the en path.
            var host = TestApp.StartWithDefaultVehicle("en");
            OpenZone(host, "52.5100", "13.4000");
            Assert.Contains("\"Order sticker\"", host.Screen);

            host.Execute("item list_einfahrstatus 0");

            Assert.Contains("! the browser opens https://www.shop.example/en/environmental-sticker?mtm_campaign=app&mtm_kwd=droid", host.Screen);
        }

        [Fact]
        public void MeasurementsTheServerAnswersShowForTheDayShown()
        {
            var host = TestApp.StartWithDefaultVehicle();
            using var server = new OwnServer(Luftdaten);
            OpenZone(host, "52.5100", "13.4000");
            Assert.Contains("[statusCircleView] View bg=#FFF28C13\n[text_luftdatum_kurztitel] TextView \"NO2\"\n[text_luftdatum_titel] TextView \"Stickstoffdioxid\"\n"
                + "[text_luftdatum_wert] TextView \"38.4 µg/m³\"\n[text_luftdatum_zeit] TextView \"12:00\"", host.Screen);

            // Going back makes the app ask for an earlier date, which Luftdaten answers with the
            // higher value.
            host.Execute("tap button_frueher");

            Assert.Contains("[text_luftdatum_wert] TextView \"52.7 µg/m³\"", host.Screen);
        }

        [Fact]
        public void ZoneWithoutMeasurementsShowsTheNoDataMessage()
        {
            var host = TestApp.StartWithDefaultVehicle();
            using var server = new OwnServer(Luftdaten);

            OpenZone(host, "50.8395", "4.3625");

            Assert.Contains("[text_luftdaten_meldung] TextView \"Für diese Zone liegen keine Luftdaten vor.\"", host.Screen);
        }

        [Fact]
        public void WithNoServerReachableTheAirQualitySaysThereIsNoInternet()
        {
            // No OwnServer here, so the request meets the closed port and the app shows its
            // no-connection message.
            var host = TestApp.StartWithDefaultVehicle();

            OpenZone(host, "52.5100", "13.4000");

            Assert.Contains("[text_luftdaten_meldung] TextView \"Keine Internetverbindung. Bitte prüfen Sie Ihre Verbindung und versuchen Sie es erneut.\"", host.Screen);
        }
    }
}
