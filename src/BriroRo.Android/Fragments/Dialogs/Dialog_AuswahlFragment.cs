/*
 * A DialogFragment with a toolbar holding cancel and done items, above a list and an optional
 * header view. OnViewCreated reads all properties to build the view, so they must be set before
 * the dialog is shown. Either menu item dismisses the dialog, and done invokes Done first. The
 * generic Show overloads wire an AuswahlAdapter: a tap hands the tapped entry to a callback and
 * then redraws. The single-selection overload binds the checked state and the tap to an
 * ISingleSelectionSource's SelectedItem.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using BrimeVo.Helpers;
using BrimeVo.ViewModels;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace BriroRo.Droid.Fragments
{
    /// <summary>
    /// Auswahldialog für eine Liste (Fahrzeugart, Sondereigenschaften …): Abbrechen oder Fertig in der Toolbar,
    /// darunter ggf. ein Kopf (z. B. die Nachrüstungen zur Euronorm).
    /// </summary>
    public class Dialog_AuswahlFragment : DialogFragment
    {
        public string Titel { get; set; }
        public string CancelText { get; set; }
        public string DoneText { get; set; }
        public IListAdapter Adapter { get; set; }
        public Action<AdapterView.ItemClickEventArgs> ItemClick { get; set; }
        public Action Done { get; set; }
        public View Kopf { get; set; }
        /// <summary>
        /// The generic Show sets None because AuswahlAdapter draws the checked state itself from
        /// its gewählt delegate.
        /// </summary>
        public ChoiceMode ChoiceMode { get; set; } = ChoiceMode.Single;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the DialogFragment attaches the returned view itself.
            return inflater.Inflate(Resource.Layout.dialog_auswahl, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var toolbar = view.FindViewById<Toolbar>(Resource.Id.toolbar);
            toolbar.Title = Titel;
            toolbar.InflateMenu(Resource.Menu.menu_editor_zulassungsland);
            toolbar.Menu.FindItem(Resource.Id.menu_zulassungsland_cancel).SetTitle(CancelText);
            toolbar.Menu.FindItem(Resource.Id.menu_zulassungsland_done).SetTitle(DoneText);
            // Any menu item dismisses the dialog; only done runs Done first. Cancel does not undo
            // changes that taps have already made to the selection source.
            toolbar.MenuItemClick += (s, e) =>
            {
                if (e.Item.ItemId == Resource.Id.menu_zulassungsland_done)
                    Done?.Invoke();
                Dialog.Dismiss();
            };

            // The header is inserted as the root's second child; this requires the layout root to
            // be a ViewGroup.
            if (Kopf != null)
                ((ViewGroup)view).AddView(Kopf, 1);

            var listView = view.FindViewById<ListView>(Resource.Id.listview_auswahl);
            listView.ChoiceMode = ChoiceMode;
            listView.Adapter = Adapter;
            listView.ItemClick += (s, e) => ItemClick?.Invoke(e);
        }

        /// <summary>
        /// Ein Auswahldialog über einem AuswahlAdapter: "tippen" bekommt den angetippten Eintrag, "fertig" übernimmt die Auswahl.
        /// </summary>
        public static void Show<T>(FragmentActivity activity, string titel, string cancelText, string doneText, AuswahlAdapter<T> adapter, Action<T> tippen, Action fertig, View kopf = null) where T : class
        {
            // The fragment is registered with the fragment manager under its title as tag.
            new Dialog_AuswahlFragment
            {
                Titel = titel,
                CancelText = cancelText,
                DoneText = doneText,
                Adapter = adapter,
                Kopf = kopf,
                ChoiceMode = ChoiceMode.None,
                ItemClick = e =>
                {
                    tippen(adapter[e.Position]);
                    // A redraw makes each row's button show the selection state after the tap.
                    adapter.NotifyDataSetChanged();
                },
                Done = fertig
            }.Show(activity.SupportFragmentManager, titel);
        }

        /// <summary>
        /// Eine einfache Auswahl (Kraftstoff, Euronorm, Plakette einer Gruppe).
        /// </summary>
        public static void Show<T>(FragmentActivity activity, ISingleSelectionSource<T> auswahl, Func<T, string> titel, Func<T, string> bild, Action fertig, View kopf = null) where T : class, IIdentifiable
        {
            // Rows are checked by comparing Id rather than object identity, so a selected item
            // that is a different object with the same Id still checks its row.
            var adapter = new AuswahlAdapter<T>(auswahl.Sections, titel, wert => wert.Id == auswahl.SelectedItem?.Id, activity) { Bild = bild };
            // A tap immediately makes the tapped entry the SelectedItem; fertig runs only when
            // done is chosen.
            Show(activity, auswahl.Title, auswahl.CancelText, auswahl.DoneText, adapter, wert => auswahl.SelectedItem = wert, fertig, kopf);
        }
    }
}
