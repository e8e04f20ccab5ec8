/*
 * Shows one zone, taken from the ZoneId extra (0 if it is missing). It has the zone's explanation,
 * the entry status of each vehicle and the air data for the date in zone.DateForEinfahrstatus. The
 * earlier and later buttons move that date by one day through SetDatum. SetDatum blocks future
 * dates unless the zone allows them, and otherwise reloads both sections; the two loaders are
 * async void and run side by side. Tapping a status row opens a shop link or the vehicle editor,
 * and a successful edit refreshes the statuses. The menu toggles the favourite and returns to the
 * map zoomed to this zone.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using BrimeVo.Data.Translation;
using BrimeVo.Droid.Shared.Extensions;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.ViewModels;
using BrimeVo.ViewModels.ModelBased;
using CommonServiceLocator;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Die Zone aus dem Extra "ZoneId": Erklärung, der Einfahrstatus der eigenen Fahrzeuge und die Luftdaten am gewählten Tag.
    /// </summary>
    public class ZoneDetailActivity : AppCompatActivity
    {
        /// <summary>
        /// Only used to recognise the editor's result in OnActivityResult.
        /// </summary>
        private const int FahrzeugEditRequestCode = 50;

        /// <summary>
        /// Created once in OnCreate; its date is the state both loaders read.
        /// </summary>
        ZoneViewModel zone;
        /// <summary>
        /// Its adapter is replaced on every status load.
        /// </summary>
        ListView einfahrstatusListView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            zone = new ZoneViewModel(Intent.GetIntExtra(IntentManager.ZoneId, 0));

            SetContentView(Resource.Layout.activity_zone_detail);
            Title = zone.Titel;
            FindViewById<TextView>(Resource.Id.text_zone_land).Text = $"{zone.DisplayLand}, {zone.DisplayDatum}";
            FindViewById<TextView>(Resource.Id.text_zone_erklaerung).TextFormatted = zone.Erklärung.ToSpannableString();
            FindViewById<TextView>(Resource.Id.text_einfahrstatus_titel).Text = zone.EinfahrstatusSectionTitle;

            var früherButton = FindViewById<Button>(Resource.Id.button_frueher);
            früherButton.Text = zone.PreviousDateText;
            // Each tap steps one day from the date currently shown, so repeated taps keep moving.
            früherButton.Click += (s, e) => SetDatum(zone.DateForEinfahrstatus.AddDays(-1));
            var späterButton = FindViewById<Button>(Resource.Id.button_spaeter);
            späterButton.Text = zone.NextDateText;
            späterButton.Click += (s, e) => SetDatum(zone.DateForEinfahrstatus.AddDays(1));

            einfahrstatusListView = FindViewById<ListView>(Resource.Id.list_einfahrstatus);
            einfahrstatusListView.ItemClick += EinfahrstatusListView_ItemClick;
            FindViewById<TextView>(Resource.Id.text_luftdaten_copyright).Text = zone.CopyrightText;

            ShowEinfahrstatusAsync();
            ShowLuftdatenAsync();
        }

        void SetDatum(DateTime datum)
        {
            // Only the date parts are compared, so today is always accepted. Tomorrow is refused
            // when the zone does not allow future dates, and in that case the date stays unchanged
            // and nothing reloads.
            if (datum.Date > DateTime.Today && !zone.IsCalendarFutureAllowed)
            {
                new Android.App.AlertDialog.Builder(this)
                    .SetTitle(zone.CalendarFutureNotAllowedTitle)
                    .SetMessage(zone.CalendarFutureNotAllowedSubtitle)
                    .SetPositiveButton(zone.OkText, (IDialogInterfaceOnClickListener)null)
                    .Show();
                return;
            }

            zone.DateForEinfahrstatus = datum;
            ShowEinfahrstatusAsync();
            ShowLuftdatenAsync();
        }

        async void ShowEinfahrstatusAsync()
        {
            // The header shows the "today" text for today, otherwise the short date in the current
            // language's culture.
            var datum = zone.DateForEinfahrstatus.Date;
            FindViewById<TextView>(Resource.Id.text_datum).Text = datum == DateTime.Today
                ? zone.HeuteText
                : datum.ToString("d", ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture);

            var einfahrstatus = zone.Einfahrstatus;
            // All statuses are determined in parallel, and the list gets a new adapter only after
            // every one has finished.
            await Task.WhenAll(einfahrstatus.Select(e => e.DetermineEinfahrstatusAsync()));
            einfahrstatusListView.Adapter = new EinfahrstatusAdapter(this, einfahrstatus.ToArray());
        }

        async void ShowLuftdatenAsync()
        {
            var meldung = FindViewById<TextView>(Resource.Id.text_luftdaten_meldung);
            var luftdaten = FindViewById<LinearLayout>(Resource.Id.layout_luftdaten);
            luftdaten.RemoveAllViews();
            meldung.Text = zone.LuftdatenWerdenGeladenText;
            meldung.Visibility = ViewStates.Visible;

            // A cancelled result stops here, leaving the loading text visible and no rows.
            var result = await zone.GetLuftdatenAsync();
            if (result.Cancelled)
                return;
            meldung.Text = result.Message;
            // The message text is always set, but shown only when the result has no data.
            meldung.Visibility = result.NoData ? ViewStates.Visible : ViewStates.Gone;
            var culture = ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture;
            // Null data is treated as an empty list.
            foreach (var luftdatum in result.Data ?? Enumerable.Empty<LuftdatumViewModel>())
            {
                var row = LayoutInflater.Inflate(Resource.Layout.row_luftdatum, null);
                row.FindViewById(Resource.Id.statusCircleView).Background.SetColor(luftdatum.FillColor.ToAndroidColor());
                row.FindViewById<TextView>(Resource.Id.text_luftdatum_kurztitel).TextFormatted = luftdatum.Kurztitel.ToSpannableString();
                row.FindViewById<TextView>(Resource.Id.text_luftdatum_titel).Text = luftdatum.Titel;
                row.FindViewById<TextView>(Resource.Id.text_luftdatum_wert).Text = luftdatum.Wert;
                // The timestamp is converted to local time and shown as a short time in the
                // current culture.
                row.FindViewById<TextView>(Resource.Id.text_luftdatum_zeit).Text = luftdatum.Timestamp.ToLocalTime().ToString("t", culture);
                luftdaten.AddView(row);
            }
        }

        void EinfahrstatusListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The tapped row's view model comes from whatever adapter the list currently holds.
            var einfahrstatus = ((EinfahrstatusAdapter)einfahrstatusListView.Adapter)[e.Position];
            if (einfahrstatus.ZusatzButtonMode == EinfahrstatusDetailButtonMode.Shop)
            {
                // Shop mode opens the shop link in an external viewer and does nothing else.
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(einfahrstatus.Shop.ShopLinkAndroid)));
                return;
            }
            // Any mode other than Shop or EditFahrzeug ignores the tap.
            if (einfahrstatus.ZusatzButtonMode != EinfahrstatusDetailButtonMode.EditFahrzeug)
                return;

            var intent = new Intent(this, typeof(FahrzeugEditActivity));
            intent.PutExtra(IntentManager.FahrzeugId, einfahrstatus.Fahrzeug.Id.Value);
            // The missing properties are passed as an int so the editor can read them from the
            // intent.
            intent.PutExtra(IntentManager.FehlendeFahrzeugeigenschaften, (int)einfahrstatus.FehlendeEigenschaften);
            StartActivityForResult(intent, FahrzeugEditRequestCode);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only an Ok result from the editor triggers the update; a cancelled edit leaves the
            // list as it is.
            if (requestCode == FahrzeugEditRequestCode && resultCode == Result.Ok)
            {
                zone.UpdateEinfahrstatusIfNeeded(nameof(ZoneDetailActivity));
                ShowEinfahrstatusAsync();
            }
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_zone_detail, menu);
            // The title reflects the current favourite state and is updated in place after each
            // toggle.
            menu.FindItem(Resource.Id.menu_favorit).SetTitle(zone.IsUserFavorite ? zone.FavoritEntfernenText : zone.FavoritHinzufügenText);
            // The map item is hidden when ShowOnMapEnabled is false.
            menu.FindItem(Resource.Id.menu_auf_karte).SetTitle(zone.AufKarteZeigenText).SetVisible(zone.ShowOnMapEnabled);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_auf_karte)
            {
                // zurück zur Karte, die auf die Zone zoomt
                var intent = new Intent(this, typeof(MainActivity));
                intent.PutExtra(IntentManager.ZoneId, zone.Id);
                // With ClearTop and SingleTop, the activities above an existing MainActivity are
                // closed, and that instance receives the id in OnNewIntent instead of a new one
                // being created.
                intent.AddFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                StartActivity(intent);
                return true;
            }

            if (item.ItemId != Resource.Id.menu_favorit)
                return base.OnOptionsItemSelected(item);

            if (zone.IsUserFavorite)
                zone.RemoveFromFavorites();
            else
                zone.AddToFavorites();
            item.SetTitle(zone.IsUserFavorite ? zone.FavoritEntfernenText : zone.FavoritHinzufügenText);
            return true;
        }

        /// <summary>
        /// Shows a fixed array of statuses; a new adapter is created for every load.
        /// </summary>
        class EinfahrstatusAdapter : BaseAdapter<EinfahrstatusViewModel>
        {
            readonly LayoutInflater layoutInflater;
            readonly EinfahrstatusViewModel[] einfahrstatus;

            public EinfahrstatusAdapter(Context context, EinfahrstatusViewModel[] einfahrstatus)
            {
                layoutInflater = LayoutInflater.FromContext(context);
                this.einfahrstatus = einfahrstatus;
            }

            public override EinfahrstatusViewModel this[int position] => einfahrstatus[position];
            public override int Count => einfahrstatus.Length;
            /// <summary>
            /// The position doubles as the row id.
            /// </summary>
            public override long GetItemId(int position) => position;

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var status = einfahrstatus[position];
                // A recycled row is reused, and every field is set again so no value from an
                // earlier status remains.
                var view = convertView ?? layoutInflater.Inflate(Resource.Layout.row_einfahrstatus, null);
                view.FindViewById<TextView>(Resource.Id.text_fahrzeug).Text = status.FahrzeugName;
                view.FindViewById<TextView>(Resource.Id.text_status).Text = status.StatusBeschreibung;
                view.FindViewById(Resource.Id.statusCircleView).Background.SetColor(status.StatusColor.ToAndroidColor());
                view.FindViewById<TextView>(Resource.Id.text_status_erklaerung).TextFormatted = status.Erklärung.ToSpannableString();
                view.FindViewById<TextView>(Resource.Id.text_zusatz).Text = status.ZusatzButtonText;
                return view;
            }
        }
    }
}
