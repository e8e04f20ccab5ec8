/*
 * Starts the app on the Android host and checks five things: what a first start shows, that the
 * unpaid app stops at its vehicle limit, that a language change restarts the app in that language,
 * that an unknown translation key comes back unchanged, and that an update migrates stored user
 * data once. The tests drive the app only through host commands such as "tap", "menu" and "item".
 * They read the result from host.Screen, the text form of the current activity, its list rows and
 * maps, and any open dialogs.
 */
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Models;
using BrimeVo.Services;
using BrimeVo.ViewModels;
using CommonServiceLocator;
using Xunit;

namespace BrimeVo.Tests
{
    public class AppStartTests
    {
        [Fact]
        public void FirstStartListsTheDefaultFahrzeug()
        {
            var host = TestApp.StartWithDefaultVehicle();

            // List rows print as their index followed by image and texts joined by " | ", so this
            // is the list's second row.
            Assert.Contains("1: image=PKW | \"Mein Fahrzeug\" | \"Aktives Fahrzeug\"", host.Screen);
        }

        [Fact]
        public void NewFahrzeugOnTheUnpaidAppShowsTheLimit()
        {
            var host = TestApp.StartWithDefaultVehicle();

            host.Execute("tap floatingActionButton");

            Assert.Contains("-- alert \"Maximale Anzahl an Fahrzeugen erreicht\" --", host.Screen);
            // The alert sits over the still current MainActivity, so the tap opened no other
            // activity.
            Assert.Contains("== MainActivity", host.Screen);
        }

        [Fact]
        public void ChoosingEnglishRestartsTheAppInEnglish()
        {
            var host = TestApp.StartWithDefaultVehicle();

            // Picks the fourth entry of the language list, confirms it and accepts the restart
            // alert. Afterwards the list and the map markers are in English and no dialog is left
            // open.
            host.Execute("menu menu_sprache");
            host.Execute("item listView 3");
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("tap positive");

            Assert.Contains("0: \"My vehicles\"", host.Screen);
            Assert.Contains("marker \"Brussels LEZ\"", host.Screen);
            Assert.DoesNotContain("-- dialog", host.Screen);
        }

        [Fact]
        public void KeyWithoutStringComesBackAsTheKey()
        {
            TestApp.StartWithDefaultVehicle();

            // A key with no translation comes back as the key itself.
            Assert.Equal("statusapp.gibtesnicht", ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.gibtesnicht"));
        }

        [Fact]
        public void UpdatedAppMigratesTheOldUserDataAtItsStartOnceAndKeepsOneStickerPerGroup()
        {
            // The vehicles are written into the data folder of a first start. The restart on that
            // same folder then reads them as the data of an earlier version.
            var ordner = TestApp.StartWithDefaultVehicle().DataFolder;
            var pkw = new Fahrzeug { Name = "Alt", FahrzeugartId = FahrzeugartRepository.M1_PKW, KraftstoffId = 465 };
            var camper = new Fahrzeug { Name = "Camper", FahrzeugartId = FahrzeugartRepository.M1_Wohnmobil };
            var lkw = new Fahrzeug { Name = "Lkw", FahrzeugartId = FahrzeugartRepository.N2_Lkw };
            using (var repository = new FahrzeugRepository())
                repository.SaveMany(new[] { pkw, camper, lkw });
            using (var repository = new FahrzeugPlaketteMapRepository())
                repository.SaveMany(new[] { new FahrzeugPlaketteMap(pkw.Id, 109), new FahrzeugPlaketteMap(pkw.Id, PlaketteRepository.Deutschland.Plakette4Grün), new FahrzeugPlaketteMap(pkw.Id, PlaketteRepository.Deutschland.Plakette3Gelb) });
            // Marks the stored data as coming from version 2.0.1, which makes the next start run
            // the migration.
            SettingsManager.UpgradeFromVersion = "2.0.1";

            TestApp.Start(folder: ordner);

            // The Lkw is gone after the migration, while the car and the camper stay beside the
            // default vehicle.
            using (var repository = new FahrzeugRepository())
                Assert.Equal(new[] { "Alt", "Camper", "Mein Fahrzeug" }, repository.GetAll().Select(f => f.Name).OrderBy(n => n));
            var alt = new FahrzeugViewModel(pkw.Id);
            // The migration sets fuel 465 to 0 and gives the car the Antwerp/Ghent registration.
            // Its three stickers become five, with only one left in group 1.
            Assert.Equal((0, RegistrierungRepository.BelgienAntwerpenGent), (alt.KraftstoffId, alt.Registrierungen.Single().Item1.Id));
            Assert.Equal(5, alt.Plaketten.Count);
            Assert.Single(alt.Plaketten, p => p.PlakettengruppeId == 1);
            Assert.False(new FahrzeugViewModel(camper.Id).NeedsSubscription);
            // The stored version is 2.4.0 after the migration, which the next start finds.
            Assert.Equal("2.4.0", SettingsManager.UpgradeFromVersion);

            // A second start on the same folder still shows five stickers, so the migration added
            // nothing twice.
            TestApp.Start(folder: ordner);
            Assert.Equal(5, new FahrzeugViewModel(pkw.Id).Plaketten.Count);
        }
    }
}
