/*
 * Checks the entry status of vehicles in German sticker zones, blue zones and environmental lanes,
 * and which missing vehicle data are named. Zones other than Berlin come from Zone with an id and
 * 54. Most checks fall on 3 March 2025 at 10:00 and the Düsseldorf ones on 2 June 2020. The
 * constructor starts the app and calls Abos before the Berlin zone view model is made.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class DeutschlandTests
    {
        /// <summary>
        /// Sticker ids (green, yellow, red and an E sticker) and vehicle role ids, as the test data
        /// numbers them.
        /// </summary>
        const int Grün = 1, Gelb = 2, Rot = 3, EPlakette = 389, Polizei = 18, Oldtimer = 5, Taxi = 29, Öpnv = 27;
        static readonly DateTime Tag = new DateTime(2025, 3, 3, 10, 0, 0);
        readonly ZoneViewModel berlin;

        public DeutschlandTests()
        {
            TestApp.StartWithDefaultVehicle();
            Abos();
            berlin = new ZoneViewModel(601);
        }

        [Fact]
        public async Task PlakettenzonenVerlangenDieGrünePlaketteNeuUlmNurGelbFreiburgNimmtCritAir()
        {
            // Berlin wants the green sticker: yellow and none are both refused. Police vehicles
            // may enter, and so may oldtimers first registered in 1995 but not 1996 on the 2025
            // day.
            var status = await Fz().Plakette(Grün).Prüfe(berlin, Tag);
            Assert.Equal(Erlaubt, status.Status);
            Assert.Contains("hat die erforderliche Plakette", status.Erklärung.Text);
            await Fz().Plakette(Gelb).Trotz("Plakette", berlin, Tag);
            await Fz().Ohne("Plakette", berlin, Tag);
            Assert.Equal(Erlaubt, await Fz().Rolle(Polizei).In(berlin, Tag));
            Assert.Equal(Erlaubt, await Fz(jahr: 1995).Rolle(Oldtimer).In(berlin, Tag));
            Assert.Equal(Verboten, await Fz(jahr: 1996).Rolle(Oldtimer).In(berlin, Tag));

            // Neu-Ulm still takes yellow but not red. Freiburg takes sticker 14, and with 16 the
            // vehicle counts as having no sticker.
            var neuUlm = Zone(106, 54);
            Assert.Equal(Erlaubt, await Fz().Plakette(Gelb).In(neuUlm, Tag));
            await Fz().Plakette(Rot).Trotz("Plakette", neuUlm, Tag);

            var freiburg = Zone(129, 54);
            Assert.Equal(Erlaubt, await Fz().Plakette(14).In(freiburg, Tag));
            await Fz().Plakette(16).Ohne("Plakette", freiburg, Tag);
        }

        [Fact]
        public async Task BlaueZonenUndUmweltspurenPrüfenNormKraftstoffKennzeichenUndEPlakette()
        {
            var hamburg = Zone(689, 54);
            // Hamburg zone 689 wants euro 7, except with fuel 489, where euro 1 will do. Zone 1515
            // refuses the type 16 vehicle of 12,000 kg at euro 6, but lets the default euro 6
            // vehicle in.
            Assert.Equal(Verboten, await Fz(euro: 6).In(hamburg, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 7).In(hamburg, Tag));
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 489, euro: 1).In(hamburg, Tag));
            var hamburg2 = Zone(1515, 54);
            Assert.Equal(Verboten, await Fz(art: 16, euro: 6, kg: 12000).In(hamburg2, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 6).In(hamburg2, Tag));

            var düsseldorf = Zone(1551, 54);
            var tag = new DateTime(2020, 6, 2, 10, 0, 0);
            // On the Düsseldorf day, a plate ending in E lets the vehicle in. A vehicle of country
            // 72 needs the E sticker instead, and taxis enter without either.
            Assert.Equal(Erlaubt, await Fz(kennzeichen: "D-AB 123E").In(düsseldorf, tag));
            Assert.Equal(Verboten, await Fz().In(düsseldorf, tag));
            Assert.Equal(Erlaubt, await Fz(land: 72).Plakette(EPlakette).In(düsseldorf, tag));
            Assert.Equal(Verboten, await Fz(land: 72).In(düsseldorf, tag));
            Assert.Equal(Erlaubt, await Fz().Rolle(Taxi).In(düsseldorf, tag));

            var essen = Zone(1985, 54);
            // Essen refuses even the green sticker but lets public transport vehicles in.
            Assert.Equal(Verboten, await Fz().Plakette(Grün).In(essen, Tag));
            Assert.Equal(Erlaubt, await Fz().Rolle(Öpnv).In(essen, Tag));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            // Fahrzeugeigenschaft values combine as flags, so several missing inputs are reported
            // together. In Hamburg a missing fuel is named alone, even though the euro norm is
            // missing too.
            Assert.Equal(Fahrzeugeigenschaft.Fahrzeugart, await Fz(art: 0).Fehlend(berlin, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Erstzulassung, await Fz(jahr: 0).Rolle(Oldtimer).Fehlend(berlin, Tag));
            var hamburg = Zone(689, 54);
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff, await Fz(kraftstoff: 0, euro: 0).Fehlend(hamburg, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung, await Fz(euro: 0, jahr: 0).Fehlend(hamburg, Tag));
            var düsseldorf = Zone(1551, 54);
            var tag = new DateTime(2020, 6, 2, 10, 0, 0);
            Assert.Equal(Fahrzeugeigenschaft.Fahrzeugart | Fahrzeugeigenschaft.Zulassungsland, await Fz(art: 0, land: 0).Fehlend(düsseldorf, tag));
            // An empty plate counts as a missing plate in Düsseldorf.
            Assert.Equal(Fahrzeugeigenschaft.Kennzeichen, await Fz(kennzeichen: "").Fehlend(düsseldorf, tag));
        }

        [Fact]
        public async Task RegelnÄndernSichAmStichtag()
        {
            // Each pair is what Ab gives around the named day. Zones 97 and 1524 go from refused
            // to allowed, while Munich 7441 refuses euro 5 from one day and euro 6 from a later
            // one.
            Assert.Equal((Verboten, Erlaubt), await Fz().Ab(Zone(97, 54), new DateTime(2020, 11, 1)));
            var münchen = Zone(7441, 54);
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 5).Ab(münchen, new DateTime(2023, 2, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 6).Ab(münchen, new DateTime(2023, 10, 1)));
            Assert.Equal((Verboten, Erlaubt), await Fz(euro: 6).Ab(Zone(1524, 54), new DateTime(2022, 9, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 6).Ab(Zone(1922, 54), new DateTime(2020, 7, 1)));
        }
    }
}
