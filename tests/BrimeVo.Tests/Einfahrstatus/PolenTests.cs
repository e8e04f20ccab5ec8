/*
 * Checks Warsaw (5575), where the default vehicle at euro 4 is banned from 1 January 2024 and euro
 * 5 passes, and zone 5576, which admits even euro 1; a missing euronorm is reported in Warsaw.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class PolenTests
    {
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);

        public PolenTests() => TestApp.StartWithDefaultVehicle();

        [Fact]
        public async Task WarschauSperrtAb2024PkwBisEuro3KrakauNiemanden()
        {
            var warschau = Zone(5575, 170);
            Assert.Equal(Verboten, await Fz(euro: 4).In(warschau, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 5).In(warschau, Tag));
            // Same euro 4, but art 13 instead of the default 8, is allowed.
            Assert.Equal(Erlaubt, await Fz(art: 13, euro: 4).In(warschau, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 1).In(Zone(5576, 170), Tag));
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 4).Ab(warschau, new DateTime(2024, 1, 1)));
            Assert.Equal(Fahrzeugeigenschaft.Euronorm, await Fz(euro: 0).Fehlend(warschau, Tag));
        }
    }
}
