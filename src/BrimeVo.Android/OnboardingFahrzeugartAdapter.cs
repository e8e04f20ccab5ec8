/*
 * Feeds an Android ListView with a flat list of vehicle-type rows, mixing header rows and value
 * rows, built from the onboarding view model's selection sections. Every position-based override
 * indexes that one list, so positions, counts and view types line up. Value rows use one of two
 * layouts depending on IsUnmotorisiert. Rows the view model does not allow stay visible but are
 * dimmed. The current selection is marked on the parent ListView while rows are drawn.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.ViewModels;

namespace BrimeVo.Droid
{
    public class OnboardingFahrzeugartAdapter : BaseAdapter<FahrzeugartViewModel>
    {
        private readonly OnboardingViewModel viewModel;
        /// <summary>
        /// Built once in the constructor; Count, indexer, view types and GetView all read positions
        /// from it.
        /// </summary>
        private readonly List<GroupedListViewElement<FahrzeugartViewModel>> source;
        private readonly LayoutInflater layoutInflater;

        public OnboardingFahrzeugartAdapter(OnboardingViewModel viewModel, Context context)
        {
            this.viewModel = viewModel;
            source = ListViewSource.FromSections(viewModel.FahrzeugartSelectionViewModel.Value.Sections);
            this.layoutInflater = LayoutInflater.FromContext(context);
        }

        /// <summary>
        /// Header rows have no value, so callers get null for them.
        /// </summary>
        public override FahrzeugartViewModel this[int position] => source[position].IsHeader ? null : source[position].Wert;
        /// <summary>
        /// Matches the three values returned by GetItemViewType (0 header, 1 unmotorised, 2 other),
        /// so recycled views keep a matching layout.
        /// </summary>
        public override int ViewTypeCount => 3;

        public override int GetItemViewType(int position)
        {
            if (source[position].IsHeader)
                return 0;
            else if (source[position].Wert.IsUnmotorisiert)
                return 1;
            else
                return 2;
        }

        public override bool IsEnabled(int position) => !source[position].IsHeader;

        public override int Count => source.Count;

        public override long GetItemId(int position) => position;

        /// <summary>
        /// Returns -1 when no value row matches; header rows have a null Wert, which the
        /// null-conditional skips.
        /// </summary>
        public int GetPosition(FahrzeugartViewModel fahrzeugart) =>
            source.FindIndex(f => f.Wert?.Id == fahrzeugart.Id);

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = source[position];

            if (item.IsHeader)
            {
                // A recycled view here is always a header layout, because the view type separates
                // it from value rows.
                var view = convertView ??
                    layoutInflater.Inflate(Resource.Layout.fahrzeugartselection_listitem_header, null);
                view.FindViewById<TextView>(Resource.Id.HeaderText).Text = item.HeaderText;
                return view;
            }
            else
            {
                // Computed first because both the secondary title and the shared views below
                // depend on it.
                bool selectable = viewModel.IstFahrzeugartErlaubt(item.Wert);

                ImageView imageView;
                TextView itemTitle;
                RadioButton checkBox;

                if (item.Wert.IsUnmotorisiert)
                {
                    convertView = convertView ??
                                layoutInflater.Inflate(Resource.Layout.fahrzeugartselection_listitem_value_unmotorisiert, null);
                }
                else
                {
                    convertView = convertView ??
                                layoutInflater.Inflate(Resource.Layout.fahrzeugartselection_listitem_value, null);

                    // Only the motorised layout has a secondary title, showing the vehicle class.
                    TextView itemSecondaryTitle = convertView.FindViewById<TextView>(Resource.Id.SecondaryTitle);
                    itemSecondaryTitle.Text = item.Wert.FahrzeugklasseMitTitel;

                    // Both branches set alpha because a recycled view may still carry 0.25 from a
                    // disallowed row.
                    if (selectable)
                        itemSecondaryTitle.Alpha = 1.0f;
                    else
                        itemSecondaryTitle.Alpha = 0.25f;
                }

                imageView = convertView.FindViewById<ImageView>(Resource.Id.IconImage);
                itemTitle = convertView.FindViewById<TextView>(Resource.Id.Title);
                checkBox = convertView.FindViewById<RadioButton>(Resource.Id.CheckBox);

                // load infos
                ImageHelper.LoadFromFileIntoView(item.Wert.Bild, imageView);
                itemTitle.Text = item.Wert.Titel;
                // The radio button only shows state, so taps reach the list row and the ListView's
                // checked state drives it.
                checkBox.Clickable = false;
                checkBox.Focusable = false;

                // mark the selected item
                if (item.Wert.Id == (viewModel.FahrzeugartSelectionViewModel.Value.SelectedItem?.Id ?? 0))
                    ((ListView)parent).SetItemChecked(position, true);

                // Resetting to 1.0 matters for recycled views that were dimmed before.
                if (selectable)
                {
                    imageView.Alpha = itemTitle.Alpha = checkBox.Alpha = 1.0f;
                }
                else
                {
                    imageView.Alpha = itemTitle.Alpha = checkBox.Alpha = 0.25f;
                }

                return convertView;
            }
        }
    }
}
