/*
 * Flattens sections into the rows of a grouped list: each section's name becomes a header row,
 * followed by one value row per item.
 */
using System.Collections.Generic;
using BrimeVo.ViewModels;

namespace BrimeVo.Droid.Shared.Helpers
{
    public static class ListViewSource
    {
        /// <summary>
        /// Die Zeilen einer Liste: je Abschnitt seine Überschrift, dann seine Einträge.
        /// </summary>
        public static List<GroupedListViewElement<T>> FromSections<T>(IEnumerable<Section<T>> sections)
        {
            var source = new List<GroupedListViewElement<T>>();
            // Order is kept. Sections A with two items and B with one give five rows: A, item,
            // item, B, item. An empty section still gets its header.
            foreach (var section in sections)
            {
                source.Add(new GroupedListViewElement<T>(section.Name));
                foreach (var item in section.Items)
                    source.Add(new GroupedListViewElement<T>(item));
            }
            return source;
        }
    }
}
