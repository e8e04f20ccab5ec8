/*
 * Shows the vehicle list and opens other screens from it: the floating button starts
 * FahrzeugEditActivity for a new vehicle, and tapping a row starts FahrzeugDetailActivity with
 * that vehicle's Id. Both are started for a result, and an Ok result only makes the adapter redraw
 * from fahrzeugeViewModel. When the view model does not allow another vehicle, the button instead
 * shows a limit message chosen by the app edition.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using CommonServiceLocator;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.Helpers;
using BrimeVo.ViewModels;
using BriroRo.Droid.Activities;
using static Android.Widget.AdapterView;

namespace BriroRo.Droid.Fragments
{
    internal class FahrzeugeListViewFragment : Fragment
    {
        readonly FahrzeugeListViewModel fahrzeugeViewModel = new FahrzeugeListViewModel();
        ListView fahrzeugListView;
        FahrzeugAdapter fahrzeugAdapter;

        /// <summary>
        /// The request codes tell OnActivityResult which of the two started activities is
        /// returning.
        /// </summary>
        private const int NewFahrzeugRequestCode = 20;
        private const int FahrzeugDetailRequestCode = 30;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_fahrzeugliste, null);
            var btnNew = view.FindViewById<Google.Android.Material.FloatingActionButton.FloatingActionButton>(Resource.Id.floatingActionButton);
            btnNew.Click += FloatingActionButton_ClickAsync;

            // The ListView is looked up here, but its adapter is attached only in OnViewCreated,
            // after the data has been loaded.
            fahrzeugListView = view.FindViewById<ListView>(Resource.Id.fahrzeugeListView);
            fahrzeugListView.ItemClick += FahrzeugListView_ItemClick;
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            fahrzeugeViewModel.ReloadDataIfNeeded();
            // fahrzeugAdapter is null until this runs, so RefreshList and OnActivityResult rely on
            // the view having been created first.
            fahrzeugListView.Adapter = fahrzeugAdapter = new FahrzeugAdapter(fahrzeugeViewModel, Activity);
        }

        private async void FloatingActionButton_ClickAsync(object sender, System.EventArgs e)
        {
            if (fahrzeugeViewModel.IsNewFahrzeugAllowed)
            {
                var intent = new Intent(Activity, typeof(FahrzeugEditActivity));
                StartActivityForResult(intent, NewFahrzeugRequestCode);
            }
            else
            {
                var versionHelper = ServiceLocator.Current.GetInstance<IVersionHelper>();
                // Basic awaits the shared helper dialog, and Fleet builds its own dialog with the
                // Fleet message; any other edition shows nothing.
                switch (versionHelper.Edition)
                {
                    case BrimeVo.Helpers.AppEdition.Basic:
                        await AlertDialogHelper.ShowAsync(Activity, fahrzeugeViewModel.FahrzeuglimitErreichtTitle, fahrzeugeViewModel.FahrzeuglimitErreichtMessageBasic);
                        break;

                    case BrimeVo.Helpers.AppEdition.Fleet:
                        var builder = new Android.App.AlertDialog.Builder(Activity);
                        builder.SetPositiveButton(fahrzeugeViewModel.OkText, (IDialogInterfaceOnClickListener)null);
                        var dialog = builder.Create();
                        dialog.SetTitle(fahrzeugeViewModel.FahrzeuglimitErreichtTitle);
                        dialog.SetMessage(fahrzeugeViewModel.FahrzeuglimitErreichtMessageFleet);
                        dialog.Show();
                        break;
                }
            }
        }

        private void FahrzeugListView_ItemClick(object sender, ItemClickEventArgs e)
        {
            var item = fahrzeugAdapter[e.Position];
            // Header rows and entries without an Id are not opened.
            if (!item.IsHeader && item.Wert.Id.HasValue)
            {
                var intent = new Intent(Activity, typeof(FahrzeugDetailActivity));
                intent.PutExtra(IntentManager.FahrzeugId, item.Wert.Id.Value);
                StartActivityForResult(intent, FahrzeugDetailRequestCode);
            }
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Any other combination of request code and result goes to the base implementation
            // without a redraw.
            if (requestCode == NewFahrzeugRequestCode && (Android.App.Result)resultCode == Android.App.Result.Ok)
            {
                fahrzeugAdapter.NotifyDataSetChanged();
            }
            else if (requestCode == FahrzeugDetailRequestCode && (Android.App.Result)resultCode == Android.App.Result.Ok)
            {
                fahrzeugAdapter.NotifyDataSetChanged();
            }
            else
            {
                base.OnActivityResult(requestCode, resultCode, data);
            }
        }

        public void RefreshList()
        {
            // Lets the hosting code redraw the list; only the adapter is notified, and
            // ReloadDataIfNeeded is not called here.
            fahrzeugAdapter.NotifyDataSetChanged();
        }
    }
}
