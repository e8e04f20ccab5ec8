/*
 * Supplies the rows for the registration country dialog. It reads from GefilterteLänder, or from
 * the first section of the view model when that list is null.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BrimeVo.ViewModels;

namespace BriroRo.Droid.Fragments
{
    public class ZulassungslandAdapter : BaseAdapter<LandViewModel>
    {
        readonly LandSelectionViewModel viewModel;
        readonly LayoutInflater inflater;

        public override int Count { get => (GefilterteLänder ?? viewModel.Sections[0].Items).Count; }

        public override long GetItemId(int position)
        {
            // Returns the country Id rather than the position, so an item keeps the same Id when
            // filtering shifts its position.
            return this[position].Id;
        }

        /// <summary>
        /// Set by the dialog's search handler; null means no filter is applied.
        /// </summary>
        public List<LandViewModel> GefilterteLänder { get; set; }

        public ZulassungslandAdapter(LandSelectionViewModel viewModel, Context context)
        {
            inflater = LayoutInflater.FromContext(context);
            this.viewModel = viewModel;
        }

        public override LandViewModel this[int position] => (GefilterteLänder ?? viewModel.Sections[0].Items)[position];

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = this[position];

            var view = convertView ?? inflater.Inflate(Resource.Layout.listitem_zulassungsland, null);

            view.FindViewById<TextView>(Resource.Id.landTitel).Text = item.Titel;
            view.FindViewById<TextView>(Resource.Id.landTitelLocal).Text = item.TitelLocal;

            var radioButton = view.FindViewById<RadioButton>(Resource.Id.radioButton);
            // Keeping the radio button non-clickable and non-focusable lets row taps reach the
            // ListView's ItemClick.
            radioButton.Clickable = false;
            radioButton.Focusable = false;

            // With no selection, the comparison is against 0.
            if (item.Id == (viewModel.SelectedItem?.Id ?? 0))
            {
                (parent as ListView).SetItemChecked(position, true);
            }

            return view;
        }
    }
}
