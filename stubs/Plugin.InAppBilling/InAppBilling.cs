// Stand-in for the Plugin.InAppBilling package (in-app purchases through the app store), which can't be had here.
// The store it stands for offers the products the app asks for, but knows no purchases of this user, and every
// purchase ends unpaid: PurchaseAsync returns null, as the plugin does when the user cancels the payment.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType
    {
        InAppPurchase,
        InAppPurchaseConsumable,
        Subscription
    }

    public enum PurchaseState
    {
        Purchased,
        Canceled,
        Purchasing,
        Failed,
        Restored,
        Deferred,
        PaymentPending,
        Unknown
    }

    public class InAppBillingProduct
    {
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
        public string OriginalJson { get; set; }
        public string Signature { get; set; }
        public bool IsAcknowledged { get; set; }
        public PurchaseState State { get; set; }
        public DateTime TransactionDateUtc { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(string message) : base(message)
        {
        }
    }

    public interface IInAppBillingVerifyPurchase
    {
        Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null);
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(bool enablePendingPurchases = true);
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType);
        Task<bool> FinalizePurchaseAsync(string purchaseToken);
    }

    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingStandIn();
    }

    public class InAppBillingStandIn : IInAppBilling
    {
        bool connected;

        public Task<bool> ConnectAsync(bool enablePendingPurchases = true)
        {
            connected = true;
            return Task.FromResult(true);
        }

        public Task DisconnectAsync()
        {
            connected = false;
            return Task.CompletedTask;
        }

        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            EnsureConnected();
            // Each product carries only its id: LocalizedPrice stays null, where the plugin fills
            // it with the store's price text.
            return Task.FromResult(productIds.Select(id => new InAppBillingProduct { ProductId = id }));
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            EnsureConnected();
            return Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType)
        {
            EnsureConnected();
            return Task.FromResult<InAppBillingPurchase>(null);
        }

        public Task<bool> FinalizePurchaseAsync(string purchaseToken)
        {
            EnsureConnected();
            return Task.FromResult(false);
        }

        void EnsureConnected()
        {
            if (!connected)
                throw new InAppBillingPurchaseException("Not connected to the store.");
        }
    }
}
