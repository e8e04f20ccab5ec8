/*
 * Checks Dutch zones: Utrecht (1234) bans euro 4 from 2001 unless NachrüstungPM is set, lets euro
 * 5 from 2006 in, bans art 14 at euro 6 and 10000 kg, and exempts roles 5 and 18; Maasvlakte
 * (1231) demands registration 119 from art 16 at 20000 kg. Other tests list missing properties per
 * zone, zone 2615 included, and the start dates in Utrecht and zone 1223.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class NiederlandeTests
    {
        /// <summary>
        /// Maasvlakte is a registration id; Oldtimer and Polizei are Sondereigenschaft ids.
        /// </summary>
        const int Maasvlakte = 119, Oldtimer = 5, Polizei = 18;
        static readonly DateTime Tag = new DateTime(2022, 3, 1, 10, 0, 0);
        readonly ZoneViewModel utrecht, maasvlakte;

        public NiederlandeTests()
        {
            TestApp.StartWithDefaultVehicle();
            Abos();
            utrecht = Zone(1234, 157);
            maasvlakte = Zone(1231, 157);
        }

        [Fact]
        public async Task UtrechtSperrtAlteDieselOhneFilterAußerOldtimerUndEinsatzfahrzeuge()
        {
            Assert.Equal(Verboten, await Fz(euro: 4, jahr: 2001).In(utrecht, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 4, jahr: 2001).Mit(f => f.NachrüstungPM = true).In(utrecht, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 5, jahr: 2006).In(utrecht, Tag));
            // Heavy art 14 is banned even at euro 6.
            Assert.Equal(Verboten, await Fz(art: 14, euro: 6, kg: 10000).In(utrecht, Tag));
            // Role 5 lets even euro 1 from 1980 in.
            Assert.Equal(Erlaubt, await Fz(euro: 1, jahr: 1980).Rolle(Oldtimer).In(utrecht, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 1).Rolle(Polizei).In(utrecht, Tag));
        }

        [Fact]
        public async Task MaasvlakteVerlangtVonDieselLkwDieRegistrierung()
        {
            // Without the registration the ban text names it and no shop is offered.
            await Fz(art: 16, kg: 20000).Ohne("Registrierung", maasvlakte, Tag, shop: false);
            Assert.Equal(Erlaubt, await Fz(art: 16, kg: 20000).Registriert(Maasvlakte).In(maasvlakte, Tag));
            Assert.Equal(Erlaubt, await Fz(art: 16, kg: 20000).Rolle(Polizei).In(maasvlakte, Tag));
            // The default car needs no registration here.
            Assert.Equal(Erlaubt, await Fz().In(maasvlakte, Tag));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Euronorm | Fahrzeugeigenschaft.Erstzulassung, await Fz(euro: 0, jahr: 0).Fehlend(utrecht, Tag));
            // With role 5 the first registration is reported missing in Maasvlakte too.
            Assert.Equal(Fahrzeugeigenschaft.Erstzulassung, await Fz(jahr: 0).Rolle(Oldtimer).Fehlend(maasvlakte, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Fahrzeugart, await Fz(art: 0).Fehlend(maasvlakte, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff, await Fz(art: 1, kraftstoff: 0, euro: 0, jahr: 2005).Fehlend(Zone(2615, 157), Tag)); // Den Haag asks for the fuel, not the norm
        }

        [Fact]
        public async Task RegelnÄndernSichAmStichtag()
        {
            // Euro 4 from 2005 is allowed until 31 March 2021.
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 4, jahr: 2005).Ab(utrecht, new DateTime(2021, 4, 1)));
            Assert.Equal((Erlaubt, Verboten), await Fz(art: 14, euro: 5, kg: 10000).Ab(Zone(1223, 157), new DateTime(2022, 1, 1)));
            // This pair flips the other way: role 5 from 1975 is banned the day before 2020-01-01
            // and allowed from that date.
            Assert.Equal((Verboten, Erlaubt), await Fz(euro: 1, jahr: 1975).Rolle(Oldtimer).Ab(utrecht, new DateTime(2020, 1, 1)));
        }
    }
}
