/*
 * Lists vehicles grouped into sections from FahrzeugeListViewModel.Fahrzeuge, flattened into
 * header and vehicle rows. NotifyDataSetChanged reloads the view model if needed and rebuilds that
 * flat list before the ListView redraws, so callers must use it after data changes. Unlike
 * AuswahlAdapter it reuses convertView, and two view types keep the header and vehicle layouts
 * apart.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.ViewModels;

namespace BriroRo.Droid.Fragments
{
    public class FahrzeugAdapter : BaseAdapter<GroupedListViewElement<FahrzeugViewModel>>
    {
        readonly FahrzeugeListViewModel viewModel;
        readonly LayoutInflater layoutInflater;
        /// <summary>
        /// Not readonly because NotifyDataSetChanged replaces it.
        /// </summary>
        List<GroupedListViewElement<FahrzeugViewModel>> source;

        public override int Count => source.Count;
        /// <summary>
        /// Must match the two values returned by GetItemViewType; Android only hands back a
        /// convertView of the same type.
        /// </summary>
        public override int ViewTypeCount => 2;

        public FahrzeugAdapter(FahrzeugeListViewModel viewModel, Context context)
        {
            this.viewModel = viewModel;
            layoutInflater = LayoutInflater.FromContext(context);
            source = ListViewSource.FromSections(viewModel.Fahrzeuge);
        }

        public override long GetItemId(int position) => position;
        /// <summary>
        /// Returns 0 for headers and 1 for vehicles, so a reused convertView always has the layout
        /// that GetView expects.
        /// </summary>
        public override int GetItemViewType(int position) => source[position].IsHeader ? 0 : 1;
        public override bool IsEnabled(int position) => !source[position].IsHeader;
        /// <summary>
        /// Returns the whole element, including header rows, not just the vehicle.
        /// </summary>
        public override GroupedListViewElement<FahrzeugViewModel> this[int position] => source[position];

        public override void NotifyDataSetChanged()
        {
            // Order matters: reload the data, rebuild the rows, and only then let the ListView
            // query Count and GetView.
            viewModel.ReloadDataIfNeeded();
            source = ListViewSource.FromSections(viewModel.Fahrzeuge);
            base.NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var element = source[position];

            if (element.IsHeader)
            {
                var header = convertView ?? layoutInflater.Inflate(Resource.Layout.row_kategorie, null);
                header.FindViewById<TextView>(Resource.Id.text_header).Text = element.HeaderText;
                return header;
            }

            var view = convertView ?? layoutInflater.Inflate(Resource.Layout.row_fahrzeug, null);
            view.FindViewById<TextView>(Resource.Id.text_fahrzeugname).Text = element.Wert.Name;
            view.FindViewById<TextView>(Resource.Id.text_fahrzeugdetail).Text = element.Wert.DetailText;
            // A vehicle without a type passes null as the image path.
            ImageHelper.LoadFromFileIntoView(element.Wert.Fahrzeugart?.Bild, view.FindViewById<ImageView>(Resource.Id.image_fahrzeug));
            return view;
        }
    }
}
