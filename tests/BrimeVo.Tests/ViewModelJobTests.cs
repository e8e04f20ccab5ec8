/*
 * Each test builds a vehicle view model in memory and drives one chooser view model. Gespeichert
 * then commits the vehicle and reloads it, so the assertions read what storage gives back. The
 * choosers are built from a vehicle or from lists of ids. Their Sections, SelectedItem and
 * chosen-item collections are what the vehicle's properties are assigned from. The assembly runs
 * the tests one at a time, because all of them share one process and its databases.
 */
using System;
using System.Linq;
using BrimeVo.Data;
using BrimeVo.ViewModels;
using Xunit;

namespace BrimeVo.Tests
{
    // The rules of the vehicle's choosers (fuel, stickers, registrations, exemptions, country), through their view models
    // on the app as its start joins it.
    public class ViewModelJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test begins on a fresh storage
        /// folder with the default vehicle already created.
        /// </summary>
        public ViewModelJobTests() => TestApp.StartWithDefaultVehicle();

        /// <summary>
        /// Not committed: tests that need it stored go through Gespeichert, the others use it only
        /// in memory.
        /// </summary>
        static FahrzeugViewModel Pkw() => new FahrzeugViewModel { Name = "Golf", FahrzeugartId = FahrzeugartRepository.M1_PKW };

        /// <summary>
        /// Commit assigns the Id the reload needs, and reloading by Id leaves the in-memory state
        /// behind, so asserts see values as the load returns them.
        /// </summary>
        static FahrzeugViewModel Gespeichert(FahrzeugViewModel fahrzeug)
        {
            fahrzeug.CommitChanges();
            return new FahrzeugViewModel(fahrzeug.Id.Value);
        }

        [Fact]
        public void KraftstoffChoiceFoldsASecondFuelEqualToTheFirst()
        {
            var fahrzeug = Pkw();
            // The chooser lists the fuels the M1_PKW type allows, in title order, in a single
            // section.
            var auswahl = new KraftstoffSelectionViewModel(fahrzeug.Fahrzeugart.Kraftstoffe, fahrzeug.Kraftstoff);
            Assert.Equal(new[] { "Autogas (LPG)", "Benzin", "Bioethanol (E85)", "Diesel", "Elektro", "Erdgas (CNG)", "Wasserstoff" }, auswahl.Sections.Single().Items.Select(k => k.Titel));

            // Both fuels get the same item, and saving keeps it as the first fuel and stores 0 for
            // the second.
            fahrzeug.Kraftstoff = fahrzeug.Kraftstoff2 = auswahl.Sections.Single().Items.Single(k => k.Id == KraftstoffRepository.Diesel);
            var gespeichert = Gespeichert(fahrzeug);
            Assert.Equal((KraftstoffRepository.Diesel, 0), (gespeichert.KraftstoffId, gespeichert.Kraftstoff2Id));

            // With only the second fuel set, saving moves Elektro into the first slot and leaves
            // the second at 0.
            gespeichert.KraftstoffId = 0;
            gespeichert.Kraftstoff2Id = KraftstoffRepository.Elektro;
            gespeichert = Gespeichert(gespeichert);
            Assert.Equal((KraftstoffRepository.Elektro, 0), (gespeichert.KraftstoffId, gespeichert.Kraftstoff2Id));
        }

        [Fact]
        public void ChoicesByIdSelectOneOfTheirListedItems()
        {
            // Built from ids, not items: the id passed as the selection must resolve to one of the
            // listed items.
            var kraftstoffe = new KraftstoffSelectionViewModel(new[] { KraftstoffRepository.Benzin, KraftstoffRepository.Diesel }, KraftstoffRepository.Diesel);
            Assert.Contains(kraftstoffe.SelectedItem, kraftstoffe.Sections.Single().Items);
            var euronormen = new EuronormSelectionViewModel(new[] { EuronormRepository.Euro5, EuronormRepository.Euro6 }, EuronormRepository.Euro6, false, false);
            Assert.Contains(euronormen.SelectedItem, euronormen.Sections.Single().Items);
        }

        [Fact]
        public void ALoadedFahrzeugDropsAFuelItsTypeDoesNotAllow()
        {
            // Type 1 with Diesel comes back with fuel 0, so the load drops a fuel the type does
            // not list.
            var mofa = Gespeichert(new FahrzeugViewModel { Name = "Mofa", FahrzeugartId = 1, KraftstoffId = KraftstoffRepository.Diesel });
            Assert.Equal(0, mofa.KraftstoffId);
        }

        [Fact]
        public void StickersAreOnePerGroupWithTheDefaultAsNone()
        {
            var fahrzeug = Pkw();
            // One section per country group; on a new vehicle each group's chosen sticker is its
            // default.
            var gruppen = new PlakettengruppeSelectionViewModel(fahrzeug);
            Assert.Equal(new[] { "Deutschland", "Frankreich", "Österreich", "Spanien" }, gruppen.Sections.Select(s => s.Name));
            Assert.All(gruppen.GewähltePlaketten, p => Assert.True(p.IsDefault));

            // Group 1: section 0 holds the stickers to pick, section 1 only the none item, which
            // starts selected.
            var umweltplakette = new PlaketteSelectionViewModel(fahrzeug, 1);
            Assert.Equal("keine Umweltplakette", umweltplakette.SelectedItem.Titel);
            Assert.Equal(new[] { "Rote Plakette (2)", "Grüne Plakette (4)", "Gelbe Plakette (3)" }, umweltplakette.Sections[0].Items.Select(p => p.Titel));
            Assert.Equal("keine Umweltplakette", umweltplakette.Sections[1].Items.Single().Titel);

            // Red set after green in the same group replaces green; the France sticker lives in
            // its own group. After the save the test expects five entries, with red and with
            // neither green nor the none item.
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

            // Setting the same registration twice keeps one entry, with the later date.
            auswahl.SetRegistrierung(brüssel, new DateTime(2027, 1, 31));
            auswahl.SetRegistrierung(brüssel, new DateTime(2028, 1, 31));
            fahrzeug.Registrierungen = auswahl.GewählteRegistrierungen;
            var gespeichert = Gespeichert(fahrzeug);
            Assert.Equal(new DateTime(2028, 1, 31), gespeichert.Registrierungen.Single().Item2);

            // A chooser opened on the saved vehicle starts from its stored registrations and can
            // change the date.
            var ändern = new RegistrierungSelectionViewModel(gespeichert);
            ändern.SetRegistrierung(brüssel, new DateTime(2029, 6, 30));
            gespeichert.Registrierungen = ändern.GewählteRegistrierungen;
            Assert.Equal(new DateTime(2029, 6, 30), Gespeichert(gespeichert).Registrierungen.Single().Item2);

            // No new assignment follows: the removal reaches the vehicle through the collection
            // assigned from ändern before.
            ändern.UnsetRegistrierung(brüssel);
            Assert.Empty(Gespeichert(gespeichert).Registrierungen);
        }

        [Fact]
        public void RuhrAreaExemptionsToggleTogether()
        {
            var auswahl = new AusnahmenSelectionViewModel(Pkw());
            var zonen = auswahl.AlleAusnahmen.SelectMany(s => s.Items).ToList();

            // Choosing 754 also picks 98, 783 and 792; geändert gives by section and row the three
            // other rows that changed.
            auswahl.SetAusnahme(zonen.Single(z => z.Id == 754), out var geändert);
            Assert.Equal(new[] { 98, 754, 783, 792 }, auswahl.GewählteAusnahmen.Select(z => z.Id).OrderBy(id => id));
            Assert.Equal(3, geändert.Count);
            Assert.All(geändert, row => Assert.Contains(auswahl.AlleAusnahmen[row.Section].Items[row.Row].Id, new[] { 98, 783, 792 }));

            // 601 stands alone and changes no other row, while unsetting 98 clears its whole
            // group, leaving 601.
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
            // The chooser selects the vehicle's country; its single section holds 17 countries
            // sorted by title.
            var auswahl = new LandSelectionViewModel(fahrzeug);

            var länder = auswahl.Sections.Single().Items.Select(l => l.Titel).ToList();
            Assert.Equal(17, länder.Count);
            Assert.Equal(länder.OrderBy(t => t), länder);
            Assert.Equal("Österreich", auswahl.SelectedItem.Titel);
        }

    }
}
