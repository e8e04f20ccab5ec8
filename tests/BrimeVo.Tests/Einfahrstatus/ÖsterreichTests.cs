/*
 * Checks the rule shared by the Austrian zones. Type-13 vehicles need the class 3 sticker: a class
 * 2 sticker or no sticker fails, the Schneepflug role exempts them, and the default car is
 * unaffected. A missing vehicle type is named, and the last test pins the date from which class 2
 * no longer suffices.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class ÖsterreichTests
    {
        const int Klasse3Gelb = 9, Klasse2Rot = 8, Schneepflug = 25;
        static readonly DateTime Tag = new DateTime(2024, 3, 4, 10, 0, 0);
        readonly ZoneViewModel zone;

        public ÖsterreichTests()
        {
            TestApp.StartWithDefaultVehicle();
            zone = Zone(1300, 13); // every Austrian zone has the same rule
        }

        [Fact]
        public async Task LkwBrauchenDasUmweltpickerlDerKlasse3()
        {
            Assert.Equal(Erlaubt, await Fz(art: 13).Plakette(Klasse3Gelb).In(zone, Tag));
            await Fz(art: 13).Plakette(Klasse2Rot).Trotz("Plakette", zone, Tag);
            await Fz(art: 13).Ohne("Plakette", zone, Tag);
            Assert.Equal(Erlaubt, await Fz(art: 13).Rolle(Schneepflug).In(zone, Tag));
            Assert.Equal(Erlaubt, await Fz().In(zone, Tag));
        }

        [Fact]
        public async Task FehlendeFahrzeugartWirdGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Fahrzeugart, await Fz(art: 0).Fehlend(zone, Tag));
        }

        [Fact]
        public async Task AbJanuar2016GenügtKlasse2NichtMehr()
        {
            // The pair is the status with class 2 around 1 January 2016: allowed before that date,
            // banned from then on.
            Assert.Equal((Erlaubt, Verboten), await Fz(art: 13).Plakette(Klasse2Rot).Ab(zone, new DateTime(2016, 1, 1)));
        }
    }
}
