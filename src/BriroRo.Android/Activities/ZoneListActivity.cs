/*
 * Lists zones in one of two modes chosen by the LandId extra. When the extra is 0 or absent, it
 * shows favourite zones and countries; any other value shows the zones of that one country.
 * OnCreate sets exactly one of übersicht and land, and Refresh, the click handler and
 * OnActivityResult each branch on which one is set. Tapping a country starts this same activity
 * again with that country's id. Tapping a zone opens ZoneDetailActivity, unless the country mode's
 * IstZoneErlaubt rejects it, in which case an alert is shown instead.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.ViewModels;
using BriroRo.Droid.Fragments;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Die Zonenübersicht: die Favoriten und die Länder mit Zonen. Mit dem Extra "LandId" die Zonen dieses Landes
    /// mit dem Status des aktiven Fahrzeugs. Eine Zone öffnet ihre Details.
    /// </summary>
    public class ZoneListActivity : AppCompatActivity
    {
        /// <summary>
        /// Both child activities are started with this code, so a return from either a country list
        /// or a zone detail triggers the refresh in OnActivityResult.
        /// </summary>
        private const int ZonenRequestCode = 60;

        /// <summary>
        /// Only one of übersicht and land is non-null for the lifetime of the activity.
        /// </summary>
        ZoneListViewModel übersicht;
        ZoneListForLandViewModel land;
        ListView listView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // A missing extra reads as 0, which selects the overview mode.
            var landId = Intent.GetIntExtra(IntentManager.LandId, 0);
            if (landId == 0)
                übersicht = new ZoneListViewModel();
            else
            {
                land = new ZoneListForLandViewModel(landId);
                // Only the country mode loads here; the overview loads its data inside Refresh
                // through ReloadData.
                land.RefreshData();
            }

            SetContentView(Resource.Layout.activity_zone_list);
            // This works because exactly one view model is set: without übersicht, land is the one
            // that is set.
            Title = übersicht?.PageTitle ?? land.Titel;
            listView = FindViewById<ListView>(Resource.Id.list_zonen);
            // The handler is attached once; Refresh only swaps the adapter on the same ListView,
            // so the handler stays.
            listView.ItemClick += ListView_ItemClick;
            Refresh();
        }

        void Refresh()
        {
            if (land != null)
            {
                // The country adapter receives IstZoneErlaubt so it can show each zone's status.
                // The early return skips the overview sections.
                listView.Adapter = new KartenViewFragment.MapZoneAdapter(this, land.Zonen, land.IstZoneErlaubt);
                return;
            }

            // Reloading on every refresh picks up favourites that were changed in the zone
            // details.
            übersicht.ReloadData();
            // With no favourites, the first section holds one plain string, the empty-view
            // description. Titel shows it through ToString, and a tap on it does nothing because
            // it is neither a country nor a zone.
            var favoriten = übersicht.FavoritenZonen.Any()
                ? new Section<object>(übersicht.FavoritenSectionTitle, übersicht.FavoritenZonen.ToArray<object>())
                : new Section<object>(übersicht.EmptyViewTitle, new object[] { übersicht.EmptyViewDescription });
            var länder = new Section<object>(übersicht.AlleZonenSectionTitle, übersicht.Länder.ToArray<object>());
            // Passing null for the selection delegate makes AuswahlAdapter hide its selection
            // button on every row.
            listView.Adapter = new AuswahlAdapter<object>(new[] { favoriten, länder }, Titel, null, this) { Bild = Bild };
        }

        /// <summary>
        /// Zone titles are tried first, then country titles; anything else, such as the empty-view
        /// string, falls back to ToString.
        /// </summary>
        static string Titel(object eintrag) => (eintrag as ZoneViewModel)?.Titel ?? (eintrag as LandViewModel)?.Titel ?? eintrag.ToString();

        /// <summary>
        /// Returns null for the empty-view string, so that row has no image path.
        /// </summary>
        static string Bild(object eintrag) => (eintrag as ZoneViewModel)?.Bild ?? (eintrag as LandViewModel)?.Bild;

        void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // In overview mode the adapter is an AuswahlAdapter; otherwise it is the country's
            // MapZoneAdapter, indexed at the same position.
            var eintrag = (listView.Adapter as AuswahlAdapter<object>)?[e.Position] ?? ((KartenViewFragment.MapZoneAdapter)listView.Adapter)[e.Position];
            if (eintrag is LandViewModel landViewModel)
            {
                // Opens a new instance of this activity in country mode for the tapped country.
                var landIntent = new Intent(this, typeof(ZoneListActivity));
                landIntent.PutExtra(IntentManager.LandId, landViewModel.Id);
                StartActivityForResult(landIntent, ZonenRequestCode);
                return;
            }

            if (!(eintrag is ZoneViewModel zone))
                return;

            // Only the country mode checks permission; zones from the overview's favourites always
            // open their details.
            if (land != null && !land.IstZoneErlaubt(zone))
            {
                new Android.App.AlertDialog.Builder(this)
                    .SetTitle(land.InhaltNichtVerfügbarTitle)
                    .SetMessage(land.InhaltNichtVerfügbarMessageFleet)
                    .SetPositiveButton(land.OkText, (EventHandler<DialogClickEventArgs>)null)
                    .Show();
                return;
            }

            var intent = new Intent(this, typeof(ZoneDetailActivity));
            intent.PutExtra(IntentManager.ZoneId, zone.Id);
            StartActivityForResult(intent, ZonenRequestCode);
        }

        // zurück aus den Zonendetails: Favoriten und Fahrzeug können sich geändert haben
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode != ZonenRequestCode)
                return;

            // Only the country mode updates its entry status before the list is rebuilt; the
            // overview reloads inside Refresh.
            land?.UpdateEinfahrstatusIfNeeded();
            Refresh();
        }
    }
}
