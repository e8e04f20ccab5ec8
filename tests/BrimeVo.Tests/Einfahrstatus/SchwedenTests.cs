/*
 * Checks Swedish zones: the general rule (1238) bans art 16 at 12000 kg with euro 6 from 2012
 * unless it has euro 7, first registration 2017, fuel 489 or role 18; Stockholm (1240) lets euro 4
 * in and bans fuel 513 from 2030; Hornsgatan (2696) bans euro 5. It also checks missing properties
 * and the start dates.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class SchwedenTests
    {
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);
        readonly ZoneViewModel göteborg, stockholm, hornsgatan;

        public SchwedenTests()
        {
            TestApp.StartWithDefaultVehicle();
            Abos();
            göteborg = Zone(1238, 186); // any zone other than 1240 and 2696 has the general Swedish rule
            stockholm = Zone(1240, 186);
            hornsgatan = Zone(2696, 186);
        }

        /// <summary>
        /// Art 16 at 12000 kg; fuel defaults to 501, and 489 is the variant exempted until 2026.
        /// </summary>
        static FahrzeugViewModel Lkw(int euro, int jahr, int kraftstoff = 501) => Fz(art: 16, kraftstoff: kraftstoff, euro: euro, kg: 12000, jahr: jahr);

        [Fact]
        public async Task SchwereFahrzeugeMüssenEuro6OderJüngerAlsAchtJahreSein()
        {
            Assert.Equal(Verboten, await Lkw(6, 2012).In(göteborg, Tag));
            Assert.Equal(Erlaubt, await Lkw(7, 2012).In(göteborg, Tag));
            // Euro 6 first registered in 2017 passes where 2012 does not.
            Assert.Equal(Erlaubt, await Lkw(6, 2017).In(göteborg, Tag));
            Assert.Equal(Erlaubt, await Lkw(6, 2012, 489).In(göteborg, Tag));
            Assert.Equal(Erlaubt, await Lkw(6, 2012).Rolle(18).In(göteborg, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 4).In(stockholm, Tag));

            Assert.Equal(Verboten, await Fz(euro: 5).In(hornsgatan, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 6).In(hornsgatan, Tag));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Gewicht, await Fz(kg: null).Fehlend(göteborg, Tag));
            // Stockholm asks for the fuel on a date in 2030, when its fuel rule has started.
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff, await Fz(kraftstoff: 0).Fehlend(stockholm, new DateTime(2030, 3, 4)));
        }

        [Fact]
        public async Task RegelnÄndernSichAmStichtag()
        {
            Assert.Equal((Erlaubt, Verboten), await Lkw(6, 2012).Ab(göteborg, new DateTime(2021, 1, 1)));
            // Fuel 489 loses its exemption on 1 January 2026.
            Assert.Equal((Erlaubt, Verboten), await Lkw(6, 2012, 489).Ab(göteborg, new DateTime(2026, 1, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz(kraftstoff: 513).Ab(stockholm, new DateTime(2030, 1, 1)));
            // Hornsgatan's euro 5 ban starts on 15 January 2020.
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 5).Ab(hornsgatan, new DateTime(2020, 1, 15)));
        }
    }
}
