using System;
using System.Threading.Tasks;
using BrimeVo.Data;
using BrimeVo.Models;
using BrimeVo.Services;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.Einfahrstatus;
using CommonServiceLocator;
using Xunit;

namespace BrimeVo.Tests.EinfahrstatusJeLand
{
    using Einfahrstatus = BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus;

    // Master data the seed lacks, the vehicles of the entry-status tests and "status of this vehicle in this zone on this date".
    public static class Stammdaten
    {
        /// <summary>
        /// Short names, so the tests compare with Erlaubt and Verboten directly.
        /// </summary>
        public const Einfahrstatus Erlaubt = Einfahrstatus.Erlaubt, Verboten = Einfahrstatus.Verboten;

        // Zones the seed lacks (other countries, special German and French zones), inserted with the id the provider names.
        public static ZoneViewModel Zone(int id, int landId)
        {
            // InsertOrReplace lets every test class call this again for the same id. The zone is
            // in force since 2000, before every date the tests ask about.
            SystemDatabase.Instance.Connection.InsertOrReplace(new Zone { Id = id, LandId = landId, InkraftSeit = new DateTime(2000, 1, 1), MinLatitude = 1, MaxLatitude = 1.1, MinLongitude = 1, MaxLongitude = 1.1 });
            return new ZoneViewModel(id);
        }

        // Buses, trucks and campers need a subscription on the unpaid app; the provider tests have all three.
        public static void Abos()
        {
            // Each group gets a monthly tier bought now and expiring in a day, so it is active
            // while the test runs.
            var abos = ServiceLocator.Current.GetInstance<SubscriptionManager>();
            var produkte = ServiceLocator.Current.GetInstance<InAppProductsDefinition>();
            foreach (var gruppe in new[] { produkte.CamperSubscriptionGroup, produkte.BusSubscriptionGroup, produkte.TruckSubscriptionGroup })
                abos.UpdateSubscriptionStatus(gruppe, new SubscriptionStatus { CurrentSubscriptionTier = gruppe + "_monthly", LastPurchaseDate = DateTime.Now, ExpiresDate = DateTime.Now.AddDays(1) });
        }

        // A vehicle with the properties the rules ask for (CO2 only when given); 0 or null leaves one out.
        public static FahrzeugViewModel Fz(int art = 8, int kraftstoff = 501, int euro = 7, int land = 54, int? kg = 2000, int jahr = 2015, string kennzeichen = "B-AB 123", int? co2 = null) =>
            new FahrzeugViewModel
            {
                Name = "Testfahrzeug", FahrzeugartId = art, KraftstoffId = kraftstoff, EuronormId = euro, ZulassungslandId = land, Gewicht = kg,
                Erstzulassung = jahr == 0 ? (DateTime?)null : new DateTime(jahr, 1, 1), Kennzeichen = kennzeichen, CO2 = co2
            };

        /// <summary>
        /// Changes the vehicle in place and returns it, so the change chains with In, Plakette or
        /// Rolle.
        /// </summary>
        public static FahrzeugViewModel Mit(this FahrzeugViewModel f, Action<FahrzeugViewModel> änderung)
        {
            änderung(f);
            return f;
        }

        public static FahrzeugViewModel Plakette(this FahrzeugViewModel f, params int[] plaketten)
        {
            // SetPlakette must return non-null for each id, or the test fails here instead of at
            // the status.
            foreach (var id in plaketten)
                Assert.NotNull(f.SetPlakette(id));
            return f;
        }

        public static FahrzeugViewModel Rolle(this FahrzeugViewModel f, params int[] sondereigenschaften)
        {
            // Only the id is set on the Sondereigenschaft.
            foreach (var id in sondereigenschaften)
                f.Sondereigenschaften.Add(new SondereigenschaftViewModel(new Sondereigenschaft { Id = id }));
            return f;
        }

        public static FahrzeugViewModel Registriert(this FahrzeugViewModel f, int registrierung)
        {
            // A registration with no end date (null).
            f.Registrierungen.Add(Tuple.Create(new RegistrierungViewModel(registrierung), (DateTime?)null));
            return f;
        }

        public static async Task<EinfahrstatusViewModel> Prüfe(this FahrzeugViewModel f, ZoneViewModel zone, DateTime datum)
        {
            // Status is read only after DetermineEinfahrstatusAsync has finished.
            var status = new EinfahrstatusViewModel(zone, f, datum);
            await status.DetermineEinfahrstatusAsync();
            return status;
        }

        public static async Task<Einfahrstatus> In(this FahrzeugViewModel f, ZoneViewModel zone, DateTime datum) => (await f.Prüfe(zone, datum)).Status;

        // The status the day before a dated change and on its date (same time of day).
        public static async Task<(Einfahrstatus, Einfahrstatus)> Ab(this FahrzeugViewModel f, ZoneViewModel zone, DateTime stichtag) =>
            (await f.In(zone, stichtag.AddDays(-1)), await f.In(zone, stichtag));

        public static async Task<Fahrzeugeigenschaft> Fehlend(this FahrzeugViewModel f, ZoneViewModel zone, DateTime datum)
        {
            var status = await f.Prüfe(zone, datum);
            // Missing data must also offer the vehicle editor as the extra button.
            Assert.Equal(Einfahrstatus.FehlendeFahrzeugeigenschaften, status.Status);
            Assert.Equal(EinfahrstatusDetailButtonMode.EditFahrzeug, status.ZusatzButtonMode);
            return status.FehlendeEigenschaften;
        }

        // Forbidden because the sticker ("Plakette") or the registration ("Registrierung") of the zone is missing: the text says so, and the shop is offered where the provider names one.
        public static async Task Ohne(this FahrzeugViewModel f, string was, ZoneViewModel zone, DateTime datum, bool shop = true)
        {
            var status = await f.Prüfe(zone, datum);
            Assert.Equal((Einfahrstatus.Verboten, "Einfahrt verboten"), (status.Status, status.StatusBeschreibung));
            Assert.Contains("Ohne gültige " + was, status.Erklärung.Text);
            Assert.Equal(shop ? EinfahrstatusDetailButtonMode.Shop : EinfahrstatusDetailButtonMode.Hidden, status.ZusatzButtonMode);
        }

        // Forbidden although the vehicle has a sticker or registration: no shop.
        public static async Task Trotz(this FahrzeugViewModel f, string was, ZoneViewModel zone, DateTime datum)
        {
            var status = await f.Prüfe(zone, datum);
            Assert.Equal(Einfahrstatus.Verboten, status.Status);
            // The expected wording depends on was. "Plakette" picks the sticker text, and anything
            // else picks the registration text.
            Assert.Contains(was == "Plakette" ? "hat zwar eine Plakette" : "ist zwar registriert", status.Erklärung.Text);
            Assert.Equal(EinfahrstatusDetailButtonMode.Hidden, status.ZusatzButtonMode);
        }
    }
}
