/*
 * Checks the Hungarian rule in Budapest with subscriptions active. A 12-tonne type-16 lorry needs
 * the Budapest registration unless it has the Müllwagen role, and a 3.5-tonne type-14 vehicle
 * enters freely. A missing vehicle type or weight is reported as the property that blocks a
 * decision.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    // Budapest's rule has no dated change.
    public class UngarnTests
    {
        const int Budapest = 137, Müllwagen = 28;
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);
        readonly ZoneViewModel budapest;

        public UngarnTests()
        {
            TestApp.StartWithDefaultVehicle();
            Abos();
            budapest = Zone(1400, 95); // the provider has one rule for every Hungarian zone
        }

        [Fact]
        public async Task LkwÜber35TonnenBrauchenDieBudapesterRegistrierung()
        {
            await Fz(art: 16, kg: 12000).Ohne("Registrierung", budapest, Tag);
            Assert.Equal(Erlaubt, await Fz(art: 16, kg: 12000).Registriert(Budapest).In(budapest, Tag));
            Assert.Equal(Erlaubt, await Fz(art: 14, kg: 3500).In(budapest, Tag));
            // The role alone admits the unregistered lorry that the first line of this test checks
            // without a registration.
            Assert.Equal(Erlaubt, await Fz(art: 16, kg: 12000).Rolle(Müllwagen).In(budapest, Tag));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Fahrzeugart, await Fz(art: 0).Fehlend(budapest, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Gewicht, await Fz(art: 16, kg: null).Fehlend(budapest, Tag));
        }
    }
}
