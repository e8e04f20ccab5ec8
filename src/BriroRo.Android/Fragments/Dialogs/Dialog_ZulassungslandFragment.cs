/*
 * Lets the user pick a registration country from the first section of a LandSelectionViewModel,
 * with a search field that narrows the list. The starting selection comes from the fragment
 * arguments, or from the saved state after a system-initiated recreation. On save it is written
 * back as an Id, with 0 for none. Tapping a row stores the chosen country and enables done, and
 * done hands the view model to the hosting activity through IZulassungslandDelegate.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.ViewModels;
using BriroRo.Droid.Activities;
using System.Linq;
using static AndroidX.AppCompat.Widget.SearchView;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace BriroRo.Droid.Fragments
{
    public class Dialog_ZulassungslandFragment : DialogFragment
    {
        Toolbar toolbar;
        ZulassungslandAdapter länderAdapter;
        LandSelectionViewModel viewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.dialog_zulassungsland, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // 0 is the fallback when no Id was passed, and it is also what OnSaveInstanceState
            // stores when nothing is selected.
            var zulassungslandId = this.Arguments.GetInt(IntentManager.ZulassungslandId, 0);

            // Wiederherstellen bei System-initiiertem Neuanstoßen...
            if (savedInstanceState != null)
            {
                zulassungslandId = savedInstanceState.GetInt("ZulassungslandId", zulassungslandId);
            }

            viewModel = new LandSelectionViewModel(zulassungslandId);

            toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.InflateMenu(Resource.Menu.menu_editor_zulassungsland);
            toolbar.Menu.FindItem(Resource.Id.menu_zulassungsland_cancel).SetTitle(viewModel.CancelText);
            toolbar.Menu.FindItem(Resource.Id.menu_zulassungsland_done).SetTitle(viewModel.DoneText);
            // Done stays disabled until a country is selected, either one passed in or one tapped
            // later.
            toolbar.Menu.FindItem(Resource.Id.menu_zulassungsland_done).SetEnabled(viewModel.SelectedItem != null);
            toolbar.MenuItemClick += Toolbar_MenuItemClick;

            länderAdapter = new ZulassungslandAdapter(viewModel, Activity);

            var zulassungslandListView = view.FindViewById<ListView>(Resource.Id.listview_editor_zulassungsland);
            zulassungslandListView.Adapter = länderAdapter;
            zulassungslandListView.ItemClick += ZulassungslandListView_ItemClick;

            // Sobald der Suchtext angepasst wird, soll die Liste angepasst werden.
            var searchView = view.FindViewById<SearchView>(Resource.Id.searchview);
            searchView.QueryTextChange += SearchView_QueryTextChange;

            // Anzeige des Wortes 'Suche'
            searchView.SetIconifiedByDefault(false);
            // Anzeige ist immer ausgeklappt
            searchView.Iconified = true;

            searchView.ClearFocus();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt("ZulassungslandId", viewModel.SelectedItem?.Id ?? 0);
        }

        private void Toolbar_MenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_zulassungsland_cancel:
                    Dialog.Dismiss();
                    break;

                case Resource.Id.menu_zulassungsland_done:
                    FinishSuccess();
                    break;
            }
        }

        public void ZulassungslandListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The position indexes whichever list the adapter currently shows, so a tap in a
            // filtered list still returns the country that was displayed.
            viewModel.SelectedItem = länderAdapter[e.Position];
            toolbar.Menu.FindItem(Resource.Id.menu_zulassungsland_done).SetEnabled(true);
        }

        private void FinishSuccess()
        {
            (Activity as IZulassungslandDelegate)?.UpdateLandSelection(viewModel);
            Dialog.Dismiss();
        }

        private void SearchView_QueryTextChange(object sender, QueryTextChangeEventArgs e)
        {
            // An empty or whitespace-only query clears the filter, and the adapter falls back to
            // the full list.
            if (string.IsNullOrWhiteSpace(e.NewText))
            {
                länderAdapter.GefilterteLänder = null;
            }
            else
            {
                // A country stays if either its Titel or its TitelLocal contains the query,
                // ignoring case under the current culture; for example, the query "and" also
                // matches "AND" or "And".
                var result = viewModel.Sections[0].Items.Where(
                    land => land.Titel.Contains(e.NewText, System.StringComparison.CurrentCultureIgnoreCase) ||
                        (land.TitelLocal.Contains(e.NewText, System.StringComparison.CurrentCultureIgnoreCase)));

                länderAdapter.GefilterteLänder = result.ToList();
            }

            // The adapter's list reference was swapped, so the ListView must be told to rebind its
            // rows.
            länderAdapter.NotifyDataSetChanged();
        }
    }
}
