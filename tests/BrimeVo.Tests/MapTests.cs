/*
 * Drives the map through text commands on the test host. Tapping inside a zone outline lists that
 * zone and opens its detail, and tapping open sea lists nothing. Address search changes the map
 * only once the feature is purchased, and only for a place that is found. Karte cuts the map
 * section out of the screen dump, so maps can be compared as strings.
 */
using System.Linq;
using BrimeVo.Services;
using CommonServiceLocator;
using Xunit;

namespace BrimeVo.Tests
{
    public class MapTests
    {
        /// <summary>
        /// Keeps the lines from the one starting "[map]" up to, but not including, "[searchView]";
        /// without a "[map]" line the result is empty.
        /// </summary>
        static string Karte(string screen) => string.Join("\n", screen.Split('\n').SkipWhile(l => !l.StartsWith("[map]")).TakeWhile(l => !l.StartsWith("[searchView]")));

        [Fact]
        public void TapInsideAZoneOutlineListsItAndOpensItsDetail()
        {
            var host = TestApp.StartWithDefaultVehicle();
            host.Execute("map 52.5082 13.3794");
            host.Execute("item overlayListView 0");
            host.Execute("menu menu_auf_karte");
            // menu_auf_karte shows the opened zone's outline on the map.
            Assert.Contains("polygon fill=#33D62828 stroke=#FFD62828", Karte(host.Screen));

            host.Execute("map 52.5100 13.4000");
            Assert.Contains("0: image=DeutschlandDetailBerlin | \"Berlin\" | bg=#FFD62828", host.Screen);
            host.Execute("item overlayListView 0");

            Assert.Contains("== ZoneDetailActivity \"Berlin\"", host.Screen);
        }

        [Fact]
        public void TapOutsideEveryZoneListsNothing()
        {
            var host = TestApp.StartWithDefaultVehicle();

            host.Execute("map 56.0 3.0");

            Assert.DoesNotContain("[overlayListView]", host.Screen);
        }

        [Fact]
        public void SearchBoxSearchesOnlyOnceTheAddressSearchIsPurchased()
        {
            var host = TestApp.StartWithDefaultVehicle();
            // Only a query of exactly "Marseille" gets a location; any other query is answered
            // with "{}".
            using var server = new OwnServer((request, body) => (200, request.QueryString["q"] == "Marseille"
                ? "{\"display_name\":\"Marseille, Frankreich\",\"lat\":43.2965,\"lng\":5.3698,\"viewport\":{\"northeast\":{\"lat\":43.391,\"lng\":5.5323},\"southwest\":{\"lat\":43.1696,\"lng\":5.2286}}}"
                : "{}"));
            var karte = Karte(host.Screen);

            host.Execute("type searchView Marseille");
            host.Execute("submit searchView");
            // Without the purchase, submitting leaves the map section unchanged.
            Assert.Equal(karte, Karte(host.Screen));

            SettingsManager.SetInAppPurchaseStatus(ServiceLocator.Current.GetInstance<InAppProductsDefinition>().AddressSearch, true);
            host.Execute("submit searchView");
            Assert.Contains("marker \"Marseille, Frankreich\" 43.29650,5.36980", host.Screen);

            host.Execute("type searchView Nirgendwo");
            // The snapshot is taken after typing, so only the submit could change it.
            karte = Karte(host.Screen);
            host.Execute("submit searchView");
            Assert.Equal(karte, Karte(host.Screen));
        }
    }
}
