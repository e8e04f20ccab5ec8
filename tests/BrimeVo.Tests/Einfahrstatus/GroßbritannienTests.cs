/*
 * Checks British zones: London's ULEZ (1215) and LEZ (1210) demand the matching registration from
 * some vehicles and offer no shop; the zero-emission zone (1216) bans fuel 513 at 10:00 but not at
 * 12:00 or with a second fuel and low CO2; Glasgow (3146) bans euro 6 without a NOx retrofit. It
 * also lists the properties each zone reports missing and the start dates of the ULEZ and Glasgow.
 */
using System;
using System.Threading.Tasks;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using Xunit;
using static BrimeVo.Tests.EinfahrstatusJeLand.Stammdaten;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    public class GroßbritannienTests
    {
        /// <summary>
        /// Lez and Ulez are registration ids for Registriert; Gb is the land id used for British
        /// vehicles.
        /// </summary>
        const int Lez = 83, Ulez = 85, Gb = 74;
        static readonly DateTime Tag = new DateTime(2023, 3, 6, 10, 0, 0); // a Monday
        readonly ZoneViewModel ulez, lez, zez, glasgow;

        public GroßbritannienTests()
        {
            TestApp.StartWithDefaultVehicle();
            ulez = Zone(1215, 74);
            lez = Zone(1210, 74);
            zez = Zone(1216, 74);
            glasgow = Zone(3146, 74);
        }

        [Fact]
        public async Task LondonVerlangtVonAltenDieselnUndAuslandsfahrzeugenDieRegistrierung()
        {
            // British fuel 513 at euro 5 comes out allowed, but the text says the case is not on
            // record.
            var benziner = await Fz(kraftstoff: 513, euro: 5, land: Gb).Prüfe(ulez, Tag);
            Assert.Equal(Erlaubt, benziner.Status);
            Assert.Contains("nicht hinterlegt", benziner.Erklärung.Text);
            // shop: false, because no shop is offered for these registrations.
            await Fz(euro: 6, land: Gb).Ohne("Registrierung", ulez, Tag, shop: false);
            Assert.Equal(Erlaubt, await Fz(euro: 6, land: Gb).Registriert(Ulez).In(ulez, Tag));
            // A LEZ registration does not satisfy the ULEZ.
            await Fz(euro: 6, land: Gb).Registriert(Lez).Ohne("Registrierung", ulez, Tag, shop: false);
            // The default vehicle (land 54, euro 7) needs the ULEZ registration too.
            await Fz().Ohne("Registrierung", ulez, Tag, shop: false);

            // Art 13 needs the LEZ registration; the default art 8 passes the LEZ without one.
            await Fz(art: 13).Ohne("Registrierung", lez, Tag, shop: false);
            Assert.Equal(Erlaubt, await Fz(art: 13).Registriert(Lez).In(lez, Tag));
            Assert.Equal(Erlaubt, await Fz().In(lez, Tag));
        }

        [Fact]
        public async Task NullEmissionsZoneUndGlasgowPrüfenKraftstoffUndNorm()
        {
            Assert.Equal(Verboten, await Fz(kraftstoff: 513).In(zez, Tag));
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 477).In(zez, Tag));
            // A second fuel 477 together with CO2 70 exempts fuel 513.
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 513, co2: 70).Mit(f => f.Kraftstoff2Id = 477).In(zez, Tag));
            // At 12:00 the zone no longer bans fuel 513.
            Assert.Equal(Erlaubt, await Fz(kraftstoff: 513).In(zez, Tag.AddHours(2)));

            Assert.Equal(Verboten, await Fz(euro: 6).In(glasgow, Tag));
            Assert.Equal(Erlaubt, await Fz(euro: 6).Mit(f => f.NachrüstungNOx = true).In(glasgow, Tag));
            // Fuel 513 at euro 4 is banned as well.
            Assert.Equal(Verboten, await Fz(kraftstoff: 513, euro: 4).In(glasgow, Tag));
        }

        [Fact]
        public async Task FehlendeAngabenWerdenGenannt()
        {
            Assert.Equal(Fahrzeugeigenschaft.Gewicht, await Fz(kg: null).Fehlend(ulez, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff, await Fz(kraftstoff: 0, euro: 4, land: Gb).Fehlend(ulez, Tag));
            Assert.Equal(Fahrzeugeigenschaft.Kraftstoff | Fahrzeugeigenschaft.Euronorm, await Fz(kraftstoff: 0, euro: 0).Fehlend(lez, Tag));
            // With a second fuel set, the zone asks for CO2, the property that decided that case
            // above.
            Assert.Equal(Fahrzeugeigenschaft.CO2, await Fz(kraftstoff: 513).Mit(f => f.Kraftstoff2Id = 477).Fehlend(zez, Tag));
        }

        [Fact]
        public async Task ZonenGeltenAbIhremStichtag()
        {
            // Each pair compares the day before with the start date at midnight.
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 6, land: Gb).Ab(ulez, new DateTime(2019, 4, 8)));
            Assert.Equal((Erlaubt, Verboten), await Fz(euro: 6).Ab(glasgow, new DateTime(2022, 5, 30)));
        }
    }
}
