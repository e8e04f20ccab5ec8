/*
 * Starts the app. OnCreate registers every service in a new locator before anything resolves from
 * ServiceLocator. It then runs the upgrade and starts the subscription and zone-message refresh
 * without awaiting it. Finally it shows one of three things: the fragments Android restored, a new
 * map and vehicle list when vehicle data exists, or onboarding when it does not. Results from
 * onboarding and the zone list, and new intents from zone detail, come back here. They show the
 * main screen, refresh the vehicle list or zoom the map. The options menu opens the other screens
 * and shows text pages in alert dialogs.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Droid.Helpers;
using BrimeVo.Droid.Services;
using BrimeVo.Droid.Shared.Extensions;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.Helpers;
using BrimeVo.Helpers.Security;
using BrimeVo.Services;
using BrimeVo.ViewModels;
using BriroRo.Droid.Fragments;
using BriroRo.Droid.Services;
using CommonServiceLocator;
using Plugin.InAppBilling;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Der Start der App: meldet die Dienste an, bringt die Daten auf den Stand der Version
    /// und zeigt die Karte und die Fahrzeugliste; beim ersten Start zuerst das Onboarding.
    /// </summary>
    public class MainActivity : AppCompatActivity, IRechtlicherHinweisDelegate
    {
        /// <summary>
        /// Request codes tell the results apart in OnActivityResult, so these two must stay
        /// different.
        /// </summary>
        private const int OnboardingRequestCode = 10;
        private const int ZoneListRequestCode = 11;

        /// <summary>
        /// Set either when the main screen is built or when it is found after a restore; it is null
        /// before that, hence the null-conditional calls.
        /// </summary>
        FahrzeugeListViewFragment fahrzeugeListViewFragment;
        KartenViewFragment kartenViewFragment;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Must run first, because the title lookup and AktualisiereAsync below resolve their
            // instances through ServiceLocator.
            RegisterServices();
            new UpgradeManager().HandleAppUpgrade();
            // async void and not awaited, so the layout is set up while the refresh is still
            // running.
            AktualisiereAsync();

            SetContentView(Resource.Layout.activity_main);
            Title = ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.appTitel.basic");

            if (savedInstanceState != null) // nach einer Konfigurationsänderung stellt Android die Fragmente selbst wieder her
            {
                kartenViewFragment = (KartenViewFragment)SupportFragmentManager.FindFragmentById(Resource.Id.karteContainer);
                fahrzeugeListViewFragment = (FahrzeugeListViewFragment)SupportFragmentManager.FindFragmentById(Resource.Id.fahrzeugeContainer);
            }
            else if (new FahrzeugeListViewModel().HasData())
                ShowMainScreen();
            else
                StartActivityForResult(new Intent(this, typeof(OnboardingActivity)), OnboardingRequestCode);
        }

        private void RegisterServices()
        {
            // Each OnCreate creates a new locator and installs it as the provider, so every
            // registration below replaces the one from any earlier run.
            var locator = new BridaRel();
            ServiceLocator.SetLocatorProvider(() => locator);

            var settings = new AndroidSecureSettingsManager(this);
            locator.RegisterInstanceAs<SecureSettingsManager>(settings);
            locator.RegisterInstanceAs<IVersionHelper>(new VersionHelper(this));
            locator.RegisterInstanceAs<ICrashLog>(new CrashLog());
            locator.RegisterInstanceAs<ICryptoCipherFactory>(new AesCryptoCipherFactory());
            locator.RegisterInstanceAs<IAndroidResources>(new SpecificResources());
            locator.RegisterInstanceAs<LanguageManager>(new AndroidLanguageManager(this));
            locator.RegisterInstanceAs<IFileHelper>(new AndroidFileHelper(this));

            // The same product definition is registered and also supplies the subscription
            // definitions to the subscription manager, so both work from one set of definitions.
            var produkte = new AndroidInAppProductsDefinition();
            locator.RegisterInstanceAs<InAppProductsDefinition>(produkte);
            locator.RegisterInstanceAs<SubscriptionManager>(new AndroidSubscriptionManager(produkte.GetSubscriptionDefinitions()));
            locator.RegisterInstanceAs<IInAppBillingVerifyPurchase>(new AndroidPurchaseVerifier());
            // LoginService receives the device's Android ID read from the secure system settings.
            locator.RegisterInstanceAs<LoginService>(new LoginService(Android.Provider.Settings.Secure.GetString(ContentResolver, Android.Provider.Settings.Secure.AndroidId)));
            locator.RegisterInstanceAs<FilterViewModel>(new FilterViewModel());
        }

        /// <summary>
        /// Prüft die Abos und holt die zeitlichen Zonenmeldungen und Vorwarnungen, die neuer als die gespeicherten sind;
        /// ist ein Server nicht erreichbar oder verweigert er die Daten, geht es ohne sie weiter.
        /// </summary>
        private async void AktualisiereAsync()
        {
            // Expired subscriptions are checked locally first; the online check runs only if
            // connecting succeeds.
            var abos = (AndroidSubscriptionManager)ServiceLocator.Current.GetInstance<SubscriptionManager>();
            abos.CheckForExpiredSubscriptions();
            if (await abos.ConnectAsync(this))
                await abos.CheckAllSubscriptionsOnlineAsync();

            // Each fetch asks only for entries newer than the newest stored Typo3Id, and an empty
            // repository passes null. Both fetches share one try, so if the first throws the
            // second is not attempted. Each repository is disposed by its using block.
            try
            {
                using (var meldungen = new ZonenmeldungZeitlichRepository())
                    meldungen.SaveMany(await new ZonenmeldungZeitlichExternalDatabase().FetchNewerThanAsync(meldungen.GetNewest()?.Typo3Id));
                using (var vorwarnungen = new ZonenvorwarnungRepository())
                    vorwarnungen.SaveMany(await new ZonenvorwarnungExternalDatabase().FetchNewerThanAsync(vorwarnungen.GetNewest()?.Typo3Id));
            }
            catch (Exception e)
            {
                // Failures are only logged; the app continues with the data it already has.
                ServiceLocator.Current.GetInstance<ICrashLog>().TrackError(e);
            }
        }

        /// <summary>
        /// Closes the connection to the subscription manager that AktualisiereAsync opened, before
        /// the base teardown.
        /// </summary>
        protected override void OnDestroy()
        {
            ((AndroidSubscriptionManager)ServiceLocator.Current.GetInstance<SubscriptionManager>()).Disconnect();
            base.OnDestroy();
        }

        /// <summary>
        /// Both fragments are added in one transaction. This runs only on a fresh start with data
        /// or after onboarding; after a restore, the fragments Android recreated are looked up
        /// instead.
        /// </summary>
        private void ShowMainScreen()
        {
            fahrzeugeListViewFragment = new FahrzeugeListViewFragment();
            kartenViewFragment = new KartenViewFragment();
            SupportFragmentManager.BeginTransaction()
                .Add(Resource.Id.karteContainer, kartenViewFragment)
                .Add(Resource.Id.fahrzeugeContainer, fahrzeugeListViewFragment)
                .Commit();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // The onboarding result shows the main screen and the zone-list result refreshes the
            // vehicle list, whatever the resultCode is.
            if (requestCode == OnboardingRequestCode)
                ShowMainScreen();
            else if (requestCode == ZoneListRequestCode)
                RefreshFahrzeugeList();
            else
                base.OnActivityResult(requestCode, resultCode, data);
        }

        // "Auf Karte zeigen" in den Zonendetails
        protected override void OnNewIntent(Intent intent)
        {
            // A missing extra gives 0, which means nothing to zoom. ZoneDetailActivity sends the
            // zone id with ClearTop and SingleTop, so it arrives in this existing instance.
            var zoneId = intent.GetIntExtra(IntentManager.ZoneId, 0);
            if (zoneId != 0)
                kartenViewFragment?.SetZoneToZoom(zoneId);
        }

        /// <summary>
        /// Every menu title is replaced by the translated text from its view model.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_main, menu);
            var mehr = new MehrViewModel();
            menu.FindItem(Resource.Id.menu_zonen).SetTitle(new ZoneListViewModel().PageTitle);
            menu.FindItem(Resource.Id.menu_inapp_kaeufe).SetTitle(mehr.InAppPurchasesText);
            menu.FindItem(Resource.Id.menu_sprache).SetTitle(mehr.SpracheÄndernText);
            menu.FindItem(Resource.Id.menu_rechtliche_hinweise).SetTitle(mehr.RechtlicheHinweiseText);
            menu.FindItem(Resource.Id.menu_about_app).SetTitle(mehr.AboutAppText);
            menu.FindItem(Resource.Id.menu_version).SetTitle(mehr.VersionText);
            menu.FindItem(Resource.Id.menu_fleetapp).SetTitle(mehr.FleetappPromotionText);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menu_zonen:
                    // Started for a result so the vehicle list is refreshed on return, since
                    // vehicles may have changed there.
                    StartActivityForResult(new Intent(this, typeof(ZoneListActivity)), ZoneListRequestCode);
                    return true;
                case Resource.Id.menu_inapp_kaeufe:
                    StartActivity(new Intent(this, typeof(InAppPurchasesActivity)));
                    return true;
                case Resource.Id.menu_sprache:
                    new Dialog_SprachauswahlFragment().Show(SupportFragmentManager, nameof(Dialog_SprachauswahlFragment));
                    return true;
                case Resource.Id.menu_rechtliche_hinweise:
                    ShowDialogOnMap();
                    return true;
                case Resource.Id.menu_about_app:
                    var about = new AboutAppViewModel();
                    ZeigeTextseite(about.PageTitle, about.AboutAppText.ToSpannableString());
                    return true;
                case Resource.Id.menu_version:
                    var version = new VersionViewModel();
                    ZeigeTextseite(version.PageTitle, new Java.Lang.String(string.Join(System.Environment.NewLine, version.AppName, version.Version, version.Copyright)));
                    return true;
                case Resource.Id.menu_fleetapp:
                    var fleetapp = new FleetappPromotionViewModel();
                    ZeigeTextseite(fleetapp.PageTitle, fleetapp.PromotionText.ToSpannableString());
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// Does nothing while the vehicle list fragment does not exist yet.
        /// </summary>
        public void RefreshFahrzeugeList()
        {
            fahrzeugeListViewFragment?.RefreshList();
        }

        /// <summary>
        /// Fulfils IRechtlicherHinweisDelegate and shows the same dialog as the legal-notice menu
        /// item.
        /// </summary>
        public void ShowDialogOnMap()
        {
            var legal = new LegalViewModel();
            ZeigeTextseite(legal.PageTitle, new Java.Lang.String(legal.LegalText));
        }

        // Eine Textseite des Menüs (Rechtliche Hinweise, Über die App, Info, Flotten-App) als Hinweisfenster.
        void ZeigeTextseite(string titel, Java.Lang.ICharSequence text)
        {
            // A null listener means the button only closes the dialog; its label comes from
            // LegalViewModel.DoneText for every page.
            new Android.App.AlertDialog.Builder(this)
                .SetTitle(titel)
                .SetMessage(text)
                .SetPositiveButton(new LegalViewModel().DoneText, (IDialogInterfaceOnClickListener)null)
                .Show();
        }
    }
}
