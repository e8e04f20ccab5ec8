/*
 * Prepares one subscription group's state and texts for a subscription page. The constructor and
 * RefreshSubscriptionStatus read the status and the subscribed flag from SubscriptionManager.
 * InitializeProductsAsync loads the group's product tiers from in-app billing into Tiers.
 * CurrentSubscriptionDetails joins the two by matching the status's current tier against Tiers, so
 * it only has content after InitializeProductsAsync has filled the list. The other texts are
 * fetched from LanguageManager each time they are read, so they follow the current language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BrimeVo.Helpers;
using BrimeVo.Helpers.Extensions;
using BrimeVo.Helpers.StringManipulation;
using BrimeVo.Services;
using Plugin.InAppBilling;
using CommonServiceLocator;
using BrimeVo.Data.Translation;

namespace BrimeVo.ViewModels
{
	public class SubscriptionViewModel
	{
	    public string SubscriptionGroupId { get; }

        public string TitleText { get; set; }

	    public string DetailText { get; set; }

	    public bool HideInList => false;

	    public string PageTitle => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.menuInAppPurchases");

        public SubscriptionStatus Status { get; private set; }

	    public List<SubscriptionTierViewModel> Tiers { get; } = new List<SubscriptionTierViewModel>();

	    public string CurrentSubscriptionDetails
	    {
	        get
	        {
	            if (!IsSubscribed)
	            {
	                return null;
	            }

	            // SingleOrDefault throws if two tiers share the current product id. It yields null
	            // while Tiers is still empty, and then the result is just a line break and "/".
	            // With name "Pro", price "4.99" and period "month", the result is "Pro", a line
	            // break, then "4.99/month".
	            var subscription = Tiers.SingleOrDefault(p => p.ProductId == Status.CurrentSubscriptionTier);
	            string subscriptionName = subscription?.ProductName;
	            string subscriptionPricing = subscription?.Product.LocalizedPrice;
	            string subscriptionPeriod = subscription?.BillingPeriod;

                return $"{subscriptionName}{Environment.NewLine}{subscriptionPricing}{"/"}{subscriptionPeriod}";
	        }
	    }

	    public bool IsSubscribed { get; private set; }

        public FormattedString LegalTermsTextIos => FormattedString.Parse(ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.terms.ios"));

	    public FormattedString LegalTermsTextAndroid => FormattedString.Parse(ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.terms.android"));

        public string CancelSubscriptionButtonText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.cancel");
        
	    /// <summary>
	    /// The formatted expiry date fills the placeholder of the translated template, using the
	    /// current language's culture. A sandbox status shows the date with its time; any other
	    /// environment shows the date only.
	    /// </summary>
	    public string WillRenewTextShort => string.Format(ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.active.short"), Status.Environment == AppEnvironment.Sandbox ? Status.ExpiresDate.ToShortDateTimeString(ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture) : Status.ExpiresDate.ToShortDateString(ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture));

        public string WillRenewTextLong => string.Format(ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.active.long"), Status.Environment == AppEnvironment.Sandbox ? Status.ExpiresDate.ToShortDateTimeString(ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture) : Status.ExpiresDate.ToShortDateString(ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture));

        /// <summary>
        /// The expiry texts use the same date rule as the renewal texts, with their own short and
        /// long templates.
        /// </summary>
        public string WillExpireTextShort => string.Format(ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.expires.short"), Status.Environment == AppEnvironment.Sandbox ? Status.ExpiresDate.ToShortDateTimeString(ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture) : Status.ExpiresDate.ToShortDateString(ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture));

	    public string WillExpireTextLong => string.Format(ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.expires.long"), Status.Environment == AppEnvironment.Sandbox ? Status.ExpiresDate.ToShortDateTimeString(ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture) : Status.ExpiresDate.ToShortDateString(ServiceLocator.Current.GetInstance<LanguageManager>().CurrentLanguage.Culture));

        /// <summary>
        /// Null when not subscribed, unlike the options title below, which is always returned.
        /// </summary>
        public string YourSubscriptionTitleText => IsSubscribed ? ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.yoursubscription") : null;
	    public string OptionsTitleText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.subscription.options");

	    public string ConnectingAndroidText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.connecting.android");
	    public string ConnectionFailedAndroidText => ServiceLocator.Current.GetInstance<LanguageManager>().GetTranslatedString("statusapp.connectionFailed.android");

	    public SubscriptionViewModel(string subscriptionGroupId)
        {
            SubscriptionGroupId = subscriptionGroupId;

            // Status and IsSubscribed are set here, before any text is read. Tiers stays empty
            // until InitializeProductsAsync runs.
            RefreshSubscriptionStatus();
        }

        public void RefreshSubscriptionStatus()
        {
            var subscriptionManager = ServiceLocator.Current.GetInstance<SubscriptionManager>();
            // Status and the subscribed flag come from two separate manager calls, so callers
            // should re-read both after a refresh.
            Status = subscriptionManager.GetCurrentSubscriptionStatus(SubscriptionGroupId);
            IsSubscribed = subscriptionManager.IsSubscribed(SubscriptionGroupId);
        }

        public async Task InitializeProductsAsync()
        {
            // Clearing first keeps repeated calls from adding the same tiers twice. If the billing
            // call below throws, the list stays empty.
            Tiers.Clear();

            // Only products defined for this group are requested, and the store returns one
            // product per tier it knows.
            var productIds = ServiceLocator.Current.GetInstance<InAppProductsDefinition>().GetSubscriptionDefinitions(SubscriptionGroupId).Select(d => d.ProductId).ToArray();
            var products = await CrossInAppBilling.Current.GetProductInfoAsync(ItemType.Subscription, productIds);
            // A null result leaves Tiers empty rather than failing.
            if (products == null) return;

            foreach (var product in products)
            {
                Tiers.Add(new SubscriptionTierViewModel(SubscriptionGroupId, product));
            }
        }
    }
}
