/*
 * Checks Spanish zones: Madrid (1172) admits Spanish vehicles by sticker and foreign ones by
 * euronorm, Barcelona (1173) wants registration 146 from foreign vehicles and a sticker from
 * Spanish ones, and zone 3675 bans fuel 513 from 5 September 2022. Missing land, norm and fuel are
 * reported per zone.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class SpanienTests
    {
        /// <summary>
        /// Null, Eco, C and B are sticker ids for Plakette; Barcelona is a registration id and
        /// Spanien the land id.
        /// </summary>
        const int Null = 333, Eco = 332, C = 331, B = 330, Barcelona = 146, Spanien = 65;
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);
        readonly ZoneViewModel madrid, barcelona;

        public SpanienTests()
        {
            TestApp.StartWithDefaultVehicle();
            madrid = Zone(1172, 65);
            barcelona = Zone(1173, 65);
        }

        [Fact]
        public async Task MadridVerlangtVonSpanischenFahrzeugenDenDistintivoVonAnderenDieNorm()
        {
            Assert.Equal(Erlaubt, await Fz(land: Spanien).Plakette(Null).In(madrid, Tag));
            Assert.Equal(Erlaubt, await Fz(land: Spanien).Plakette(Eco).In(madrid, Tag));
            // Sticker C is banned in Madrid, though Barcelona accepts it.
            await Fz(land: Spanien).Plakette(C).Trotz("Plakette", madrid, Tag);
            await Fz(land: Spanien).Ohne("Plakette", madrid, Tag);
            // Art 2 with fuel 513 and sticker B is allowed at 10:00 but banned at 23:00.
            Assert.Equal(Erlaubt, await Fz(art: 2, kraftstoff: 513, land: Spanien).Plakette(B).In(madrid, Tag));
            await Fz(art: 2, kraftstoff: 513, land: Spanien).Plakette(B).Trotz("Plakette", madrid, Tag.AddHours(13));
            // Foreign vehicles with fuel 513 need at least euro 4 here.
            Assert.Equal(Verboten, await Fz(kraftstoff: 513, euro: 3).In(madrid, Tag));
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 513, euro: 4).In(madrid, Tag));
            // Art 81 with euro 9 passes.
            Assert.Equal(Erlaubt, await Fz(art: 81, euro: 9).In(madrid, Tag));
        }

        [Fact]
        public async Task BarcelonaVerlangtVonAuslandsfahrzeugenDieRegistrierung()
        {
            await Fz().Ohne("Registrierung", barcelona, Tag);
            Assert.Equal(Erlaubt, await Fz().Registriert(Barcelona).In(barcelona, Tag));
            // The registration alone is not enough at euro 4.
            Assert.Equal(Verboten, await Fz(euro: 4).Registriert(Barcelona).In(barcelona, Tag));
            Assert.Equal(Erlaubt, await Fz(land: Spanien).Plakette(C).In(barcelona, Tag));
            await Fz(land: Spanien).Ohne("Plakette", barcelona, Tag);
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Zulassungsland, await Fz(land: 0).Fehlend(madrid, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Euronorm, await Fz(euro: 0).Fehlend(barcelona, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff, await Fz(kraftstoff: 0).Fehlend(Zone(3675, 65), Tag));
        }

        [Fact]
        public async Task RegelnÄndernSichAmStichtag()
        {
            Assert.Equal((Erlaubt, Verboten), await Fz(kraftstoff: 513).Ab(Zone(3675, 65), new DateTime(2022, 9, 5)));
            // Madrid's pair flips the other way: the default foreign vehicle is banned the day
            // before and allowed from this date.
            Assert.Equal((Verboten, Erlaubt), await Fz().Ab(madrid, new DateTime(2021, 9, 22)));
            Assert.Equal((Erlaubt, Verboten), await Fz().Ab(barcelona, new DateTime(2020, 1, 1)));
        }
    }
}
