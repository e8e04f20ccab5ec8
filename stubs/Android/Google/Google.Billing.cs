// Stand-in for Google Play Billing (Android.BillingClient.Api). The store connects, knows no purchases and ends every
// billing flow cancelled (unpaid). Only a test's own call (BillingStore.AddPurchase) gives it a purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Android.BillingClient.Api
{
    public enum BillingResponseCode
    {
        ServiceTimeout = -3,
        FeatureNotSupported = -2,
        ServiceDisconnected = -1,
        Ok = 0,
        UserCanceled = 1,
        ServiceUnavailable = 2,
        BillingUnavailable = 3,
        ItemUnavailable = 4,
        DeveloperError = 5,
        Error = 6,
        ItemAlreadyOwned = 7,
        ItemNotOwned = 8
    }

    public enum PurchaseState
    {
        UnspecifiedState = 0,
        Purchased = 1,
        Pending = 2
    }

    public class BillingResult : Java.Lang.Object
    {
        public BillingResult(BillingResponseCode responseCode, string debugMessage = "")
        {
            ResponseCode = responseCode;
            DebugMessage = debugMessage;
        }

        public BillingResponseCode ResponseCode { get; }
        public string DebugMessage { get; }
    }

    public interface IPurchasesUpdatedListener
    {
        void OnPurchasesUpdated(BillingResult result, IList<Purchase> purchases);
    }

    public class Purchase : Java.Lang.Object
    {
        public Purchase(string originalJson, string signature, IList<string> skus, string purchaseToken, long purchaseTime,
            PurchaseState purchaseState, bool isAcknowledged)
        {
            OriginalJson = originalJson;
            Signature = signature;
            Skus = skus.ToList();
            PurchaseToken = purchaseToken;
            PurchaseTime = purchaseTime;
            PurchaseState = purchaseState;
            IsAcknowledged = isAcknowledged;
        }

        public string OriginalJson { get; }
        public string Signature { get; }
        public IList<string> Skus { get; }
        public string PurchaseToken { get; }
        public long PurchaseTime { get; }
        public PurchaseState PurchaseState { get; }
        public bool IsAcknowledged { get; internal set; }

        public class PurchasesResult : Java.Lang.Object
        {
            public PurchasesResult(BillingResult billingResult, IList<Purchase> purchasesList)
            {
                BillingResult = billingResult;
                PurchasesList = purchasesList;
            }

            public BillingResult BillingResult { get; }
            public IList<Purchase> PurchasesList { get; }
            public BillingResponseCode ResponseCode => BillingResult.ResponseCode;
        }
    }

    // The store's side: what this user has bought. Empty unless a test adds a purchase.
    public static class BillingStore
    {
        static readonly List<(Purchase Purchase, string SkuType)> purchases = new List<(Purchase, string)>();

        public static void AddPurchase(Purchase purchase, string skuType)
        {
            lock (purchases) purchases.Add((purchase, skuType));
        }

        public static void Clear()
        {
            lock (purchases) purchases.Clear();
        }

        internal static IList<Purchase> Of(string skuType)
        {
            lock (purchases) return purchases.Where(p => p.SkuType == skuType).Select(p => p.Purchase).ToList();
        }

        internal static void Acknowledge(string token)
        {
            lock (purchases) foreach (var p in purchases.Where(p => p.Purchase.PurchaseToken == token)) p.Purchase.IsAcknowledged = true;
        }
    }

    public class SkuDetails : Java.Lang.Object
    {
        internal SkuDetails(string sku, string type)
        {
            Sku = sku;
            Type = type;
        }

        public string Sku { get; }
        public string Type { get; }
        public string Price => "";
    }

    public class QuerySkuDetailsResult
    {
        public QuerySkuDetailsResult(BillingResult result, IList<SkuDetails> skuDetails)
        {
            Result = result;
            SkuDetails = skuDetails;
        }

        public BillingResult Result { get; }
        public IList<SkuDetails> SkuDetails { get; }
    }

    public class SkuDetailsParams : Java.Lang.Object
    {
        internal string Type;
        internal IList<string> Skus = new List<string>();

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            readonly SkuDetailsParams p = new SkuDetailsParams();
            public Builder SetType(string type) { p.Type = type; return this; }
            public Builder SetSkusList(IList<string> skusList) { p.Skus = skusList.ToList(); return this; }
            public SkuDetailsParams Build() => p;
        }
    }

    public class AcknowledgePurchaseParams : Java.Lang.Object
    {
        internal string PurchaseToken;

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            readonly AcknowledgePurchaseParams p = new AcknowledgePurchaseParams();
            public Builder SetPurchaseToken(string purchaseToken) { p.PurchaseToken = purchaseToken; return this; }
            public AcknowledgePurchaseParams Build() => p;
        }
    }

    public class BillingFlowParams : Java.Lang.Object
    {
        internal SkuDetails SkuDetails;
        internal SubscriptionUpdateParams UpdateParams;

        public static Builder NewBuilder() => new Builder();

        public class Builder : Java.Lang.Object
        {
            readonly BillingFlowParams p = new BillingFlowParams();
            public Builder SetSkuDetails(SkuDetails skuDetails) { p.SkuDetails = skuDetails; return this; }
            public Builder SetSubscriptionUpdateParams(SubscriptionUpdateParams updateParams) { p.UpdateParams = updateParams; return this; }
            public BillingFlowParams Build() => p;
        }

        public static class ProrationMode
        {
            public const int ImmediateWithTimeProration = 1;
            public const int ImmediateAndChargeProratedPrice = 2;
            public const int ImmediateWithoutProration = 3;
            public const int Deferred = 4;
        }

        public class SubscriptionUpdateParams : Java.Lang.Object
        {
            internal string OldSkuPurchaseToken;
            internal int ProrationMode;

            public static Builder NewBuilder() => new Builder();

            public class Builder : Java.Lang.Object
            {
                readonly SubscriptionUpdateParams p = new SubscriptionUpdateParams();
                public Builder SetOldSkuPurchaseToken(string purchaseToken) { p.OldSkuPurchaseToken = purchaseToken; return this; }
                public Builder SetReplaceSkusProrationMode(int replaceSkusProrationMode) { p.ProrationMode = replaceSkusProrationMode; return this; }
                public SubscriptionUpdateParams Build() => p;
            }
        }
    }

    public abstract class BillingClient : Java.Lang.Object
    {
        IPurchasesUpdatedListener listener;
        bool ready;

        internal BillingClient() { }

        public static Builder NewBuilder(Context context) => new Builder();

        public bool IsReady => ready;

        /// <summary>
        /// Always connects, reports Ok on the next posted callback and never calls onDisconnected.
        /// The real client can report an error code here, and it calls onDisconnected when the
        /// service connection is lost.
        /// </summary>
        public void StartConnection(Action<BillingResult> setupFinished, Action onDisconnected)
        {
            AndroidHost.Require.Post(() =>
            {
                ready = true;
                setupFinished(new BillingResult(BillingResponseCode.Ok));
            });
        }

        public void EndConnection() => ready = false;

        /// <summary>
        /// Answers Ok even before StartConnection or after EndConnection. The real client reports
        /// ServiceDisconnected when it is not connected.
        /// </summary>
        public Purchase.PurchasesResult QueryPurchases(string skuType) =>
            new Purchase.PurchasesResult(new BillingResult(BillingResponseCode.Ok), BillingStore.Of(skuType));

        /// <summary>
        /// Gives one SkuDetails for every requested SKU, whether or not it exists, each with an
        /// empty Price. The real query returns only products set up in the store, with a formatted
        /// price.
        /// </summary>
        public Task<QuerySkuDetailsResult> QuerySkuDetailsAsync(SkuDetailsParams p) =>
            Task.FromResult(new QuerySkuDetailsResult(new BillingResult(BillingResponseCode.Ok),
                p.Skus.Select(s => new SkuDetails(s, p.Type)).ToList()));

        // The flow opens and the user leaves it without paying.
        public BillingResult LaunchBillingFlow(Activity activity, BillingFlowParams p)
        {
            var l = listener;
            AndroidHost.Require.Post(() => l?.OnPurchasesUpdated(new BillingResult(BillingResponseCode.UserCanceled), null));
            return new BillingResult(BillingResponseCode.Ok);
        }

        public Task<BillingResult> AcknowledgePurchaseAsync(AcknowledgePurchaseParams p)
        {
            BillingStore.Acknowledge(p.PurchaseToken);
            return Task.FromResult(new BillingResult(BillingResponseCode.Ok));
        }

        public static class SkuType
        {
            public const string Inapp = "inapp";
            public const string Subs = "subs";
        }

        public class Builder : Java.Lang.Object
        {
            IPurchasesUpdatedListener listener;
            internal Builder() { }
            public Builder SetListener(IPurchasesUpdatedListener listener) { this.listener = listener; return this; }
            public Builder EnablePendingPurchases() => this;
            /// <summary>
            /// Builds without any checks. The real Build throws when no listener was set or
            /// EnablePendingPurchases was not called.
            /// </summary>
            public BillingClient Build() => new StoreClient { listener = listener };
        }

        sealed class StoreClient : BillingClient { }
    }
}
