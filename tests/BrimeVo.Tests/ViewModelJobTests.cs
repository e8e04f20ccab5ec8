using System;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Models;
using BrimeVo.Services;
using BrimeVo.ViewModels;
using Xunit;
using Einfahrstatus = BrimeVo.ViewModels.Einfahrstatus.Einfahrstatus;

namespace BrimeVo.Tests
{
    // The view-model jobs that no screen opens, through their calls on the app as its start joins it.
    public class ViewModelJobTests
    {
        public ViewModelJobTests() => TestApp.StartWithDefaultVehicle();

        static FahrzeugViewModel Pkw() => new FahrzeugViewModel { Name = "Golf", FahrzeugartId = FahrzeugartRepository.M1_PKW };

        static FahrzeugViewModel Gespeichert(FahrzeugViewModel fahrzeug)
        {
            fahrzeug.CommitChanges();
            return new FahrzeugViewModel(fahrzeug.Id.Value);
        }

        [Fact]
        public void KraftstoffChoiceFoldsASecondFuelEqualToTheFirst()
        {
            var fahrzeug = Pkw();
            var auswahl = new KraftstoffSelectionViewModel(fahrzeug.Fahrzeugart.Kraftstoffe, fahrzeug.Kraftstoff);
            Assert.Equal(new[] { "Autogas (LPG)", "Benzin", "Bioethanol (E85)", "Diesel", "Elektro", "Erdgas (CNG)", "Wasserstoff" }, auswahl.Sections.Single().Items.Select(k => k.Titel));

            fahrzeug.Kraftstoff = fahrzeug.Kraftstoff2 = auswahl.Sections.Single().Items.Single(k => k.Id == KraftstoffRepository.Diesel);
            var gespeichert = Gespeichert(fahrzeug);
            Assert.Equal((KraftstoffRepository.Diesel, 0), (gespeichert.KraftstoffId, gespeichert.Kraftstoff2Id));

            gespeichert.KraftstoffId = 0;
            gespeichert.Kraftstoff2Id = KraftstoffRepository.Elektro;
            gespeichert = Gespeichert(gespeichert);
            Assert.Equal((KraftstoffRepository.Elektro, 0), (gespeichert.KraftstoffId, gespeichert.Kraftstoff2Id));
        }

        [Fact]
        public void EuronormChoiceKeepsTheRetrofits()
        {
            var fahrzeug = Pkw();
            var auswahl = new EuronormSelectionViewModel(fahrzeug) { NachrüstungPM = true };
            Assert.Equal(8, auswahl.Sections.Single().Items.Count);

            fahrzeug.Euronorm = auswahl.Sections.Single().Items.Single(e => e.Id == EuronormRepository.Euro4);
            fahrzeug.NachrüstungPM = auswahl.NachrüstungPM;
            var gespeichert = Gespeichert(fahrzeug);

            Assert.Equal("Euro 4 + PM-Nachrüstung", new FahrzeugEditViewModel(gespeichert).EuronormValue.Text);
        }

        [Fact]
        public void StickersAreOnePerGroupWithTheDefaultAsNone()
        {
            var fahrzeug = Pkw();
            var gruppen = new PlakettengruppeSelectionViewModel(fahrzeug);
            Assert.Equal(new[] { "Deutschland", "Frankreich", "Österreich", "Spanien" }, gruppen.Sections.Select(s => s.Name));
            Assert.All(gruppen.GewähltePlaketten, p => Assert.True(p.IsDefault));

            var umweltplakette = new PlaketteSelectionViewModel(fahrzeug, 1);
            Assert.Equal("keine Umweltplakette", umweltplakette.SelectedItem.Titel);
            Assert.Equal(new[] { "Rote Plakette (2)", "Grüne Plakette (4)", "Gelbe Plakette (3)" }, umweltplakette.Sections[0].Items.Select(p => p.Titel));
            Assert.Equal("keine Umweltplakette", umweltplakette.Sections[1].Items.Single().Titel);

            fahrzeug.SetPlakette(PlaketteRepository.Deutschland.Plakette4Grün);
            fahrzeug.SetPlakette(PlaketteRepository.Frankreich.Critair1Violett);
            fahrzeug.SetPlakette(PlaketteRepository.Deutschland.Plakette2Rot);
            var gespeichert = Gespeichert(fahrzeug);
            Assert.Equal(5, gespeichert.Plaketten.Count);
            Assert.Contains(gespeichert.Plaketten, p => p.Id == PlaketteRepository.Deutschland.Plakette2Rot);
            Assert.DoesNotContain(gespeichert.Plaketten, p => p.Id == PlaketteRepository.Deutschland.Plakette4Grün || p.Id == PlaketteRepository.Deutschland.PlaketteKeine);
            Assert.Equal("Rote Plakette (2)", new PlaketteSelectionViewModel(gespeichert, 1).SelectedItem.Titel);
        }

        [Fact]
        public void RegistrationsKeepTheirValidityDate()
        {
            var fahrzeug = Pkw();
            var auswahl = new RegistrierungSelectionViewModel(fahrzeug);
            var brüssel = auswahl.AlleRegistrierungen.Single(s => s.Name == "Belgien").Items.Single(r => r.Id == RegistrierungRepository.BelgienBrüssel);

            auswahl.SetRegistrierung(brüssel, new DateTime(2027, 1, 31));
            auswahl.SetRegistrierung(brüssel, new DateTime(2028, 1, 31));
            fahrzeug.Registrierungen = auswahl.GewählteRegistrierungen;
            var gespeichert = Gespeichert(fahrzeug);
            Assert.Equal(new DateTime(2028, 1, 31), gespeichert.Registrierungen.Single().Item2);

            var ändern = new RegistrierungSelectionViewModel(gespeichert);
            ändern.SetRegistrierung(brüssel, new DateTime(2029, 6, 30));
            gespeichert.Registrierungen = ändern.GewählteRegistrierungen;
            Assert.Equal(new DateTime(2029, 6, 30), Gespeichert(gespeichert).Registrierungen.Single().Item2);

            ändern.UnsetRegistrierung(brüssel);
            Assert.Empty(Gespeichert(gespeichert).Registrierungen);
        }

        [Fact]
        public void RuhrAreaExemptionsToggleTogether()
        {
            var auswahl = new AusnahmenSelectionViewModel(Pkw());
            var zonen = auswahl.AlleAusnahmen.SelectMany(s => s.Items).ToList();

            auswahl.SetAusnahme(zonen.Single(z => z.Id == 754), out var geändert);
            Assert.Equal(new[] { 98, 754, 783, 792 }, auswahl.GewählteAusnahmen.Select(z => z.Id).OrderBy(id => id));
            Assert.Equal(3, geändert.Count);
            Assert.All(geändert, row => Assert.Contains(auswahl.AlleAusnahmen[row.Section].Items[row.Row].Id, new[] { 98, 783, 792 }));

            auswahl.SetAusnahme(zonen.Single(z => z.Id == 601), out geändert);
            Assert.Empty(geändert);
            auswahl.UnsetAusnahme(zonen.Single(z => z.Id == 98), out geändert);
            Assert.Equal(601, auswahl.GewählteAusnahmen.Single().Id);
        }

        [Fact]
        public void ZulassungslandChoiceListsTheCountriesByTitle()
        {
            var fahrzeug = Pkw();
            fahrzeug.ZulassungslandId = LandRepository.Österreich;
            var auswahl = new LandSelectionViewModel(fahrzeug);

            var länder = auswahl.Sections.Single().Items.Select(l => l.Titel).ToList();
            Assert.Equal(17, länder.Count);
            Assert.Equal(länder.OrderBy(t => t), länder);
            Assert.Equal("Österreich", auswahl.SelectedItem.Titel);
        }

        [Fact]
        public void ZoneOverviewListsFavouritesAndTheZonesOfACountryWithTheirStatus()
        {
            var übersicht = new ZoneListViewModel();
            übersicht.ReloadData();
            Assert.Equal(0, übersicht.AddFavorit(new ZoneViewModel(604)));
            Assert.Equal(0, übersicht.AddFavorit(new ZoneViewModel(601)));
            Assert.Equal(new[] { "Berlin", "Köln" }, übersicht.FavoritenZonen.Select(z => z.Titel));
            Assert.Equal(1, übersicht.RemoveFavorit(new ZoneViewModel(604)));

            var deutschland = übersicht.SelectByLandIndex(übersicht.Länder.FindIndex(l => l.Id == LandRepository.Deutschland));
            deutschland.RefreshData();
            Assert.Equal(deutschland.Zonen.Select(z => z.Titel).OrderBy(t => t), deutschland.Zonen.Select(z => z.Titel));
            var berlin = deutschland.Zonen.Single(z => z.Id == 601);
            berlin.EinfahrstatusFürAktivesFahrzeug.DetermineEinfahrstatusAsync().Wait();
            Assert.Equal(Einfahrstatus.Verboten, berlin.EinfahrstatusFürAktivesFahrzeug.Status);

            using (var repository = new FahrzeugRepository())
            {
                var aktiv = new FahrzeugViewModel(repository.GetActiveFahrzeug());
                aktiv.SetPlakette(PlaketteRepository.Deutschland.Plakette4Grün);
                aktiv.CommitChanges();
            }
            Assert.True(deutschland.UpdateEinfahrstatusIfNeeded());
            berlin.EinfahrstatusFürAktivesFahrzeug.DetermineEinfahrstatusAsync().Wait();
            Assert.Equal(Einfahrstatus.Erlaubt, berlin.EinfahrstatusFürAktivesFahrzeug.Status);
        }

        [Fact]
        public void OnboardingChoosesTheKraftstoffAndTheStickers()
        {
            var onboarding = new OnboardingViewModel { Fahrzeugtyp = OnboardingFahrzeugtyp.Motorisiert };
            onboarding.Fahrzeug.Name = "Golf";
            onboarding.Fahrzeug.FahrzeugartId = FahrzeugartRepository.M1_PKW;

            onboarding.InitializeKraftstoffSelectionViewModel();
            onboarding.Fahrzeug.Kraftstoff = onboarding.KraftstoffSelectionViewModel.Value.Sections.Single().Items.Single(k => k.Titel == "Benzin");
            onboarding.InitializePlakettengruppeSelectionViewModel();
            var plaketten = onboarding.PlakettengruppeSelectionViewModel.Value;
            plaketten.SetPlakette(new PlaketteSelectionViewModel(onboarding.Fahrzeug, 1).Sections[0].Items.Single(p => p.Id == PlaketteRepository.Deutschland.Plakette4Grün));
            plaketten.NeuGewähltePlaketten.ForEach(onboarding.Fahrzeug.SetPlakette);

            var gespeichert = Gespeichert(onboarding.Fahrzeug);
            Assert.Equal(KraftstoffRepository.Benzin, gespeichert.KraftstoffId);
            Assert.Contains(gespeichert.Plaketten, p => p.Id == PlaketteRepository.Deutschland.Plakette4Grün);
        }

        [Fact]
        public void FahrzeugDetailsShowStickersRegistrationsAndSpecialRoles()
        {
            var fahrzeug = Pkw();
            fahrzeug.Kennzeichen = "B-AB 123";
            fahrzeug.SetPlakette(PlaketteRepository.Deutschland.Plakette4Grün);
            fahrzeug.Registrierungen.Add(Tuple.Create(new RegistrierungViewModel(RegistrierungRepository.BelgienAntwerpenGent), (DateTime?)null));
            using (var repository = new SondereigenschaftRepository())
                fahrzeug.Sondereigenschaften.Add(new SondereigenschaftViewModel(repository.GetById(SondereigenschaftRepository.Taxi)));

            var details = new FahrzeugDetailViewModel(Gespeichert(fahrzeug)).Details.SelectMany(s => s).ToDictionary(d => d.Caption.Text, d => d.Value.Text);

            Assert.Equal("B-AB 123", details["Kennzeichen"]);
            Assert.Equal("PKW", details["Fahrzeugart"]);
            Assert.Equal("Umweltplakette Deutschland Grüne Plakette (4)", details["Plaketten"]);
            Assert.Equal("LEZ-Registrierung Antwerpen/Gent", details["Registrierungen"]);
            Assert.Equal("Taxi", details["Sondereigenschaften"]);
        }

        [Fact]
        public void UpgradeMigratesTheUserDatabaseOnceAndKeepsOneStickerPerGroup()
        {
            var pkw = new Fahrzeug { Name = "Alt", FahrzeugartId = FahrzeugartRepository.M1_PKW, KraftstoffId = 465 };
            var camper = new Fahrzeug { Name = "Camper", FahrzeugartId = FahrzeugartRepository.M1_Wohnmobil };
            var lkw = new Fahrzeug { Name = "Lkw", FahrzeugartId = FahrzeugartRepository.N2_Lkw };
            using (var repository = new FahrzeugRepository())
                repository.SaveMany(new[] { pkw, camper, lkw });
            using (var repository = new FahrzeugPlaketteMapRepository())
                repository.SaveMany(new[] { new FahrzeugPlaketteMap(pkw.Id, 109), new FahrzeugPlaketteMap(pkw.Id, PlaketteRepository.Deutschland.Plakette4Grün), new FahrzeugPlaketteMap(pkw.Id, PlaketteRepository.Deutschland.Plakette3Gelb) });
            SettingsManager.UpgradeFromVersion = "2.0.1";

            Assert.Equal(UpgradeResult.FahrzeugNurInFlottenapp, new UpgradeManager().HandleAppUpgrade());

            using (var repository = new FahrzeugRepository())
                Assert.Equal(new[] { "Alt", "Camper", "Mein Fahrzeug" }, repository.GetAll().Select(f => f.Name).OrderBy(n => n));
            var alt = new FahrzeugViewModel(pkw.Id);
            Assert.Equal((0, RegistrierungRepository.BelgienAntwerpenGent), (alt.KraftstoffId, alt.Registrierungen.Single().Item1.Id));
            Assert.Equal(5, alt.Plaketten.Count);
            Assert.Single(alt.Plaketten, p => p.PlakettengruppeId == 1);
            Assert.False(new FahrzeugViewModel(camper.Id).NeedsSubscription);

            Assert.Equal(UpgradeResult.Ok, new UpgradeManager().HandleAppUpgrade());
            Assert.Equal(5, new FahrzeugViewModel(pkw.Id).Plaketten.Count);
            Assert.Equal("2.4.0", SettingsManager.UpgradeFromVersion);
        }

        [Fact]
        public void InfoPagesAndTheShopLinkComeFromTheAppsStrings()
        {
            Assert.Equal("Sprache wählen", new MehrViewModel().SpracheÄndernText);
            Assert.StartsWith("Umweltzonen in Europa\n", new AboutAppViewModel().AboutAppText.Text);
            Assert.Equal("Rechtliche Hinweise", new LegalViewModel().PageTitle);
            var version = new VersionViewModel();
            Assert.Equal(("BriroRo", "Version" + Environment.NewLine + "2.4.0"), (version.AppName, version.Version));
            Assert.NotEmpty(new FleetappPromotionViewModel().PromotionText.Tags);

            Assert.Equal("https://www.shop.example/de/umweltplakette?mtm_campaign=app&mtm_kwd=droid", new PurchaseViewModel().Shops.Single().ShopLinkAndroid);
        }
    }
}
