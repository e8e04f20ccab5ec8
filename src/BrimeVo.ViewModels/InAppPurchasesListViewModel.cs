/*
 * Drives the in-app purchases page: it builds the grouped product list, buys a single product and
 * restores earlier purchases, each through the CrossInAppBilling store connection. Every store
 * operation connects first and disconnects in finally, so each public call stands on its own.
 * Purchase and restore both record unlocks through ProductPurchasedSuccessfullyAsync, and only
 * after receipt verification. ProductGroups is set only when initialization succeeds, and
 * IsInitialized mirrors the result of the last InitializeProductsAsync call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrimeVo.Data;
using BrimeVo.Data.Translation;
using BrimeVo.Models;
using BrimeVo.Services;
using CommonServiceLocator;
using BrimeVo.Helpers;
using Plugin.InAppBilling;
using InAppPurchases = BrimeVo.Services.InAppProductsDefinition;

namespace BrimeVo.ViewModels
{
	public class InAppPurchasesListViewModel
	{
		// MARK: Stored properties

		readonly LanguageManager languageManager = ServiceLocator.Current.GetInstance<LanguageManager>();
		/// <summary>
		/// Alias of InAppProductsDefinition; supplies the four one-time product ids used
		/// throughout.
		/// </summary>
		readonly InAppPurchases iap = ServiceLocator.Current.GetInstance<InAppPurchases>();
		/// <summary>
		/// Checks store receipts before any purchase is recorded as unlocked.
		/// </summary>
		readonly IInAppBillingVerifyPurchase verifier = ServiceLocator.Current.GetInstance<IInAppBillingVerifyPurchase>();

		/// <summary>
		/// Stays null until the first successful initialization. A later failed run keeps the
		/// previous list.
		/// </summary>
		public List<InAppProductGroupViewModel> ProductGroups { get; private set; }

		public bool IsInitialized { get; private set; }

		// MARK: Calculated properties

		public string PageTitle => languageManager.GetTranslatedString("statusapp.menuInAppPurchases");
		public string RestorePurchasesText => languageManager.GetTranslatedString("statusapp.restorePurchases");

		public string ConnectingIosText => languageManager.GetTranslatedString("statusapp.connecting.ios");
		public string ConnectingAndroidText => languageManager.GetTranslatedString("statusapp.connecting.android");
		public string ConnectionFailedIosText => languageManager.GetTranslatedString("statusapp.connectionFailed.ios");
		public string ConnectionFailedAndroidText => languageManager.GetTranslatedString("statusapp.connectionFailed.android");
		public string OkText => languageManager.GetTranslatedString("statusapp.ok");

		// MARK: Methods

		public async Task<bool> InitializeProductsAsync()
		{
			var initResult = await InitializeProductsInternalAsync();

			// A failed attempt sets IsInitialized back to false, even if an earlier attempt
			// succeeded.
			IsInitialized = initResult;
			return initResult;
		}

		async Task<bool> InitializeProductsInternalAsync()
		{
			// Ids requested from the store. Only products the store actually returns become list
			// entries.
			var allProducts = new[]
			{
				iap.AdditionalVehicle1,
				iap.AdditionalVehicle2,
				iap.AddressSearch,
				iap.CalendarFuture
			};

			var subsDefinition = ServiceLocator.Current.GetInstance<InAppProductsDefinition>();

			var camperSubscriptionGroup = subsDefinition.CamperSubscriptionGroup;
			// Subscription entries get their texts from the definition before the store is
			// contacted. Their own products are loaded later by InitializeProductsAsync.
			var camperSub = new SubscriptionViewModel(camperSubscriptionGroup)
			{
				TitleText = subsDefinition.TitleForSubscriptionGroup(camperSubscriptionGroup),
				DetailText = subsDefinition.DetailsForSubscriptionGroup(camperSubscriptionGroup),
			};

			var busSubscriptionGroup = subsDefinition.BusSubscriptionGroup;
			var busSub = new SubscriptionViewModel(busSubscriptionGroup)
			{
				TitleText = subsDefinition.TitleForSubscriptionGroup(busSubscriptionGroup),
				DetailText = subsDefinition.DetailsForSubscriptionGroup(busSubscriptionGroup),
			};

			var truckSubscriptionGroup = subsDefinition.TruckSubscriptionGroup;
			var truckSub = new SubscriptionViewModel(truckSubscriptionGroup)
			{
				TitleText = subsDefinition.TitleForSubscriptionGroup(truckSubscriptionGroup),
				DetailText = subsDefinition.DetailsForSubscriptionGroup(truckSubscriptionGroup),
			};

			var subscriptionsSection = new InAppProductGroupViewModel
			{
				FooterText = languageManager.GetTranslatedString("statusapp.subscription.general.details"),
			};

			subscriptionsSection.Products.Add(camperSub);
			subscriptionsSection.Products.Add(busSub);
			subscriptionsSection.Products.Add(truckSub);

			var additionalFahrzeugeSection = new InAppProductGroupViewModel
			{
				FooterText = languageManager.GetTranslatedString("statusapp.purchases.additionalFahrzeuge.details"),
			};

			var addressSearchSection = new InAppProductGroupViewModel
			{
				FooterText = languageManager.GetTranslatedString("statusapp.purchases.addressSearch.details"),
			};

			var calendarFutureSection = new InAppProductGroupViewModel
			{
				FooterText = languageManager.GetTranslatedString("statusapp.purchases.calendarFuture.details"),
			};

			try
			{
				var sectionsToDisplay = new List<InAppProductGroupViewModel>();

				// A refused connection returns false without touching ProductGroups. The finally
				// block still disconnects.
				var connected = await CrossInAppBilling.Current.ConnectAsync(true);
				if (!connected)
					return false;

				var availableProducts = await CrossInAppBilling.Current.GetProductInfoAsync(ItemType.InAppPurchase, allProducts);

				// Sorting by ProductId sets the order within each section and decides which
				// additional-vehicle product counts as first below. Returned ids that match no
				// branch are dropped.
				foreach (var product in availableProducts.OrderBy(p => p.ProductId))
				{
					if (product.ProductId == iap.AdditionalVehicle1 || product.ProductId == iap.AdditionalVehicle2)
					{
						additionalFahrzeugeSection.Products.Add(new InAppProductViewModel(product));
					}
					else if (product.ProductId == iap.AddressSearch)
					{
						addressSearchSection.Products.Add(new InAppProductViewModel(product));
					}
					else if (product.ProductId == "Notifications001")
					{
						// ignorieren
					}
					else if (product.ProductId == iap.CalendarFuture)
					{
						calendarFutureSection.Products.Add(new InAppProductViewModel(product));
					}
					else if (product.ProductId == "AllPurchases001")
					{
						// ignorieren
					}
				}

				// These calls run sequentially and complete before the finally block disconnects.
				await camperSub.InitializeProductsAsync();
				await busSub.InitializeProductsAsync();
				await truckSub.InitializeProductsAsync();

				// The subscriptions section is always shown. The other sections are shown only
				// when the store returned at least one of their products.
				sectionsToDisplay.Add(subscriptionsSection);

				if (additionalFahrzeugeSection.Products.Any())
				{
					var products = additionalFahrzeugeSection.Products.Cast<InAppProductViewModel>();

					// Only one unpurchased additional-vehicle product is offered at a time: every
					// unpurchased one is hidden, then the first in id order is shown again.
					// Example: if A1 is bought and A2 is not, both show; if neither is bought,
					// only A1 shows. This must happen before ProductsToDisplay is first read,
					// because that list is cached.
					foreach (var p in products.Where(p => !p.Purchased))
						p.HideInList = true;

					var firstNotPurchased = products.FirstOrDefault(p => !p.Purchased);
					if (firstNotPurchased != null)
						firstNotPurchased.HideInList = false;

					sectionsToDisplay.Add(additionalFahrzeugeSection);
				}

				if (addressSearchSection.Products.Any())
				{
					sectionsToDisplay.Add(addressSearchSection);
				}

				if (calendarFutureSection.Products.Any())
				{
					sectionsToDisplay.Add(calendarFutureSection);
				}

				ProductGroups = sectionsToDisplay;
				return true;
			}
			catch (InAppBillingPurchaseException inAppEx)
			{
				// Billing errors and any other exception are written to the crash log and reported
				// as false.
				ServiceLocator.Current.GetInstance<ICrashLog>().WriteToMemoryLog(inAppEx.ToString());
				return false;
			}
			catch (Exception ex)
			{
				ServiceLocator.Current.GetInstance<ICrashLog>().WriteToMemoryLog(ex.ToString());
				return false;
			}
			finally
			{
				await CrossInAppBilling.Current.DisconnectAsync();
			}
		}

		public async Task<bool> PurchaseProductAsync(string productId)
		{
			try
			{
				var connected = await CrossInAppBilling.Current.ConnectAsync(true);
				if (!connected)
					return false;

				// A null purchase returns false without verification.
				var purchase = await CrossInAppBilling.Current.PurchaseAsync(productId, ItemType.InAppPurchase);
				if (purchase == null)
					return false;

				// Verification runs before the state check. A verified purchase still returns
				// false unless its state is Purchased or Restored.
				var verified = await verifier.VerifyPurchase(purchase.OriginalJson, purchase.Signature, productId, purchase.Id);
				if (verified)
				{
					if (purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.Restored)
					{
						await ProductPurchasedSuccessfullyAsync(purchase);
						return true;
					}
				}

				return false;
			}
			catch (InAppBillingPurchaseException)
			{
				// Every exception ends as false, and nothing is logged here.
				return false;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				await CrossInAppBilling.Current.DisconnectAsync();
			}
		}

		public async Task<int> RestorePurchasesAsync()
		{
			var restoredProductsCount = 0;

			try
			{
				var connected = await CrossInAppBilling.Current.ConnectAsync(true);
				if (!connected)
					return 0;

				var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.InAppPurchase);
				if (purchases == null)
					return 0;

				foreach (var purchase in purchases)
				{
					// Ids containing "Subscription" are skipped, so restore only handles one-time
					// products.
					if (purchase.ProductId.Contains("Subscription"))
						continue;

					if (purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.Restored)
					{
						// Products already unlocked locally are neither reverified nor counted, so
						// the result counts only newly restored ones. Example: three owned
						// purchases, one already unlocked and the other two verifying, gives 2.
						var isAlreadyActive = SettingsManager.GetInAppPurchaseStatus(purchase.ProductId);
						if (!isAlreadyActive)
						{
							var verified = await verifier.VerifyPurchase(purchase.OriginalJson, purchase.Signature, purchase.ProductId, purchase.Id);
							if (!verified)
								continue;

							await ProductPurchasedSuccessfullyAsync(purchase);
							restoredProductsCount++;
						}
					}
				}

				return restoredProductsCount;
			}
			catch (InAppBillingPurchaseException)
			{
				// An exception returns 0 even if some products were already unlocked earlier in
				// this run.
				return 0;
			}
			catch (Exception)
			{
				return 0;
			}
			finally
			{
				await CrossInAppBilling.Current.DisconnectAsync();
			}
		}

		public async Task ProductPurchasedSuccessfullyAsync(InAppBillingPurchase purchase)
		{
			// The local unlock flag is set before acknowledgement, so it stays set even if
			// FinalizePurchaseAsync throws.
			SettingsManager.SetInAppPurchaseStatus(purchase.ProductId, true);

			// Only purchases that are not yet acknowledged are finalized with the store.
			if (!purchase.IsAcknowledged)
			{
				await CrossInAppBilling.Current.FinalizePurchaseAsync(purchase.PurchaseToken);
			}
		}

		void UnlockAllProducts()
		{
			var productIds = new[]
			{
				iap.AdditionalVehicle1,
				iap.AdditionalVehicle2,
				iap.AddressSearch,
				iap.CalendarFuture
			};

			foreach (var productId in productIds)
			{
				SettingsManager.SetInAppPurchaseStatus(productId, true);
			}
		}
	}
}
