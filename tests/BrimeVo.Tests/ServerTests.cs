/*
 * Tests the app's server traffic against OwnServer. Zone reports are read per vehicle type, and a
 * refused update leaves no data. Reports and a pre-warning change the entry status over time, and
 * the fleet login is kept only for an OK, unexpired answer. Whether the server starts before or
 * after TestApp decides whether the startup update reaches it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BrimeVo.Data;
using BrimeVo.Services;
using BrimeVo.ViewModels;
using CommonServiceLocator;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;
using Einfahrstatus = BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus;

namespace BrimeVo.Tests
{
    public class ServerTests
    {
        const int Berlin = 601;
        /// <summary>
        /// The ban, its lift five days later and the checks around them all fall before today.
        /// </summary>
        static readonly DateTime Meldetag = DateTime.Today.AddDays(-10);
        /// <summary>
        /// A local DateTime gets the local offset, so Meldetag converts to the same instant that
        /// the UTC timestamp check below expects.
        /// </summary>
        static long Unix(DateTime tag) => new DateTimeOffset(tag).ToUnixTimeSeconds();

        // The zone data service as a test answers it: a ban of green-sticker cars in Berlin, lifted five days later,
        // a report that names no vehicle type, and a smog pre-warning for yesterday noon.
        static (int, string) Zonendaten(System.Net.HttpListenerRequest request, string body) => request.QueryString["id"] switch
        {
            "2743" => (200, "{\"greenzones\":\"x\","
                + $"\"11\":{{\"uid\":11,\"zone_id\":{Berlin},\"plakettenart_id\":1,\"zonenstatus_id\":2,\"fahrzeugart_ids\":\"8,13\",\"datum\":{Unix(Meldetag)},\"hebt_meldung_auf\":false}},"
                + $"\"12\":{{\"uid\":12,\"zone_id\":{Berlin},\"plakettenart_id\":1,\"zonenstatus_id\":2,\"fahrzeugart_ids\":\"false\",\"datum\":{Unix(Meldetag)},\"hebt_meldung_auf\":false}},"
                + $"\"13\":{{\"uid\":13,\"zone_id\":{Berlin},\"plakettenart_id\":1,\"zonenstatus_id\":1,\"fahrzeugart_ids\":\"8\",\"datum\":{Unix(Meldetag.AddDays(5))},\"hebt_meldung_auf\":true}}}}"),
            "2744" => (200, $"{{\"greenzones\":\"x\",\"21\":{{\"uid\":21,\"zone_id\":{Berlin},\"zonenvorwarnart_id\":1,\"datum\":{Unix(DateTime.Today.AddDays(-1).AddHours(12))}}}}}"),
            _ => (404, "")
        };

        static FahrzeugViewModel PkwMitGrünerPlakette()
        {
            var fahrzeug = new FahrzeugViewModel { Name = "Golf", FahrzeugartId = FahrzeugartRepository.M1_PKW };
            fahrzeug.SetPlakette(PlaketteRepository.Deutschland.Plakette4Grün);
            return fahrzeug;
        }

        [Fact]
        public async Task ReportsAreReadPerFahrzeugart()
        {
            TestApp.StartWithDefaultVehicle();
            using var server = new OwnServer(Zonendaten);

            var meldungen = await new ZonenmeldungZeitlichExternalDatabase().FetchNewerThanAsync(10);
            // Report 11 lists two types and yields a row for each, report 12 with "false" yields
            // none, and report 13 yields one: (11,8), (11,13), (13,8).
            Assert.Equal(new[] { (11, 8), (11, 13), (13, 8) }, meldungen.Select(m => (m.Typo3Id, m.FahrzeugartId)));
            Assert.Equal(Meldetag.ToUniversalTime(), meldungen[0].Timestamp);
        }

        [Fact]
        public async Task RefusedUpdateYieldsNothingAndTheStartGoesOn()
        {
            // The server starts before the app, so the startup update already gets 403, yet the
            // vehicle list still appears.
            using var server = new OwnServer((request, body) => (403, "Zugriff verweigert: keine gültige Lizenz."));
            var host = TestApp.StartWithDefaultVehicle();

            Assert.Contains("\"Mein Fahrzeug\" | \"Aktives Fahrzeug\"", host.Screen);
            // A 403 gives an empty result, and nothing is stored.
            Assert.Empty(await new ZonenmeldungZeitlichExternalDatabase().FetchNewerThanAsync(null));
            using var repository = new ZonenmeldungZeitlichRepository();
            Assert.Null(repository.GetNewest());
        }

        [Fact]
        public async Task StoredReportBansTheMatchingFahrzeugUntilItIsLifted()
        {
            // The server runs before start, so the startup update stores the reports that the
            // status checks read.
            using var server = new OwnServer(Zonendaten);
            TestApp.StartWithDefaultVehicle();
            var golf = PkwMitGrünerPlakette();
            var motorrad = new FahrzeugViewModel { Name = "Motorrad", FahrzeugartId = FahrzeugartRepository.L3_Motorrad };

            // Before the report the car may enter. After it the Golf is banned while the
            // motorcycle is not, and after report 13 lifts the ban the car may enter again.
            Assert.Equal(Einfahrstatus.Erlaubt, await golf.In(new ZoneViewModel(Berlin), Meldetag.AddDays(-1)));
            Assert.Equal(Einfahrstatus.Verboten, await golf.In(new ZoneViewModel(Berlin), Meldetag.AddDays(1)));
            Assert.Equal(Einfahrstatus.Erlaubt, await motorrad.In(new ZoneViewModel(Berlin), Meldetag.AddDays(1)));
            Assert.Equal(Einfahrstatus.Erlaubt, await golf.In(new ZoneViewModel(Berlin), Meldetag.AddDays(6)));
        }

        [Fact]
        public async Task PreWarningTurnsAnAllowedStatusIntoAWarning()
        {
            using var server = new OwnServer(Zonendaten);
            TestApp.StartWithDefaultVehicle();

            // The pre-warning dated yesterday noon turns yesterday's allowed status into Warnung;
            // three days ago is not affected.
            Assert.Equal(Einfahrstatus.Warnung, await PkwMitGrünerPlakette().In(new ZoneViewModel(Berlin), DateTime.Today.AddDays(-1)));
            Assert.Equal(Einfahrstatus.Erlaubt, await PkwMitGrünerPlakette().In(new ZoneViewModel(Berlin), DateTime.Today.AddDays(-3)));
        }

        [Fact]
        public async Task FleetLoginIsKeptOnlyWhenTheServerSaysOkAndUntilItExpires()
        {
            TestApp.StartWithDefaultVehicle();
            var ablauf = DateTimeOffset.UtcNow.AddDays(30).ToUnixTimeSeconds();
            var antwort = "{\"code\":4}";
            // The lambda reads antwort on each request, so reassigning it below changes the
            // server's answer.
            using var server = new OwnServer((request, body) => (200, antwort));

            Assert.Equal(LoginResultCode.NotAGFleetUser1, await ServiceLocator.Current.GetInstance<LoginService>().LoginAsync("fahrer", "geheim"));
            Assert.Null(ServiceLocator.Current.GetInstance<LoginService>().CurrentLogin);

            antwort = $"{{\"code\":0,\"username\":\"fahrer\",\"geheimnis\":\"abc\",\"geheimnisAblauf\":{ablauf},\"anzahlNutzerFahrzeuge\":5,\"features\":\"bus,lkw\",\"zones\":[601]}}";
            Assert.Equal(LoginResultCode.OK, await ServiceLocator.Current.GetInstance<LoginService>().LoginAsync("fahrer", "geheim"));
            // A fresh LoginService reading from disk shows that the OK answer was stored: five
            // vehicles, the lorry feature and zone 601 come back.
            var neuGestartet = new LoginService("geraet");
            neuGestartet.InitializeFromDisk();
            Assert.Equal((5, true, 601), (neuGestartet.CurrentLogin.Value.AnzahlFahrzeuge, neuGestartet.CurrentLogin.Value.LkwErlaubt, neuGestartet.CurrentLogin.Value.ErlaubteZonen.Single()));

            // With the expiry moved to yesterday, the login after this line leaves nothing valid
            // on disk for a fresh read.
            antwort = antwort.Replace(ablauf.ToString(), DateTimeOffset.UtcNow.AddDays(-1).ToUnixTimeSeconds().ToString());
            await ServiceLocator.Current.GetInstance<LoginService>().LoginAsync("fahrer", "geheim");
            neuGestartet.InitializeFromDisk();
            Assert.Null(neuGestartet.CurrentLogin);
        }

    }
}
