using System;
using System.Threading.Tasks;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    // Geneva has no ban in the code and asks for no property; its date (2022-01-15) only turns a special right into a plain permission, which the view model shows alike.
    public class SchweizTests
    {
        public SchweizTests()
        {
            TestApp.StartWithDefaultVehicle();
            // Art 16 below needs a subscription to get past the subscription check to the rule.
            Abos();
        }

        [Fact]
        public async Task GenfLässtJedesFahrzeugEin()
        {
            var genf = Zone(1868, 41);
            // The day before the date, a heavy euro 1 vehicle is admitted.
            Assert.Equal(Erlaubt, await Fz(art: 16, euro: 1, kg: 20000).In(genf, new DateTime(2022, 1, 14, 10, 0, 0)));
            // Every property is left out, and still no missing property is asked for.
            Assert.Equal(Erlaubt, await Fz(art: 0, kraftstoff: 0, euro: 0, land: 0, kg: null, jahr: 0, kennzeichen: null).In(genf, new DateTime(2024, 3, 4, 10, 0, 0)));
        }
    }
}
