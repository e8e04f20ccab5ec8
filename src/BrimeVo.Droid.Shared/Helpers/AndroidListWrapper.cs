/*
 * Exposes a .NET list as a Java Iterable by handing out iterators that walk the list by index.
 */
using System.Collections.Generic;
using Java.Lang;
using Java.Util;

namespace BrimeVo.Droid.Shared.Helpers
{
    /// <summary>
    /// Reicht eine .NET-Liste dort weiter, wo Android ein Iterable erwartet.
    /// </summary>
    public class AndroidListWrapper<T> : Object, IIterable
    {
        private readonly IList<T> list;

        public AndroidListWrapper(IList<T> list)
        {
            // The list is kept by reference, so each iterator sees changes made to it later.
            this.list = list;
        }

        public IIterator Iterator() => new ListIterator(list);

        private class ListIterator : Object, IIterator
        {
            private readonly IList<T> list;
            /// <summary>
            /// Starts at 0, and each Next moves it forward, so HasNext turns false after Count
            /// items.
            /// </summary>
            private int index;

            public ListIterator(IList<T> list)
            {
                this.list = list;
            }

            public bool HasNext => index < list.Count;

            /// <summary>
            /// The as cast yields null for items that are not Java objects.
            /// </summary>
            public Object Next() => list[index++] as Object;

            public void Remove() => throw new System.NotSupportedException();
        }
    }
}
