/*
 * Exercises the decisions taken before any country rule: listed non-motorised types, zone
 * exemptions, the subscription gate for campers, and the choice of rule by the zone's country.
 * Berlin and Köln are built directly. The constructor does not call Abos, so subscriptions stay
 * unpaid unless a test calls it.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    using Einfahrstatus = BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus;

    // What EinfahrstatusViewModel decides before it asks a country's provider, and how it picks the provider.
    public class VorDenProvidernTests
    {
        static readonly DateTime Tag = new DateTime(2025, 3, 3, 10, 0, 0);
        readonly ZoneViewModel berlin, köln;

        public VorDenProvidernTests()
        {
            TestApp.StartWithDefaultVehicle();
            berlin = new ZoneViewModel(601);
            köln = new ZoneViewModel(604);
        }

        [Fact]
        public async Task UnmotorisierteUndAusnahmegenehmigungenFahrenOhneLandesregelEin()
        {
            // These five types pass Berlin with fuel, emission class, country, weight, year and
            // plate all empty.
            foreach (var art in new[] { 154, 155, 156, 157, 158 })
                Assert.Equal(Erlaubt, await Fz(art, kraftstoff: 0, euro: 0, land: 0, kg: null, jahr: 0, kennzeichen: null).In(berlin, Tag));

            var pkw = Fz();
            Assert.Equal(Verboten, await pkw.In(berlin, Tag));
            // An exemption for zone 601 admits the car to Berlin, but the next line shows Köln
            // still refuses it.
            pkw.Ausnahmen.Add(new ZoneViewModel(601));
            Assert.Equal(Erlaubt, await pkw.In(berlin, Tag));
            Assert.Equal(Verboten, await pkw.In(köln, Tag));
        }

        [Fact]
        public async Task DasLandDerZoneWähltDieRegelNichtDasZulassungsland()
        {
            var franzose = Fz(kraftstoff: 513, land: 72).Plakette(13);
            Assert.Equal(Verboten, await franzose.In(berlin, Tag));
            Assert.Equal(Erlaubt, await franzose.In(new ZoneViewModel(3657), Tag));
        }

        [Fact]
        public async Task CamperBrauchtAufDerUnbezahltenAppVorAllemAnderenEinAbo()
        {
            var camper = Fz(art: 9);
            camper.Ausnahmen.Add(new ZoneViewModel(601));
            // The camper holds a Berlin exemption, yet the missing subscription is reported first;
            // after Abos the same car is admitted.
            var status = await camper.Prüfe(berlin, Tag);
            Assert.Equal((Einfahrstatus.NichtVerfügbar, "Abonnement erforderlich"), (status.Status, status.StatusBeschreibung));

            Abos();
            Assert.Equal(Erlaubt, await camper.In(berlin, Tag));
        }
    }
}
