using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using CommonServiceLocator;
using BrimeVo.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrimeVo.Services
{
    /// <summary>
    /// Keeps one stored status per subscription group under "SubscriptionStatus_" plus the group
    /// id; subclasses supply the online check.
    /// </summary>
    public abstract class SubscriptionManager
    {
        /**
         * After this number of days, any persisted subscription status older
         * than that will result in an online check for the subscriptions
         * status with Apple's iTunes servers the next time the app is used.
         */
        protected const int CheckSubscriptionStatusAfterDays = 3;

        /**
         * A handler method for this event is called if the subscriptions of
         * the user have changed.
         */
        public event EventHandler SubscriptionStatusChanged;

        /**
         * The current subscription status change count. This is increased
         * for each change of a subscriptions' status, either through local
         * check or through an online check.
         */
        public int SubscriptionStatusChangeCount { get; protected set; }

        /**
         * A list of products that are available for several feature bundles.
         * This list is required to find the appropriate persisted subscription
         * information of a bundle that a product belongs to.
         */
        protected List<SubscriptionDefinition> subscriptionDefinitions;

        /**
         * Check the status of all subscriptions online.
         */
        public abstract Task CheckAllSubscriptionsOnlineAsync();

        /**
         * Create a new subscription manager, passing all bundles and products
         * that offer subscriptions. This information is mainly used to determine
         * persisted data of subscription information or to detect if a user
         * has bought a product that provides access to another feature bundle.
         *
         * \param subscriptionDefinitions Definitions of all subscription products.
         * \see SubscriptionDefinition
         */
        public SubscriptionManager(IEnumerable<SubscriptionDefinition> subscriptionDefinitions)
        {
            // Copied to a list so the passed sequence is read only once.
            this.subscriptionDefinitions = subscriptionDefinitions.ToList();
        }

        /**
         * Check if the user has an active subscription of the specified feature bundle.
         * \param subscriptionGroupId Feature bundle that should be checked.
         * \returns Indication if user has an active subscription.
         */
        public bool IsSubscribed(string subscriptionGroupId)
        {
            return IsSubscribed(subscriptionGroupId, null);
        }

        /**
         * Check if the user has an active subscription of the specified product
         * within a feature bundle.
         *
         * This method is mainly for future use only. The app currently
         * only offers access to feature bundles (access to specific products within
         * a bundle is not yet available in the app).
         * \param subscriptionGroupId Feature bundle that should be checked.
         * \param subscriptionTier Product within a bundle that should be checked.
         * \returns Indication if user has an active subscription.
         */
        public bool IsSubscribed(string subscriptionGroupId, string subscriptionTier)
        {
            // A missing or unreadable stored status counts as not subscribed.
            var status = GetCurrentSubscriptionStatus(subscriptionGroupId);
            return IsSubscribed(status, subscriptionTier);
        }

        /**
         * Determine if the user would be considered a valid subscriber for a given
         * subscription status entry.
         * \param status Subscription status object that should be checked for validity.
         * \param subscriptionTier If != null and string not empty, the tier must match the specified tier.
         * \returns Indication if the specified subscription status would result in a valid subscription.
         */
        protected bool IsSubscribed(SubscriptionStatus status, string subscriptionTier = null)
        {
            // Not subscribed if there is no subscription.
            if (status == null) return false;

            // Is subscribed to correct tier and not expired
            if (!string.IsNullOrEmpty(subscriptionTier) && status.CurrentSubscriptionTier != subscriptionTier) return false;
            // HasExpired is set by CheckForExpiredSubscriptions; the date check below still
            // catches expiry before that has run.
            if (status.HasExpired) return false;

            // Is not subscribed if validated expiration date is reached.
            return status.ExpiresDate > DateTime.Now;
        }

        /**
         * Update the subscription status of a subscription group, i.e. if a user
         * has newly subscribed to a feature bundle.
         *
         * The new subscription status will be persisted. Depending on
         * whether the changes are deemed valid for changing the user's
         * subscription status, the new subscription data might or might
         * not be used immediately.
         * \param subscriptionGroupId ID of the feature bundle to update.
         * \param newSubscriptionStatus New subscription information.
         */
        public void UpdateSubscriptionStatus(string subscriptionGroupId, SubscriptionStatus newSubscriptionStatus)
        {
            // A null status leaves storage, the change count and the event untouched.
            if (newSubscriptionStatus == null)
            {
                return;
            }
            var currentSubscriptionStatus = GetCurrentSubscriptionStatus(subscriptionGroupId);

            // New expiration date must be at least as late as the persisted one.
            bool downgradeOrUpgrade = currentSubscriptionStatus != null && (newSubscriptionStatus.CurrentSubscriptionTier != currentSubscriptionStatus.CurrentSubscriptionTier || newSubscriptionStatus.LastPurchaseDate > currentSubscriptionStatus.LastPurchaseDate);
            // Accepted if none is stored, if it expires no earlier, or if tier or purchase date
            // changed, since an up- or downgrade may shorten the expiry. E.g. same tier and
            // purchase date with an earlier expiry is ignored.
            if ((currentSubscriptionStatus == null || newSubscriptionStatus.ExpiresDate >= currentSubscriptionStatus.ExpiresDate) || downgradeOrUpgrade)
            {
                // Persist new subscription status.
                PersistSubscriptionStatus(subscriptionGroupId, newSubscriptionStatus);
                // The count and event change only when active flips to inactive or back; a missing
                // current status counts as inactive.
                if (IsSubscribed(currentSubscriptionStatus, null) != IsSubscribed(newSubscriptionStatus, null))
                {
                    SubscriptionStatusChangeCount++;
                    SubscriptionStatusChanged?.Invoke(this, new EventArgs());
                }
            }
        }

        /**
         * Determine the subscription group that a product belongs to.
         * \param subscriptionTier Product ID.
         * \returns Subscription group ID of the group the specified product belongs to, null if unknown.
         */
        public string GetSubscriptionGroup(string subscriptionTier)
        {
            // Product ids must be unique: SingleOrDefault throws when two definitions share one.
            return subscriptionDefinitions.SingleOrDefault(d => d.ProductId == subscriptionTier)?.SubscriptionGroupId;
        }

        /**
         * Get the persisted subscription status of a feature bundle.
         * \param subscriptionGroupId ID of the subscription group.
         * \returns The persisted subscription status of the specified group or null if unknown.
         */
        public SubscriptionStatus GetCurrentSubscriptionStatus(string subscriptionGroupId)
        {
            var mgr = ServiceLocator.Current.GetInstance<SecureSettingsManager>();
            string json = mgr.GetSetting("SubscriptionStatus_" + subscriptionGroupId);
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            // Unreadable JSON reads as no status, the same as a missing entry.
            try {
                return JsonConvert.DeserializeObject<SubscriptionStatus>(json);
            }
            catch (Exception)
            {
                // JSON deserialization failed.
                return null;
            }
        }

        private bool PersistSubscriptionStatus(string subscriptionGroupId, SubscriptionStatus newSubscriptionStatus)
        {
            var mgr = ServiceLocator.Current.GetInstance<SecureSettingsManager>();
            string json = JsonConvert.SerializeObject(newSubscriptionStatus);
            return mgr.SaveSetting("SubscriptionStatus_" + subscriptionGroupId, json);
        }

        /**
         * Check persisted subscription information for feature bundles and update
         * information accordingly if a subscription has expired. No online connection
         * is used.
         */
        public void CheckForExpiredSubscriptions()
        {
            int count = 0;
            // Each group once, even when several products belong to it.
            foreach (var subscriptionGroup in subscriptionDefinitions.GroupBy(d => d.SubscriptionGroupId).Select(g => g.Key))
            {
                var status = GetCurrentSubscriptionStatus(subscriptionGroup);
                // Only newly expired entries are marked, so a second run changes nothing until
                // another one expires.
                if (status != null && !status.HasExpired && DateTime.Now > status.ExpiresDate)
                {
                    status.HasExpired = true;
                    // Written back so the flag survives a restart.
                    PersistSubscriptionStatus(subscriptionGroup, status);
                    count++;
                }
            }
            // One event for the whole pass, however many groups expired.
            if (count > 0)
            {
                SubscriptionStatusChangeCount++;
                SubscriptionStatusChanged?.Invoke(this, new EventArgs());
            }
        }

        /**
         * Verify a signature for a raw receipt string.
         *
         * The receipt is expected to contain a signature that should verify against
         * a given raw string that contains the signature. An SHA-512 hash is applied
         * to the raw string after a fixed string replaces the respective parts.
         *
         * The signature is considered valid if the value of the hash matches the
         * signature.
         * \param rawReceipt Receipt info (pure JSON string) with included signature.
         * \param signature Signature string of the receipt string.
         * \returns Indication if signature matches receipt.
         */
        protected bool VerifySignature(string rawReceipt, string signature)
        {
            const string Salt = "YOUR_RECEIPT_SALT";
            // The signature inside the receipt is swapped for the salt before hashing. An empty or
            // null signature makes Replace throw.
            rawReceipt = rawReceipt.Replace(signature, Salt).Trim();
            using (SHA512 md5 = new SHA512Managed())
            {
                // Trimming first means surrounding whitespace does not change the hash.
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(rawReceipt.Trim()));
                StringBuilder result = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    // Uppercase hex, two characters per byte: 128 characters for a SHA-512 hash.
                    result.Append(hash[i].ToString("X2"));
                }
                // Compared ignoring case, so a lowercase hex signature matches too.
                return string.Compare(result.ToString(), signature, true) == 0;
            }
        }
    }

    /**
     * Simple POCO class that holds subscription state information.
     */
    public class SubscriptionStatus
    {
        /**
         * Indicates if the subscription that was last checked has expired.
         *
         * Today's date must be less than the ExpiresDate in order for this flag to be false.
         *
         * The app stores this value in its local storage as JSON.
         */
        public bool HasExpired { get; set; }

        /**
         * The subscription product that is active.
         *
         * Currently, the tier is only used here for informational purposes.
         * The subscription status does not differentiate between different
         * products that enable a feature group.
         *
         * The app stores this value in its local storage as JSON.
         */
        public string CurrentSubscriptionTier { get; set; }

        /**
         * The date that this subscription status information were last requested from iTunes.
         *
         * This value is stored in the app's local storage as JSON.
         */
        public DateTime RequestDate { get; set; }

        /**
         * The original purchase date of this subscription.
         *
         * The app stores this value in its local storage as JSON.
         */
        public DateTime OriginalPurchaseDate { get; set; }

        /**
         * The purchase date of the last subscription transaction.
         *
         * The app stores this value in its local storage as JSON.
         */
        public DateTime LastPurchaseDate { get; set; }

        /**
         * The date that this subscription expires at. Products that are purchased
         * do not expire but remain valid forever.
         *
         * The app stores this value in its local storage as JSON.
         */
        public DateTime ExpiresDate { get; set; }

        /**
         * The cancellation date, or null if the subscription was not cancelled.
         *
         * If a subscription has been cancelled, the current subscription status
         * is not changed automatically. When the expiration date is reached, the
         * app will detect the expiration automatically and the subscription ceases
         * to be active automatically.
         *
         * If a subscription has been cancelled, this field will obviously not be null.
         *
         * The app stores this value in its local storage as JSON.
         */
        public DateTime? CancellationDate { get; set; }

        /**
         * In-app purchases are detected in iTunes' sandbox environment during development or when testing the app
         * before it is released. The environment in which the app was released and that the info is captured for uses
         * a storefront.
         */
        public AppEnvironment Environment { get; set; }

        /**
         * If true, the subscription will renew automatically when the expiration date is reached.
         *
         * The tier that will be used is the AutoRenewSubscriptionTier. Typically, the tier is the same as the one that
         * the user is currently subscribed to.
         */
        public bool IsAutoRenew { get; set; }

        /**
         * If IsAutoRenew is true, this is the subscription tier that will be renewed when the expiration date is reached.
         */
        public string AutoRenewSubscriptionTier { get; set; }

        /**
         * When the IsAutoRenew is true, but a problem happens with the selected renewal method
         * (for example an issue with the stored billing entity, such as an expired credit card),
         * the system may enter a state in which it attempts to re-new the subscription.
         *
         * If this happens, the system will enter the BillRetry state, in which this property will indicate that a retry is taking place.
         */
        public bool IsInBillingRetryPeriod { get; set; }

        /// <summary>
        /// Dates use the current culture's "G" format; a missing cancellation date shows as "n/a".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Subscription: {0}, has expired: {1}, originally purchased on: {2}, purchased on: {3}, expires: {4}, cancelled on: {5}, environment: {6}, auto-renews: {7}, auto-renew tier: {8}, is in billing retry period: {9}", CurrentSubscriptionTier, HasExpired, OriginalPurchaseDate.ToString("G"), LastPurchaseDate.ToString("G"), ExpiresDate.ToString("G"), CancellationDate?.ToString("G") ?? "n/a", Environment, IsAutoRenew, AutoRenewSubscriptionTier, IsInBillingRetryPeriod);
        }
    }

    /**
     * Details on a validated receipt.
     */
    public class ReceiptVerificationResult
    {
        /**
         * Indicates whether a receipt was validated, whether it is invalid or if validation failed for other technical reasons.
         */
        public ReceiptVerificationStatus Status { get; set; }

        /**
         * Detailed JSON data that was validated. Based on the validation status, the info will be more or less
         * detailed.
         */
        public JObject Result { get; set; }
    }
}
