/*
 * Walks whole screens through the test host. Onboarding creates the first vehicle, and the editor
 * changes name, plate, type, country, features, registrations and exemptions. A camper choice on
 * the unpaid app is refused, a purchased second vehicle can become active, and a sticker or
 * missing data added in the editor changes the zone status. Assertions read the screen dump, the
 * vehicle repository and the map marker colours.
 */
using BrimeVo.Data;
using BrimeVo.Services;
using CommonServiceLocator;
using Xunit;

namespace BrimeVo.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void OnboardingCreatesTheFirstFahrzeugWithItsFuelAndSticker()
        {
            // Starts without a vehicle, so the app opens onboarding.
            var host = TestApp.Start();

            host.Execute("tap button_motorisiert");
            host.Execute($"item list_fahrzeugart {host.Row("list_fahrzeugart", "\"PKW\"")}");
            host.Execute($"item list_kraftstoff {host.Row("list_kraftstoff", "\"Diesel\"")}");
            host.Execute("tap button_weiter");
            host.Execute($"item list_plakettengruppen {host.Row("list_plakettengruppen", "Umweltplakette:")}");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "Grüne Plakette")}");
            // menu_zulassungsland_done also closes the sticker selection here, as it does for the
            // other editor lists below.
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("tap button_zurueck");
            host.Execute("tap button_weiter");
            host.Execute("tap button_weiter");
            host.Execute("type edit_fahrzeugname Golf");
            host.Execute("tap button_fertig");

            // Row 1 of the vehicle list holds the new car as the active vehicle. The Berlin marker
            // has the colour that the green-sticker test below shows once the sticker is saved.
            Assert.Contains("1: image=PKW | \"Golf\" | \"Aktives Fahrzeug\"", host.Screen);
            Assert.Contains("marker \"Berlin\" 52.50820,13.37940 #FF2E9E45", host.Screen);
            using (var repository = new FahrzeugRepository())
                Assert.Single(repository.GetAll());
            host.Execute("item fahrzeugeListView 1");
            Assert.Contains("\"Kraftstoffart: Diesel\"", host.Screen);
            Assert.Contains("\"Plaketten: Umweltplakette Deutschland Grüne Plakette (4)\"", host.Screen);
        }

        [Fact]
        public void EditedFahrzeugShowsInTheListAndItsDetails()
        {
            var host = TestApp.StartWithDefaultVehicle();
            host.Execute("item fahrzeugeListView 1");
            host.Execute("menu menu_bearbeiten");

            host.Execute("type edit_fahrzeugname Taxi");
            // The plate is typed in lower case, and the detail shows it in upper case.
            host.Execute("type edit_kennzeichen b-ab 123");
            host.Execute("tap button_fahrzeugart");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "\"Geländewagen\"")}");
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("tap button_zulassungsland");
            host.Execute($"item listview_editor_zulassungsland {host.Row("listview_editor_zulassungsland", "\"Deutschland\"")}");
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("tap button_sondereigenschaften");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "\"Taxi\"")}");
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("tap button_registrierungen");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "\"LEZ-Registrierung Brüssel\"")}");
            // A registration asks for a validity date; positive confirms it, and the list then
            // shows the date after the name.
            host.Execute("type edit_gueltigbis 31.12.2027");
            host.Execute("tap positive");
            Assert.Contains("\"LEZ-Registrierung Brüssel (31.12.2027)\" | checked", host.Screen);
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("tap button_ausnahmen");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "\"Berlin\"")}");
            host.Execute("menu menu_zulassungsland_done");
            // Saving returns to the detail, whose title carries the new name.
            host.Execute("menu menu_speichern");

            Assert.Contains("== FahrzeugDetailActivity \"Taxi\"", host.Screen);
            Assert.Contains("\"Kennzeichen: B-AB 123\"", host.Screen);
            Assert.Contains("\"Fahrzeugart: Geländewagen\"", host.Screen);
            Assert.Contains("\"Zulassungsland: Deutschland\"", host.Screen);
            Assert.Contains("\"Sondereigenschaften: Taxi\"", host.Screen);
            Assert.Contains("\"Registrierungen: LEZ-Registrierung Brüssel\"", host.Screen);
            Assert.Contains("\"Ausnahmegenehmigungen: Berlin\"", host.Screen);
            host.Execute("back");
            Assert.Contains("1: image=Gelaendewagen | \"Taxi\" | \"Aktives Fahrzeug\"", host.Screen);
        }

        [Fact]
        public void CamperOnTheUnpaidAppNeedsASubscriptionAndKeepsTheFahrzeugart()
        {
            var host = TestApp.StartWithDefaultVehicle();
            host.Execute("item fahrzeugeListView 1");
            host.Execute("menu menu_bearbeiten");
            host.Execute("tap button_fahrzeugart");

            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "Wohnmobil (bis 3,5 t)")}");
            // Only the text from the alert onward is searched, so "Abonnement" elsewhere on the
            // screen does not count.
            Assert.Contains("Abonnement", host.Screen.Substring(host.Screen.IndexOf("-- alert")));
            // Back dismisses the alert and done closes the type list, so the type stays PKW.
            host.Execute("back");
            host.Execute("menu menu_zulassungsland_done");

            Assert.Contains("\"Fahrzeugart: PKW\"", host.Screen);
        }

        [Fact]
        public void PurchasedSecondFahrzeugIsCreatedAndSetActive()
        {
            var host = TestApp.StartWithDefaultVehicle();
            // The purchase flag is set directly, so the floating button can add a second vehicle.
            SettingsManager.SetInAppPurchaseStatus(ServiceLocator.Current.GetInstance<InAppProductsDefinition>().AdditionalVehicle1, true);

            host.Execute("tap floatingActionButton");
            host.Execute("type edit_fahrzeugname Zweitwagen");
            host.Execute("menu menu_speichern");
            Assert.Contains("\"Zweitwagen\"", host.Screen);

            host.Execute($"item fahrzeugeListView {host.Row("fahrzeugeListView", "Zweitwagen")}");
            // Activating the new vehicle moves the "Aktives Fahrzeug" label away from "Mein
            // Fahrzeug".
            host.Execute("tap button_aktivesfahrzeug");
            host.Execute("back");

            Assert.Contains("\"Zweitwagen\" | \"Aktives Fahrzeug\"", host.Screen);
            Assert.DoesNotContain("\"Mein Fahrzeug\" | \"Aktives Fahrzeug\"", host.Screen);
        }

        [Fact]
        public void GreenStickerFromTheEditorAdmitsTheOnboardingCarToBerlin()
        {
            var host = TestApp.Start();
            host.Execute("tap button_motorisiert");
            host.Execute($"item list_fahrzeugart {host.Row("list_fahrzeugart", "\"PKW\"")}");
            host.Execute("tap button_weiter");
            host.Execute("tap button_weiter");
            host.Execute("type edit_fahrzeugname Golf");
            host.Execute("tap button_fertig");
            // Without a sticker the Berlin marker has this colour; it changes once the sticker is
            // saved.
            Assert.Contains("marker \"Berlin\" 52.50820,13.37940 #FFD62828", host.Screen);

            host.Execute("item fahrzeugeListView 1");
            host.Execute("menu menu_bearbeiten");
            host.Execute("tap button_plaketten");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "Umweltplakette:")}");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "Grüne Plakette")}");
            host.Execute("menu menu_zulassungsland_done");
            // The two done taps close the sticker value list and the sticker group list.
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("menu menu_speichern");
            Assert.Contains("\"Plaketten: Umweltplakette Deutschland Grüne Plakette (4)\"", host.Screen);

            host.Execute("back");
            Assert.Contains("marker \"Berlin\" 52.50820,13.37940 #FF2E9E45", host.Screen);
            // The German sticker leaves the Marseille ZFE marker unchanged.
            Assert.Contains("marker \"Marseille ZFE\" 43.29750,5.38250 #FFD62828", host.Screen);
            host.Execute("map 52.5082 13.3794");
            host.Execute("item overlayListView 0");
            // Tapping Berlin and opening it lists the Golf as admitted.
            Assert.Contains("\"Golf\" | \"Einfahrt erlaubt\"", host.Screen);
        }

        [Fact]
        public void ZoneDetailOpensTheEditorWithWhatIsMissingUntilTheStatusIsDetermined()
        {
            var host = TestApp.StartWithDefaultVehicle();
            // A point inside the Brussels LEZ; the first overlay item opens its detail.
            host.Execute("map 50.8395 4.3625");
            host.Execute("item overlayListView 0");
            Assert.Contains("== ZoneDetailActivity \"Brüssel LEZ\"", host.Screen);

            // Tapping the status row opens the editor with the missing country shown on bg
            // #FFF28C13.
            host.Execute("item list_einfahrstatus 0");
            Assert.Contains("[button_zulassungsland] TextView \"Zulassungsland: Bitte wählen\" bg=#FFF28C13", host.Screen);
            host.Execute("tap button_zulassungsland");
            host.Execute($"item listview_editor_zulassungsland {host.Row("listview_editor_zulassungsland", "\"Belgien\"")}");
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("menu menu_speichern");
            // With the country set, the detail names the remaining gaps: fuel type and emission
            // class.
            Assert.Contains("fehlen folgende Angaben zu Ihrem Fahrzeug: Kraftstoffart, Euronorm", host.Screen);

            host.Execute("item list_einfahrstatus 0");
            Assert.Contains("[button_euronorm] TextView \"Euronorm: Bitte wählen\" bg=#FFF28C13", host.Screen);
            // The trailing newline shows that the country line now ends without a highlight.
            Assert.Contains("[button_zulassungsland] TextView \"Zulassungsland: Belgien\"\n", host.Screen);
            host.Execute("tap button_kraftstoff");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "\"Benzin\"")}");
            host.Execute("menu menu_zulassungsland_done");
            host.Execute("tap button_euronorm");
            host.Execute($"item listview_auswahl {host.Row("listview_auswahl", "\"Euro 6\"")}");
            // Switching on the PM retrofit adds "+ PM-Nachrüstung" to the Euro 6 choice.
            host.Execute("tap switch_nachruestung_pm");
            host.Execute("menu menu_zulassungsland_done");
            Assert.Contains("\"Euronorm: Euro 6 + PM-Nachrüstung\"", host.Screen);
            host.Execute("menu menu_speichern");

            // With all data given, the vehicle is admitted to the Brussels LEZ.
            Assert.Contains("\"Mein Fahrzeug\" | \"Einfahrt erlaubt\"", host.Screen);
        }
    }
}
