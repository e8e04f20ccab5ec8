/*
 * Opens each main menu page, the purchase screen and the zone screens through the test host.
 * Products tapped in the purchase list, followed by a restore, stay unchecked, and the stored
 * purchase flag stays false. The zone overview leads through a country list to the Berlin detail,
 * and the favourite set there replaces the empty favourites line.
 */
using System.Linq;
using Android.App;
using BrimeVo.Services;
using Xunit;

namespace BrimeVo.Tests
{
    public class MenuTests
    {
        // tippt das Produkt (die CheckBox mit diesem Namen) der In-App-Käufe an
        static void Kaufe(AndroidHost host, string produkt) =>
            host.Execute("tap check_produkt " + host.Screen.Split('\n').Where(l => l.StartsWith("[check_produkt]")).ToList().FindIndex(l => l.Contains($"\"{produkt}\"")));

        [Fact]
        public void EachMenuPageOpensWithItsTitle()
        {
            var host = TestApp.StartWithDefaultVehicle();
            foreach (var (menu, titel) in new[] { ("menu_rechtliche_hinweise", "-- alert \"Rechtliche Hinweise\""), ("menu_about_app", "-- alert \"Über die App\""),
                ("menu_version", "-- alert \"Info\""), ("menu_fleetapp", "-- alert \"BriroRo Flotte\""),
                ("menu_inapp_kaeufe", "== InAppPurchasesActivity \"In-App-Käufe\""), ("menu_zonen", "== ZoneListActivity \"Zonen\"") })
            {
                host.Execute("menu " + menu);
                Assert.Contains(titel, host.Screen);
                // Back returns to the main screen, whose menu the next pair needs.
                host.Execute("back");
            }
        }

        [Fact]
        public void InAppPurchasesListProductsAndSubscriptionsAndAPurchaseEndsUnpaid()
        {
            var host = TestApp.StartWithDefaultVehicle();
            host.Execute("menu menu_inapp_kaeufe");
            foreach (var text in new[] { "\"Wohnmobil-Abonnement\"", "\"Bus-Abonnement\"", "\"Lkw-Abonnement\"", "\"Zusätzliches Fahrzeug\" unchecked", "\"Adresssuche\" unchecked", "\"Zukunftskalender\" unchecked" })
                Assert.Contains(text, host.Screen);

            Kaufe(host, "Adresssuche");
            Kaufe(host, "Wohnmobil (Monat)");
            host.Execute("tap button_kaeufe_wiederherstellen");

            Assert.Contains("\"Adresssuche\" unchecked", host.Screen);
            Assert.Contains("\"Wohnmobil (Monat)\" unchecked", host.Screen);
            // The address search flag is still false, so neither tap nor the restore completed a
            // purchase here.
            Assert.False(SettingsManager.GetInAppPurchaseStatus("address_search_001"));
        }

        [Fact]
        public void ZoneOverviewLeadsThroughACountrysZonesToTheDetailAndShowsTheNewFavourite()
        {
            var host = TestApp.StartWithDefaultVehicle();
            host.Execute("menu menu_zonen");
            Assert.Contains("3: image=BelgienAlle | \"Belgien\"\n  4: image=DeutschlandAlle | \"Deutschland\"\n  5: image=FrankreichAlle | \"Frankreich\"", host.Screen);
            Assert.Contains("1: \"Sie haben noch keine Favoriten.", host.Screen);

            host.Execute($"item list_zonen {host.Row("list_zonen", "\"Deutschland\"")}");
            Assert.Contains("== ZoneListActivity \"Deutschland\"", host.Screen);
            Assert.Contains("0: image=DeutschlandDetailBerlin | \"Berlin\" | bg=#FFD62828", host.Screen);
            host.Execute("item list_zonen 0");
            // Marks Berlin as a favourite; the two backs leave the detail and the country list.
            host.Execute("menu menu_favorit");
            host.Execute("back");
            host.Execute("back");

            // Row 1 now holds Berlin instead of the "no favourites" line, and opening it reaches
            // the same detail.
            Assert.Contains("1: image=DeutschlandDetailBerlin | \"Berlin\"", host.Screen);
            host.Execute("item list_zonen 1");
            Assert.Contains("== ZoneDetailActivity \"Berlin\"", host.Screen);
        }
    }
}
