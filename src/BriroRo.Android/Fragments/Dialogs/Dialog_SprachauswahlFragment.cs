/*
 * Shows a language picker as a dialog: a list whose first row stands for the system language, then
 * a header row, then one row per entry of viewModel.Sprachen. Tapping a row only changes
 * GewählteSprache on the view model, which the adapter reads back to check its radio buttons. The
 * toolbar's done item asks for confirmation when that choice differs from the current one, applies
 * it, and restarts the app from MainActivity.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using BrimeVo.Data.Translation;
using BrimeVo.ViewModels;
using BriroRo.Droid.Activities;
using System.Linq;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace BriroRo.Droid.Fragments
{
    public class Dialog_SprachauswahlFragment : DialogFragment
    {
        /// <summary>
        /// Both are created in OnViewCreated; the adapter renders from this same viewModel instance
        /// and the click handlers write into it.
        /// </summary>
        LanguageSelectionViewModel viewModel;
        LanguageAdapter adapter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.dialog_spracheauswahl, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            viewModel = new LanguageSelectionViewModel();
            adapter = new LanguageAdapter(viewModel, Activity);

            var toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            // The menu resource is also used by the registration country dialog; only its item
            // titles are replaced with the view model's texts.
            toolbar.InflateMenu(Resource.Menu.menu_editor_zulassungsland);
            toolbar.Menu.FindItem(Resource.Id.menu_zulassungsland_cancel).SetTitle(viewModel.CancelText);
            toolbar.Menu.FindItem(Resource.Id.menu_zulassungsland_done).SetTitle(viewModel.DoneText);
            toolbar.MenuItemClick += Toolbar_MenuItemClick;

            var listView = view.FindViewById<ListView>(Resource.Id.listView);
            listView.Adapter = adapter;
            listView.ItemClick += ListView_ItemClick;
        }

        private void Toolbar_MenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
        {
            // Cancel, or done with an unchanged choice, falls through to Dismiss; a changed choice
            // opens a confirmation and returns, so the picker stays open behind it.
            if (e.Item.ItemId == Resource.Id.menu_zulassungsland_done)
            {
                if (viewModel.GewählteSpracheGeändert())
                {
                    new Android.App.AlertDialog.Builder(Activity)
                        .SetMessage(viewModel.ConfirmText)
                        .SetNegativeButton(viewModel.CancelText, (IDialogInterfaceOnClickListener)null)
                        .SetPositiveButton(
                            viewModel.OkText,
                            (s, args) =>
                            {
                                viewModel.GewählteSpracheÜbernehmen();
                                // Neustart
                                var intent = new Intent(Activity, typeof(MainActivity));
                                // NewTask together with ClearTask starts MainActivity as the root
                                // of a fresh task and replaces the existing activity stack.
                                // Finishing this activity and exiting the process afterwards makes
                                // the app start over once the language has been applied.
                                intent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                                this.StartActivity(intent);
                                Activity.Finish();
                                Java.Lang.Runtime.GetRuntime().Exit(0);
                                return;
                            })
                        .Show();
                    return;
                }
            }
            this.Dialog.Dismiss();
        }

        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The header row yields null, so the pattern fails and tapping it changes nothing;
            // position 0 yields 0, and the other rows yield a language Id.
            if (adapter[e.Position] is not int spracheId)
            {
                return;
            }

            // Id 0 means the system language and is stored as null; otherwise Single finds the
            // matching entry and would throw if no entry, or more than one, has that Id.
            viewModel.GewählteSprache = (spracheId == 0)
                ? null
                : viewModel.Sprachen.Single(s => s.Id == spracheId);
        }

        /// <summary>
        /// Maps list positions to nullable language Ids: position 0 is the system-language row (0),
        /// position 1 is the header (null), and position p ≥ 2 is Sprachen[p - 2]. With three
        /// languages, Count is 5 and position 4 maps to Sprachen[2].
        /// </summary>
        public class LanguageAdapter : BaseAdapter<int?>
        {
            LanguageSelectionViewModel viewModel;
            readonly LayoutInflater layoutInflater;

            public LanguageAdapter(LanguageSelectionViewModel viewModel, Context context)
            {
                this.viewModel = viewModel;
                layoutInflater = LayoutInflater.FromContext(context);
            }

            public override int ViewTypeCount
            {
                get => 2;
            }

            //Are headers selectable -> return 0
            //https://github.com/xamarin/xamarin-android-samples/blob/master/IndexedListViewXamarin/IndexedListView/SectionListAdapter.cs
            public override int GetItemViewType(int position)
            {
                // Only the header at position 1 gets view type 0. With ViewTypeCount 2, the
                // ListView recycles views separately per type, so a header view is never passed to
                // a language row as convertView.
                if (position == 1)
                {
                    return 0;
                }
                return 1;
            }

            public override int Count { get => viewModel.Sprachen.Count + 2; }

            public override int? this[int position]
            {
                get
                {
                    if (position == 1)
                    {
                        return null;
                    }
                    else if (position == 0)
                    {
                        return 0;
                    }
                    else
                    {
                        return viewModel.Sprachen[position - 2].Id;
                    }
                }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View view;

                if (GetItemViewType(position) == 0)
                {
                    // Header für Systemsprache wurde gewählt...
                    view = convertView ?? layoutInflater.Inflate(Resource.Layout.listheader_common, null);
                    return view;
                }

                Language language;

                view = convertView
                    ?? layoutInflater.Inflate(Resource.Layout.listitem_zulassungsland, null);

                if (position == 0)
                {
                    language = null;
                    view.FindViewById<TextView>(Resource.Id.lblTextItem).Text = viewModel.Systemsprache;
                }
                else
                {
                    language = viewModel.Sprachen[position - 2];
                    view.FindViewById<TextView>(Resource.Id.lblTextItem).Text = language.LocalName;
                }

                var radioButton = view.FindViewById<RadioButton>(Resource.Id.radioButton);
                // The radio button must not take clicks or focus; otherwise it would consume the
                // touch, and the row's ItemClick would not fire.
                radioButton.Clickable = false;
                radioButton.Focusable = false;

                // A null selection and the system-language row both count as Id 0, so with nothing
                // chosen, position 0 is shown as checked.
                if ((language?.Id ?? 0) == (viewModel.GewählteSprache?.Id ?? 0))
                {
                    (parent as ListView).SetItemChecked(position, true);
                }

                return view;
            }
        }
    }
}
