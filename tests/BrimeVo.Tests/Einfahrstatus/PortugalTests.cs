/*
 * Checks Lisbon zones 1623 and 1632 on a Monday morning: fuel 513 is banned at euro 3 in zone 1
 * and at euro 2 in zone 2, but allowed on Sunday, at 21:00, with NachrüstungPM, or with role 5 and
 * first registration 1990. A missing first registration is reported.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    // Lisbon's rule has no dated change, only its hours.
    public class PortugalTests
    {
        static readonly DateTime Montag = new DateTime(2024, 3, 4, 10, 0, 0);
        readonly ZoneViewModel zone1, zone2;

        public PortugalTests()
        {
            TestApp.StartWithDefaultVehicle();
            zone1 = Zone(1623, 174);
            zone2 = Zone(1632, 174);
        }

        [Fact]
        public async Task LissabonSperrtAlteVerbrennerAußerSonntagsUndNachts()
        {
            // Named euro2 but built with euro 3; it is reused, so each check sees the same
            // unchanged vehicle.
            var euro2 = Fz(kraftstoff: 513, euro: 3);
            Assert.Equal(Verboten, await euro2.In(zone1, Montag));
            Assert.Equal(Erlaubt, await euro2.In(zone2, Montag));
            Assert.Equal(Verboten, await Fz(kraftstoff: 513, euro: 2).In(zone2, Montag));
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 513, euro: 4).In(zone1, Montag));
            // The day before is Sunday, 3 March 2024.
            Assert.Equal(Erlaubt, await euro2.In(zone1, Montag.AddDays(-1)));
            // 21:00 is outside the banned hours.
            Assert.Equal(Erlaubt, await euro2.In(zone1, Montag.AddHours(11)));
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 513, euro: 3).Mit(f => f.NachrüstungPM = true).In(zone1, Montag));
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 513, euro: 3, jahr: 1990).Rolle(5).In(zone1, Montag));
        }

        [Fact]
        public async Task FehlendeErstzulassungWirdGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Erstzulassung, await Fz(jahr: 0).Fehlend(zone1, Montag));
        }
    }
}
