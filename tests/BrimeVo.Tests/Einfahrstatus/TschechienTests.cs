/*
 * Checks the Czech rule in two Prague zones with subscriptions active. Whether a heavy vehicle
 * needs a registration depends on its type and the zone, and a registration for one zone does not
 * count in the other. Light vehicles and the default car enter freely, and a missing weight is
 * named as the gap.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    // Prague's rules have no dated change.
    public class TschechienTests
    {
        const int Prag1 = 101, Prag2 = 110;
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);

        public TschechienTests()
        {
            TestApp.StartWithDefaultVehicle();
            Abos();
        }

        [Fact]
        public async Task SchwereFahrzeugeBrauchenDieGenehmigungIhrerZone()
        {
            var prag1 = Zone(1211, 53);
            var prag2 = Zone(1212, 53);
            await Fz(art: 12, kg: 12000).Ohne("Registrierung", prag1, Tag, shop: false);
            Assert.Equal(Erlaubt, await Fz(art: 12, kg: 12000).Registriert(Prag1).In(prag1, Tag));
            Assert.Equal(Erlaubt, await Fz(art: 12, kg: 12000).In(prag2, Tag));
            // A type-16 lorry registered for Prag1 is still checked for a Registrierung in prag2;
            // the Prag2 registration on the next line admits it.
            await Fz(art: 16, kg: 12000).Registriert(Prag1).Ohne("Registrierung", prag2, Tag, shop: false);
            Assert.Equal(Erlaubt, await Fz(art: 16, kg: 12000).Registriert(Prag2).In(prag2, Tag));
            Assert.Equal(Erlaubt, await Fz(art: 14, kg: 5000).In(prag2, Tag));
            Assert.Equal(Erlaubt, await Fz().In(prag1, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Gewicht, await Fz(kg: null).Fehlend(prag1, Tag));
        }
    }
}
