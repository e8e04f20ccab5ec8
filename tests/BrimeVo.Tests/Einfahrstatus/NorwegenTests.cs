using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    // Oslo and Bergen have no ban in the code and no dated rule: every motorised vehicle is allowed once its fuel is known.
    public class NorwegenTests
    {
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);

        public NorwegenTests() => TestApp.StartWithDefaultVehicle();

        [Fact]
        public async Task OsloUndBergenLassenAlleEinWollenAberDenKraftstoffWissen()
        {
            var oslo = Zone(1605, 158);
            var bergen = Zone(1614, 158);
            Assert.Equal(Erlaubt, await Fz(euro: 1).In(oslo, Tag));
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 513, euro: 1).In(bergen, Tag));
            // Role 18, Polizei in the other files, enters even with unknown fuel.
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 0).Rolle(18).In(oslo, Tag));
            // Unknown fuel without a role is reported as missing, not as refused.
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff, await Fz(kraftstoff: 0).Fehlend(oslo, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff, await Fz(kraftstoff: 0).Fehlend(bergen, Tag));
        }
    }
}
