/*
 * Checks the markup parser, the filter and sort view model over saved vehicles, and how deletion
 * moves the active mark. Each test runs on a fresh app that starts with its default vehicle.
 */
using System.Linq;
using BrimeVo.Data;
using BrimeVo.Helpers.StringManipulation;
using BrimeVo.ViewModels;
using CommonServiceLocator;
using Xunit;

namespace BrimeVo.Tests
{
    public class ViewModelTests
    {
        public ViewModelTests() => TestApp.StartWithDefaultVehicle();

        /// <summary>
        /// Commits at once, so each vehicle has an Id and is stored beside the default vehicle.
        /// </summary>
        static FahrzeugViewModel Pkw(string name, int kraftstoffId = KraftstoffRepository.Benzin)
        {
            var fahrzeug = new FahrzeugViewModel { Name = name, FahrzeugartId = FahrzeugartRepository.M1_PKW, KraftstoffId = kraftstoffId, EuronormId = EuronormRepository.Euro6 };
            fahrzeug.CommitChanges();
            return fahrzeug;
        }

        [Fact]
        public void FormattedStringParsesNestedMarkup()
        {
            // Offsets: "Mit " is 4, so b starts at 4 and spans "grüner Plakette", 6+1+8 = 15. a
            // starts at 11. The entity becomes one & character, which puts the sub 2 at 24. br
            // becomes \n at 25, and rot starts at 26.
            var text = FormattedString.Parse("Mit <b>grüner <a href=\"https://example.org\">Plakette</a></b> &amp; CO<sub>2</sub><br/><color name=\"red\">rot</color>");

            Assert.Equal("Mit grüner Plakette & CO2\nrot", text.Text);
            var tags = text.Tags.ToList();
            Assert.Equal(("b", 4, 15), (tags[0].Name, tags[0].StartIndex, tags[0].Length));
            Assert.Equal(("a", 11, 8, "https://example.org"), (tags[1].Name, tags[1].StartIndex, tags[1].Length, tags[1].Parameters["href"]));
            Assert.Equal(("sub", 24, 1), (tags[2].Name, tags[2].StartIndex, tags[2].Length));
            Assert.Equal(("color", 26, 3, "red"), (tags[3].Name, tags[3].StartIndex, tags[3].Length, tags[3].Parameters["name"]));
        }

        [Fact]
        public void FilterViewModelFiltersAndSortsTheFahrzeuge()
        {
            var fahrzeuge = new[] { Pkw("Zoe", KraftstoffRepository.Elektro), Pkw("Astra", KraftstoffRepository.Diesel), Pkw("Mini") };
            // Taken from the service locator and initialized before use; ClearFilter at the end
            // brings back all three vehicles.
            var filter = ServiceLocator.Current.GetInstance<FilterViewModel>();
            filter.Initialize();

            filter.SortOrderChanged(1);
            Assert.Equal(new[] { "Astra", "Mini", "Zoe" }, filter.ApplyFilter(fahrzeuge).SelectMany(s => s.Items).Select(f => f.Name));

            filter.SortOrderChanged(3);
            // Sort order 3 groups the vehicles into one section per fuel name, and the section
            // order is not checked.
            Assert.Equal(new[] { "Elektro", "Diesel", "Benzin" }.OrderBy(t => t), filter.ApplyFilter(fahrzeuge).Select(s => s.Name).OrderBy(t => t));

            filter.KraftstoffSelected(KraftstoffRepository.Diesel);
            Assert.Equal("Astra", filter.ApplyFilter(fahrzeuge).Single().Items.Single().Name);
            filter.ClearFilter();
            Assert.Equal(3, filter.ApplyFilter(fahrzeuge).SelectMany(s => s.Items).Count());
        }

        [Fact]
        public void DeletingMovesTheActiveMarkAndTheLastBringsBackTheDefaultFahrzeug()
        {
            using var repository = new FahrzeugRepository();
            // The default vehicle created at start is the active one; a newly committed vehicle is
            // not.
            var standard = new FahrzeugViewModel(repository.GetActiveFahrzeug());
            var zweites = Pkw("Zweites");
            Assert.False(zweites.IsActive);

            standard.Delete();
            Assert.Equal(zweites.Id, repository.GetActiveFahrzeug().Id);

            // Deleting the last vehicle creates a new, active M1_PKW vehicle with a new Id, so the
            // list is not left empty.
            new FahrzeugViewModel(zweites.Id.Value).Delete();
            var neu = repository.GetMeineFahrzeuge().Single();
            Assert.Equal(FahrzeugartRepository.M1_PKW, neu.FahrzeugartId);
            Assert.True(neu.IsActive);
            Assert.NotEqual(zweites.Id, neu.Id);
        }
    }
}
