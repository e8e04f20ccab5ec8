/*
 * Checks Helsinki (zone 1209, land 67): vehicles with role 27 or 28 are banned at the euronorm
 * given unless the matching retrofit flag is set, a vehicle without a role passes even at euro 1,
 * and a missing euronorm is reported.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class FinnlandTests
    {
        /// <summary>
        /// Sondereigenschaft ids handed to Rolle.
        /// </summary>
        const int Öpnv = 27, Müllwagen = 28;
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);
        readonly ZoneViewModel helsinki;

        public FinnlandTests()
        {
            TestApp.StartWithDefaultVehicle();
            Abos();
            helsinki = Zone(1209, 67);
        }

        [Fact]
        public async Task HelsinkiSperrtAlteBusseUndMüllwagenOhneNachrüstung()
        {
            Assert.Equal(Verboten, await Fz(art: 12, euro: 3, kg: 15000).Rolle(Öpnv).In(helsinki, Tag));
            // Mit changes the vehicle before the check; NachrüstungPM lifts the ban for role 27,
            // while the role 28 case below needs NachrüstungNOx instead.
            Assert.Equal(Erlaubt, await Fz(art: 12, euro: 3, kg: 15000).Rolle(Öpnv).Mit(f => f.NachrüstungPM = true).In(helsinki, Tag));
            Assert.Equal(Verboten, await Fz(art: 16, euro: 5, kg: 20000).Rolle(Müllwagen).In(helsinki, Tag));
            Assert.Equal(Erlaubt, await Fz(art: 16, euro: 5, kg: 20000).Rolle(Müllwagen).Mit(f => f.NachrüstungNOx = true).In(helsinki, Tag));
            // Without a role even euro 1 is allowed, so the ban hinges on the role.
            Assert.Equal(Erlaubt, await Fz(euro: 1).In(helsinki, Tag));
        }

        [Fact]
        public async Task FehlendeEuronormWirdGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Euronorm, await Fz(art: 12, euro: 0).Rolle(Öpnv).Fehlend(helsinki, Tag));
        }
    }
}
