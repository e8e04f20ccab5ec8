/*
 * Holds one group of purchasable items with header and footer text, and exposes a filtered view
 * that leaves out products marked HideInList. The view is built lazily on first read, so
 * visibility flags must be final before ProductsToDisplay is first accessed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace BrimeVo.ViewModels
{
	public class InAppProductGroupViewModel
	{
		/// <summary>
		/// Changes to Products made after the first read are not reflected until ResetLazyDelegates
		/// replaces this Lazy.
		/// </summary>
		protected Lazy<ReadOnlyCollection<object>> productsToDisplay;

		public List<object> Products { get; }

		public ReadOnlyCollection<object> ProductsToDisplay => productsToDisplay.Value;

		public string HeaderText { get; set; }

		public string FooterText { get; set; }

		public InAppProductGroupViewModel()
		{
			Products = new List<object>();
			ResetLazyDelegates();
		}

		protected void ResetLazyDelegates()
		{
			// Items that are not InAppProductViewModel, such as subscription view models, always
			// pass the filter, because the null result is not equal to true.
			productsToDisplay = new Lazy<ReadOnlyCollection<object>>(() =>
				new ReadOnlyCollection<object>(Products.Where(p => (p as InAppProductViewModel)?.HideInList != true).ToList()));
		}
	}
}
