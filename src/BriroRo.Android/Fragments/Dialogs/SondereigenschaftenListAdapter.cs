/*
 * Binds each entry of AlleSondereigenschaften to a row with a label and a switch; the switch is on
 * when the entry's Id is among GewählteSondereigenschaften. Toggling a switch adds or removes the
 * entry through SetSondereigenschaft or UnsetSondereigenschaft. Entries the view model does not
 * allow are shown faded, and trying to switch one on shows an explanatory dialog instead.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using BrimeVo.Data;
using BrimeVo.ViewModels;
using static Android.Widget.CompoundButton;

namespace BriroRo.Droid.Fragments
{
    public class SondereigenschaftenListAdapter : BaseAdapter<SondereigenschaftViewModel>
    {
        readonly SondereigenschaftenSelectionViewModel viewModel;
        readonly Context context;

        public SondereigenschaftenListAdapter(SondereigenschaftenSelectionViewModel viewModel, Context context)
        {
            this.viewModel = viewModel;
            this.context = context;
        }

        public override SondereigenschaftViewModel this[int position] { get => viewModel.AlleSondereigenschaften[position]; }
        public override int Count { get => viewModel.AlleSondereigenschaften.Count; }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView
                       ?? LayoutInflater.FromContext(context).Inflate(Resource.Layout.listitem_sondereigenschaften, null);
            var sondereigenschaft = this[position];

            var lblSondereigenschaften = view.FindViewById<TextView>(Resource.Id.lblSondereigenschaften);
            lblSondereigenschaften.Text = sondereigenschaft.Titel;

            var switchSondereigenschaften = view.FindViewById<Switch>(Resource.Id.switchSondereigenschaften);

            // ID speichern, um beim handling des Klicks anhand der ID den Wert holen zu können
            switchSondereigenschaften.Tag = position;

            // Status des Switches Aktualisieren, falls das ListView die Zelle wiederverwendet
            switchSondereigenschaften.Checked =
                viewModel.GewählteSondereigenschaften.Any(s => s.Id == this[position].Id);

            // Removing the handler before adding it keeps a recycled switch at a single
            // subscription, so one toggle runs the handler once rather than once per binding.
            switchSondereigenschaften.CheckedChange -= SondereigenschaftenSwitch_CheckedChange;
            switchSondereigenschaften.CheckedChange += SondereigenschaftenSwitch_CheckedChange;

            if (viewModel.IsSondereigenschaftErlaubt(sondereigenschaft))
            {
                lblSondereigenschaften.Alpha = 1f;
            }
            else
            {
                // Disallowed entries stay in the list but are dimmed; only the label fades, while
                // the switch keeps full opacity.
                lblSondereigenschaften.Alpha = 0.2f;
            }

            return view;
        }

        private void SondereigenschaftenSwitch_CheckedChange(object sender, CheckedChangeEventArgs e)
        {
            if (sender is Switch switchSondereigenschaften)
            {
                // The tag set in GetView identifies which entry this shared handler is acting for
                // when the switch is toggled.
                int position = (int)switchSondereigenschaften.Tag;
                var sondereigenschaft = this[position];
                // Only switching on is blocked; switching a disallowed entry off goes to the else
                // branch and unsets it.
                if (e.IsChecked && !viewModel.IsSondereigenschaftErlaubt(sondereigenschaft))
                {
                    // Resetting the switch raises CheckedChange again with IsChecked false, which
                    // takes the else path and calls UnsetSondereigenschaft for this entry.
                    switchSondereigenschaften.Checked = false;
                    var builder = new AlertDialog.Builder(context);
                    builder.SetPositiveButton(viewModel.OkText, (IDialogInterfaceOnClickListener)null);
                    var dialog = builder.Create();
                    dialog.SetTitle(viewModel.FunktionNichtVerfügbarTitle);
                    dialog.SetMessage(viewModel.FunktionNichtVerfügbarMessageFleet);
                    dialog.Show();
                }
                else
                {
                    if (e.IsChecked)
                    {
                        viewModel.SetSondereigenschaft(sondereigenschaft);
                    }
                    else
                    {
                        viewModel.UnsetSondereigenschaft(sondereigenschaft);
                    }
                }
            }
        }
    }
}
