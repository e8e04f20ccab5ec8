/*
 * Named, read-only groups of items for selection lists. The two-parameter variant adds a key that
 * identifies the group.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BrimeVo.ViewModels
{
	public class Section<T>
	{
		public string Name { get; }

		public IReadOnlyList<T> Items { get; }

		public Section(string name, IList<T> items)
		{
			Name = name;
			// ReadOnlyCollection wraps the caller's list rather than copying it, so later changes
			// to that list show through Items.
			Items = new ReadOnlyCollection<T>(items);
		}

		public Section(IList<T> items)
			: this(string.Empty, items)
		{
		}
	}

	public class Section<TGroup, TItem> : Section<TItem>
	{
		public TGroup Key { get; set; }

		public Section(string name, TGroup key, IList<TItem> items)
			: base(name, items)
		{
			Key = key;
		}
	}
}
