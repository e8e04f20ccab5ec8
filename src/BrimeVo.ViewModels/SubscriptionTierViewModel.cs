/*
 * Wraps one in-app subscription product for display and purchase status. The constructor compares
 * the product id with the nine subscription ids from InAppProductsDefinition. From the match it
 * picks a tier (camper, bus or truck) and a billing period (monthly, quarterly or yearly), both as
 * translated strings, and joins them into ProductName. Purchased asks SubscriptionManager on each
 * read whether this group and product id are subscribed.
 */
using System;
using Plugin.InAppBilling;
using CommonServiceLocator;
using BrimeVo.Data.Translation;

namespace BrimeVo.ViewModels
{
	public class SubscriptionTierViewModel : IInAppProduct
	{
		/// <summary>
		/// Passed to SubscriptionManager together with ProductId whenever Purchased is read.
		/// </summary>
		string subscriptionGroupId;

		public InAppBillingProduct Product { get; private set; }

		/// <summary>
		/// While Product is null, Purchased returns false without asking SubscriptionManager.
		/// </summary>
		public bool Purchased =>
			// Hack: Beim ersten Aufruf kann Product null sein...
			Product != null ? ServiceLocator.Current.GetInstance<BrimeVo.Services.SubscriptionManager>().IsSubscribed(this.subscriptionGroupId, this.ProductId) : false;

		public string ProductName { get; private set; }
		/// <summary>
		/// Null while Product is null.
		/// </summary>
		public string ProductId => Product?.ProductId;
		/// <summary>
		/// Holds the translated period text on its own, without the tier.
		/// </summary>
		public string BillingPeriod { get; private set; }

		public SubscriptionTierViewModel(string subscriptionGroupId, InAppBillingProduct product)
		{
			// The product must not be null, because the branches below read Product.ProductId.
			this.Product = product;

			var languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();
			this.subscriptionGroupId = subscriptionGroupId;
			string tierName, billingPeriod;
			var subscriptionFactory = ServiceLocator.Current.GetInstance<BrimeVo.Services.InAppProductsDefinition>();

			// Compares the product ids as strings, and the first matching branch wins. Every
			// branch sets both tierName and BillingPeriod.
			if (Product.ProductId == subscriptionFactory.CamperSubscriptionMonthly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.camper.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.monthly"); ;
			}
			else if (Product.ProductId == subscriptionFactory.CamperSubscriptionQuarterly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.camper.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.quarterly"); ;
			}
			else if (Product.ProductId == subscriptionFactory.CamperSubscriptionYearly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.camper.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.yearly");
			}
			else if (Product.ProductId == subscriptionFactory.BusSubscriptionMonthly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.bus.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.monthly");
			}
			else if (Product.ProductId == subscriptionFactory.BusSubscriptionQuarterly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.bus.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.quarterly");
			}
			else if (Product.ProductId == subscriptionFactory.BusSubscriptionYearly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.bus.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.yearly");
			}
			else if (Product.ProductId == subscriptionFactory.TruckSubscriptionMonthly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.truck.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.monthly");
			}
			else if (Product.ProductId == subscriptionFactory.TruckSubscriptionQuarterly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.truck.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.quarterly");
			}
			else if (Product.ProductId == subscriptionFactory.TruckSubscriptionYearly)
			{
				tierName = languageManager.GetTranslatedString("statusapp.subscription.groups.truck.tier"); billingPeriod = BillingPeriod = languageManager.GetTranslatedString("statusapp.subscription.duration.yearly");
			}
			else
			{
				// An id that matches none of the nine definitions stops construction with a
				// NotImplementedException that names the id.
				throw new NotImplementedException("Kann keinen Titel für unbekanntes Abonnement " + Product.ProductId + " bestimmen.");
			}

			// For example, a product whose id equals BusSubscriptionYearly gets the translated bus
			// tier followed by the translated yearly period in parentheses.
			this.ProductName = tierName + " (" + billingPeriod + ")";
		}

	}
}
