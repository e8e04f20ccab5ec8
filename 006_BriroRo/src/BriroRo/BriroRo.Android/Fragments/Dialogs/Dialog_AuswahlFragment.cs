using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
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
        public ChoiceMode ChoiceMode { get; set; } = ChoiceMode.Single;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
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
            toolbar.MenuItemClick += (s, e) =>
            {
                if (e.Item.ItemId == Resource.Id.menu_zulassungsland_done)
                    Done?.Invoke();
                Dialog.Dismiss();
            };

            if (Kopf != null)
                ((ViewGroup)view).AddView(Kopf, 1);

            var listView = view.FindViewById<ListView>(Resource.Id.listview_auswahl);
            listView.ChoiceMode = ChoiceMode;
            listView.Adapter = Adapter;
            listView.ItemClick += (s, e) => ItemClick?.Invoke(e);
        }
    }
}
