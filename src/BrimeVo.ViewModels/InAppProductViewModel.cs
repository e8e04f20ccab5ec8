/*
 * Wraps one in-app product for display: its translated name, its id, and whether SettingsManager
 * marks it as purchased. One constructor takes a store product and resolves the name lazily by
 * comparing against the InAppProductsDefinition ids. The other takes only an id string and uses
 * that string as the name.
 */
using System;
using CommonServiceLocator;
using BrimeVo.Data.Translation;
using BrimeVo.Services;
using Plugin.InAppBilling;

namespace BrimeVo.ViewModels
{
	public class InAppProductViewModel : IInAppProduct
	{
		Lazy<string> productName;
		string productId;

		readonly InAppProductsDefinition iap = ServiceLocator.Current.GetInstance<InAppProductsDefinition>();

		public InAppBillingProduct Product { get; }

		public string ProductName => productName.Value;

		public string ProductId => Product?.ProductId ?? productId;

		/// <summary>
		/// A view model built from an id alone has no Product, so it never reports Purchased
		/// through this base implementation. Subclasses may override this.
		/// </summary>
		public virtual bool Purchased => Product != null && SettingsManager.GetInAppPurchaseStatus(Product.ProductId);

		public bool HideInList { get; internal set; }

		public InAppProductViewModel(InAppBillingProduct product)
		{
			Product = product ?? throw new ArgumentNullException(nameof(product));

			// Lazy defers the lookup to the first ProductName read. An id that matches none of the
			// four known ids throws NotImplementedException at that read, not in the constructor.
			productName = new Lazy<string>(() =>
			{
				var languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();

				if (Product.ProductId == iap.AdditionalVehicle1)
					return languageManager.GetTranslatedString("statusapp.purchases.additionalFahrzeuge.titel001");

				if (Product.ProductId == iap.AdditionalVehicle2)
					return languageManager.GetTranslatedString("statusapp.purchases.additionalFahrzeuge.titel002");

				if (Product.ProductId == iap.AddressSearch)
					return languageManager.GetTranslatedString("statusapp.purchases.addressSearch.titel");

				if (Product.ProductId == iap.CalendarFuture)
					return languageManager.GetTranslatedString("statusapp.purchases.calendarFuture.titel");

				throw new NotImplementedException("Kann keinen Titel für unbekannten In-App-Kauf " + Product.ProductId + " bestimmen.");
			});
		}

		/// <summary>
		/// Product stays null here, so ProductId falls back to the stored string.
		/// </summary>
		public InAppProductViewModel(string productId)
		{
			productName = new Lazy<string>(() => productId);
			this.productId = productId;
		}
	}
}
