using System.Linq;
using System.Threading.Tasks;
using BrimeVo.Data;
using BrimeVo.Globals;
using BrimeVo.Helpers.Map;
using BrimeVo.ViewModels;
using Xunit;

namespace BrimeVo.Tests
{
    public class SeedDataTests
    {
        public SeedDataTests() => TestApp.StartWithDefaultVehicle();

        [Fact]
        public void EveryTableOfTheBuiltSystemDatabaseReadsIntoItsModel()
        {
            var connection = SystemDatabase.Instance.Connection;
            var tabellen = connection.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%'");
            Assert.Equal(31, tabellen.Count);
            foreach (var tabelle in tabellen.Where(t => t != nameof(Models.ZonenmeldungZeitlich) && t != nameof(Models.Zonenvorwarnung)))
            {
                var mapping = connection.GetMapping(typeof(Models.Zone).Assembly.GetType("BrimeVo.Models." + tabelle));
                Assert.NotEmpty(connection.Query(mapping, $"SELECT * FROM \"{tabelle}\""));
            }

            using var fahrzeugarten = new FahrzeugartTranslationRepository();
            Assert.Equal("PKW", fahrzeugarten.GetByFahrzeugartAndCurrentLanguage(FahrzeugartRepository.M1_PKW).Titel);
        }

        [Fact]
        public async Task MapOverGermanyDrawsLargeZonesFromTheirKmlAndSmallOnesAsMarkers()
        {
            var map = new MapViewModel();
            var update = await map.MapMovedToRegionAsync(47, 55, 5.8, 15, 2000, 2000);

            var polygone = update.PolygonsToAdd.Cast<MapPolygon>().ToList();
            Assert.Contains(polygone, p => p.Title == "Berlin" && p.Coordinates.Count > 10);
            Assert.All(polygone, p => Assert.Equal(GlobalColors.EinfahrstatusVerboten, p.StrokeColor));
            Assert.Contains(update.MarkersToAdd, m => m.Title == "München");
            Assert.All(update.MarkersToAdd.Where(m => m.Title == "München"), m => Assert.Equal(GlobalColors.EinfahrstatusVerboten, m.FillColor));
            Assert.DoesNotContain(update.MarkersToAdd, m => m.Title == "Berlin");
        }

        [Fact]
        public void ZoneListShowsTheSeededCountriesAndTheFavourites()
        {
            var liste = new ZoneListViewModel();
            liste.ReloadData();
            Assert.Equal(new[] { "Belgien", "Deutschland", "Frankreich" }, liste.Länder.Select(l => l.Titel));
            Assert.Empty(liste.FavoritenZonen);

            new ZoneViewModel(3657).AddToFavorites();
            liste.ReloadData();
            Assert.Equal("Marseille ZFE", liste.FavoritenZonen.Single().Titel);
        }
    }
}
