/*
 * Starts the app and reads every table of the built system database through its model mapping. It
 * then checks the PKW title in the current language.
 */
using System.Linq;
using BrimeVo.Data;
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
            // The two report tables are left out of the non-empty check; ServerTests shows that
            // their rows come from the zone data service.
            foreach (var tabelle in tabellen.Where(t => t != nameof(Models.ZonenmeldungZeitlich) && t != nameof(Models.Zonenvorwarnung)))
            {
                // Each table name must equal a class name in BrimeVo.Models.
                var mapping = connection.GetMapping(typeof(Models.Zone).Assembly.GetType("BrimeVo.Models." + tabelle));
                Assert.NotEmpty(connection.Query(mapping, $"SELECT * FROM \"{tabelle}\""));
            }

            using var fahrzeugarten = new FahrzeugartTranslationRepository();
            Assert.Equal("PKW", fahrzeugarten.GetByFahrzeugartAndCurrentLanguage(FahrzeugartRepository.M1_PKW).Titel);
        }

    }
}
