/*
 * Shows one vehicle's details as a flat list of caption-value lines and lets the user make it the
 * active vehicle or open the edit screen. The view model is built from the id in the intent and
 * rebuilt after a successful edit, and Refresh redraws everything from it. The geändert flag
 * records changes so that the back press reports them. If the edit removed the vehicle, this
 * screen closes at once with Result.Ok.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using BrimeVo.Data;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.ViewModels;

namespace BriroRo.Droid.Activities
{
    /// <summary>
    /// Die Angaben zum Fahrzeug aus dem Extra "FahrzeugId"; es kann aktiv gesetzt und bearbeitet werden.
    /// Gibt Result.Ok zurück, wenn sich etwas geändert hat.
    /// </summary>
    public class FahrzeugDetailActivity : AppCompatActivity
    {
        private const int FahrzeugEditRequestCode = 40;

        FahrzeugDetailViewModel viewModel;
        int fahrzeugId;
        bool geändert;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            fahrzeugId = Intent.GetIntExtra(IntentManager.FahrzeugId, 0);
            viewModel = new FahrzeugDetailViewModel(fahrzeugId);

            SetContentView(Resource.Layout.activity_fahrzeug_detail);
            FindViewById<TextView>(Resource.Id.text_aktivesfahrzeug_hinweis).Text = viewModel.ActiveFahrzeugDescription;
            FindViewById<Button>(Resource.Id.button_aktivesfahrzeug).Click += (s, e) =>
            {
                // The change is committed right away, and geändert makes the back press report
                // Result.Ok.
                viewModel.Fahrzeug.IsActive = true;
                viewModel.Fahrzeug.CommitChanges();
                geändert = true;
                Refresh();
            };

            Refresh();
        }

        void Refresh()
        {
            Title = viewModel.Fahrzeug.Name;

            var details = FindViewById<LinearLayout>(Resource.Id.layout_details);
            // Views are cleared first, so repeated refreshes do not stack duplicate lines.
            details.RemoveAllViews();
            foreach (var detail in viewModel.Details.SelectMany(section => section))
            {
                // A second value is joined after a comma, as in "Caption: A, B"; a null Value
                // leaves that part empty.
                var wert = detail.Value2 == null ? detail.Value?.Text : $"{detail.Value?.Text}, {detail.Value2.Text}";
                details.AddView(new TextView(this) { Text = $"{detail.Caption.Text}: {wert}" });
            }

            var aktivButton = FindViewById<Button>(Resource.Id.button_aktivesfahrzeug);
            aktivButton.Text = viewModel.Fahrzeug.IsActive ? viewModel.ButtonActiveFahrzeugIsSet : viewModel.ButtonActiveFahrzeugIsUnset;
            // An already active vehicle cannot be set again, so the button is disabled.
            aktivButton.Enabled = !viewModel.Fahrzeug.IsActive;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_fahrzeug_detail, menu);
            menu.FindItem(Resource.Id.menu_bearbeiten).SetTitle(viewModel.EditText);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId != Resource.Id.menu_bearbeiten)
                return base.OnOptionsItemSelected(item);

            var intent = new Intent(this, typeof(FahrzeugEditActivity));
            intent.PutExtra(IntentManager.FahrzeugId, fahrzeugId);
            StartActivityForResult(intent, FahrzeugEditRequestCode);
            return true;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only a Result.Ok from the edit screen counts; a cancelled edit changes nothing here.
            if (requestCode != FahrzeugEditRequestCode || resultCode != Result.Ok)
                return;

            geändert = true;
            using (var repository = new FahrzeugRepository())
            {
                // If the vehicle is no longer found, it was deleted in the edit screen, so this
                // screen closes too and reports the change.
                if (repository.GetById(fahrzeugId) == null)
                {
                    SetResult(Result.Ok);
                    Finish();
                    return;
                }
            }

            // The view model is rebuilt from the stored vehicle before redrawing.
            viewModel = new FahrzeugDetailViewModel(fahrzeugId);
            Refresh();
        }

        public override void OnBackPressed()
        {
            if (geändert)
                SetResult(Result.Ok);
            base.OnBackPressed();
        }
    }
}
