/*
 * Builds the rows of an Android list for choosing a vehicle type, backed by a selection view
 * model. The constructor flattens the view model's sections into one list of header and item
 * elements, and every position the list asks about is looked up in it. Header rows show only their
 * text and cannot be selected. Item rows use one of two layouts depending on IsUnmotorisiert, are
 * faded when the view model does not report them as Available, and the selected item is checked on
 * the parent ListView.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.Helpers;
using BrimeVo.ViewModels;

namespace BriroRo.Droid.Fragments
{
    public class FahrzeugartAdapter : BaseAdapter<FahrzeugartViewModel>
    {
        readonly FahrzeugartSelectionViewModel viewModel;
        readonly List<GroupedListViewElement<FahrzeugartViewModel>> source;
        readonly LayoutInflater layoutInflater;

        public override int Count => source.Count;
        /// <summary>
        /// Three view types match the values 0 (header), 1 (unmotorised) and 2 (other) from
        /// GetItemViewType, so a recycled convertView always has the layout its row expects.
        /// </summary>
        public override int ViewTypeCount => 3;

        public FahrzeugartAdapter(FahrzeugartSelectionViewModel viewModel, Context context)
        {
            source = ListViewSource.FromSections(viewModel.Sections);

            layoutInflater = LayoutInflater.FromContext(context);

            this.viewModel = viewModel;
        }

        public override long GetItemId(int position) => position;
        public override int GetItemViewType(int position) =>
            source[position].IsHeader ? 0 :
            source[position].Wert.IsUnmotorisiert ? 1 :
            2;
        public override bool IsEnabled(int position) => !source[position].IsHeader;
        /// <summary>
        /// Header positions return null because they carry no vehicle type.
        /// </summary>
        public override FahrzeugartViewModel this[int position] => source[position].IsHeader ? null : source[position].Wert;

        public int GetPosition(FahrzeugartViewModel fahrzeugart)
        {
            // Returns -1 when no element matches, and the ?. lets elements without a Wert fail the
            // match instead of throwing.
            return source.FindIndex(f => f.Wert?.Id == fahrzeugart.Id);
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
            else
            {
                // Worked out before the layout branch because both item layouts are faded by it.
                bool fahrzeugartErlaubt = viewModel.IstFahrzeugartErlaubt(element.Wert) == FahrzeugartAvailability.Available;

                if (element.Wert.IsUnmotorisiert)
                {
                    convertView = convertView ?? layoutInflater.Inflate(Resource.Layout.row_fahrzeugart, null);
                }
                else
                {
                    convertView = convertView ?? layoutInflater.Inflate(Resource.Layout.row_fahrzeugart_bis_tc8, null);

                    var fahrzeugklasseLabel = convertView.FindViewById<TextView>(Resource.Id.text_fahrzeughasse);
                    fahrzeugklasseLabel.Text = element.Wert.FahrzeugklasseMitTitel;

                    if (fahrzeugartErlaubt)
                    {
                        fahrzeugklasseLabel.Alpha = 1f;
                    }
                    else
                    {
                        fahrzeugklasseLabel.Alpha = .25f;
                    }
                }

                var image = convertView.FindViewById<ImageView>(Resource.Id.image_title);
                var title = convertView.FindViewById<TextView>(Resource.Id.text_title);
                var radio = convertView.FindViewById<RadioButton>(Resource.Id.button_fahrzeugart_auswaehlen);

                ImageHelper.LoadFromFileIntoView(element.Wert.Bild, image);
                title.Text = element.Wert.Titel;

                // Keeping the radio button from taking clicks or focus leaves the row click to the
                // ListView.
                radio.Clickable = false;
                radio.Focusable = false;

                // With no selection the Id is compared against 0. The cast requires this adapter
                // to be attached to a ListView.
                if (element.Wert.Id == (viewModel.SelectedItem?.Id ?? 0))
                {
                    ((ListView)parent).SetItemChecked(position, true);
                }

                // Unavailable rows are drawn at 25% opacity, while available ones stay fully
                // opaque.
                if (fahrzeugartErlaubt)
                {
                    title.Alpha = radio.Alpha = image.Alpha = 1f;
                }
                else
                {
                    title.Alpha = radio.Alpha = image.Alpha = .25f;
                }

                return convertView;
            }
        }
    }
}
