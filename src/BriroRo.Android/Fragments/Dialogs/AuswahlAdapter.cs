/*
 * Flattens sections into one row list of headers and entries, drops headers with empty text, and
 * draws each row. With Schalter false an entry uses row_fahrzeugart with an image from Bild; with
 * Schalter true it uses listitem_sondereigenschaften with a switch. The button only mirrors
 * gewählt and cannot be tapped itself, so taps reach the ListView's ItemClick. The caller then
 * changes the selection and calls NotifyDataSetChanged to redraw. Without gewählt the button is
 * hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using BrimeVo.Droid.Shared.Helpers;
using BrimeVo.ViewModels;

namespace BriroRo.Droid.Fragments
{
    /// <summary>
    /// Eine Liste mit Abschnitten für die Auswahlen (Kraftstoff, Euronorm, Plaketten, Registrierungen, Ausnahmen):
    /// je Eintrag sein Titel und, wenn "Gewählt" gegeben ist, ein Auswahlknopf (Schalter bei Mehrfachauswahl).
    /// </summary>
    public class AuswahlAdapter<T> : BaseAdapter<T> where T : class
    {
        readonly List<GroupedListViewElement<T>> source;
        readonly Func<T, string> titel;
        readonly Func<T, bool> gewählt;
        readonly LayoutInflater layoutInflater;

        public Func<T, string> Bild { get; set; }
        /// <summary>
        /// Read anew in every GetView, so it must be set before the list first draws its rows.
        /// </summary>
        public bool Schalter { get; set; }

        public override int Count => source.Count;

        public AuswahlAdapter(IEnumerable<Section<T>> sections, Func<T, string> titel, Func<T, bool> gewählt, Context context)
        {
            // A section whose header text is null or empty keeps its entries but loses its header
            // row. The indexer, IsEnabled and GetView all use these filtered positions.
            source = ListViewSource.FromSections(sections).Where(e => !e.IsHeader || !string.IsNullOrEmpty(e.HeaderText)).ToList();
            this.titel = titel;
            this.gewählt = gewählt;
            layoutInflater = LayoutInflater.FromContext(context);
        }

        public override long GetItemId(int position) => position;
        /// <summary>
        /// Header rows are disabled, so the ListView does not report taps on them.
        /// </summary>
        public override bool IsEnabled(int position) => !source[position].IsHeader;
        public override T this[int position] => source[position].Wert;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var element = source[position];
            if (element.IsHeader)
            {
                // Every row is inflated fresh and convertView is never reused, so header and entry
                // layouts cannot be mixed up without view types.
                var header = layoutInflater.Inflate(Resource.Layout.row_kategorie, null);
                header.FindViewById<TextView>(Resource.Id.text_header).Text = element.HeaderText;
                return header;
            }

            var view = layoutInflater.Inflate(Schalter ? Resource.Layout.listitem_sondereigenschaften : Resource.Layout.row_fahrzeugart, null);
            view.FindViewById<TextView>(Schalter ? Resource.Id.lblSondereigenschaften : Resource.Id.text_title).Text = titel(element.Wert);
            if (!Schalter)
                ImageHelper.LoadFromFileIntoView(Bild?.Invoke(element.Wert), view.FindViewById<ImageView>(Resource.Id.image_title));

            var knopf = view.FindViewById<CompoundButton>(Schalter ? Resource.Id.switchSondereigenschaften : Resource.Id.button_fahrzeugart_auswaehlen);
            // Making the button neither clickable nor focusable lets the row receive the tap, so
            // the selection changes only through the list's ItemClick.
            knopf.Clickable = knopf.Focusable = false;
            if (gewählt == null)
                knopf.Visibility = ViewStates.Gone;
            else
                knopf.Checked = gewählt(element.Wert);
            return view;
        }
    }
}
