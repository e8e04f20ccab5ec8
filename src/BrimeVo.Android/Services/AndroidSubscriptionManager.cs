using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.BillingClient.Api;
using Android.Content;
using CommonServiceLocator;
using Newtonsoft.Json.Linq;
using ModernHttpClient;
using BrimeVo.Helpers;
using BrimeVo.Services;
using Plugin.InAppBilling;

using PurchaseState = Android.BillingClient.Api.PurchaseState;

namespace BrimeVo.Droid.Services
{
    public class AndroidSubscriptionManager : SubscriptionManager
    {
        #region Fields

        // BillingClient for Android
        private BillingClient billingClient;
        private SubscriptionListener billingClientListener;

        // Has the BillingClient connection?
        private bool isConnected;

        // Last purchase did by this Subscription Manager
        private Purchase lastPurchase;

        // A TaskCompletionSource is responsible for creating and managing a Task
        private TaskCompletionSource<bool> connectTcs;
        private TaskCompletionSource<IList<Purchase>> purchasesUpdatedTcs;

        #endregion

        #region Constructor

        public AndroidSubscriptionManager(List<SubscriptionDefinition> subscriptionDefinitions)
            : base(subscriptionDefinitions)
        {
            // Create a event listener for PurchasesUpdate event
            billingClientListener = new SubscriptionListener();
            // The handler is attached once here. The same listener instance is passed to every
            // BillingClient built in ConnectAsync.
            billingClientListener.PurchasesUpdated += Listener_PurchasesUpdated;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize de BillingClient, Set listener event PurchasesUpdate
        /// and Establish a connection to Google Play
        /// </summary>
        /// <param name="context">The context of the app</param>
        /// <returns>True if connected, false otherwise</returns>
        public async Task<bool> ConnectAsync(Context context)
        {
            // Only the flag is checked. It is reset by CleanupAfterDisconnect, which also drops
            // billingClient.
            if (isConnected)
            {
                return true; // already connected
            }

            // A caller still awaiting an earlier attempt gets a cancelled task instead of waiting
            // forever. Each attempt owns a fresh source.
            connectTcs?.TrySetCanceled();
            connectTcs = new TaskCompletionSource<bool>();

            billingClient = BillingClient.NewBuilder(context)
                .SetListener(billingClientListener)
                .EnablePendingPurchases()
                .Build();
            // ConnectAsync waits at the await below until OnBillingSetupFinished completes
            // connectTcs.
            billingClient.StartConnection(OnBillingSetupFinished, OnBillingClientDisconnected);

            var ret = await connectTcs.Task;
            return ret;
        }

        /// <summary>
        /// Check all active subscriptions, verify if it is valid
        /// and upgrade the subscription status or create a AcknowledgePurchaseAsync event
        /// if not acknowledge and valid
        /// </summary>
        /// <returns>Nothing, void method</returns>
        public async override Task CheckAllSubscriptionsOnlineAsync()
        {
            // billingClient is null before the first successful connect and after any disconnect.
            // In that case nothing is checked.
            if (billingClient == null) return;

            var result = billingClient.QueryPurchases(BillingClient.SkuType.Subs);
            foreach (Purchase purchase in result.PurchasesList)
            {
                if (purchase.PurchaseState == PurchaseState.Purchased)
                {
                    var subGroup = GetSubscriptionGroup(purchase.Skus.FirstOrDefault());
                    var currentStatus = GetCurrentSubscriptionStatus(subGroup);
                    var purchaseDate = DateTimeOffset.FromUnixTimeMilliseconds(purchase.PurchaseTime).LocalDateTime;

                    // Verification is skipped only if all of these hold. A purchase newer than the
                    // stored LastPurchaseDate (a renewal) forces a check, and so does reaching 3
                    // days past RequestDate. For example, a status requested on the 10th at noon
                    // is re-verified from the 13th after noon.
                    if (
                        currentStatus != null
                        && !currentStatus.HasExpired
                        && purchaseDate <= currentStatus.LastPurchaseDate
                        && purchase.IsAcknowledged
                        && DateTime.Now <= currentStatus.RequestDate.AddDays(3)
                        )
                    {
                        continue;
                    }

                    var receiptVerification = await VerifyPurchaseAsync(purchase);
                    if (receiptVerification.Status == ReceiptVerificationStatus.Verified)
                    {
                        if (!purchase.IsAcknowledged)
                        {
                            AcknowledgePurchaseParams acknowledgePurchaseParams = AcknowledgePurchaseParams.NewBuilder()
                            .SetPurchaseToken(purchase.PurchaseToken)
                            .Build();

                            await billingClient.AcknowledgePurchaseAsync(acknowledgePurchaseParams);
                        }

                        // The stored OriginalPurchaseDate is carried over so the first purchase
                        // date survives renewals. Without one, the verified start time is used.
                        var status = PurchaseToSubscriptionStatus(purchase, receiptVerification.Result, currentStatus?.OriginalPurchaseDate);

                        // Get the SubscriptionDefinition for the purchase.
                        var subscriptionDefinition = subscriptionDefinitions
                            .SingleOrDefault(s => s.ProductId == status.CurrentSubscriptionTier);

                        // A verified tier that matches no definition is acknowledged but not
                        // stored. SingleOrDefault throws if two definitions share a ProductId.
                        if (subscriptionDefinition != null)
                        {
                            UpdateSubscriptionStatus(subscriptionDefinition.SubscriptionGroupId, status);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Transform a purchase in a Subscription Status, if it is valid and isn't validating
        /// </summary>
        /// <param name="purchase">The purchase</param>
        /// <param name="verifiedPurchase">The purchase info data in json format</param>
        /// <param name="origPurchaseDate">The original purchase date</param>
        /// <returns>The describe subscription status</returns>
        private SubscriptionStatus PurchaseToSubscriptionStatus(Purchase purchase, JObject verifiedPurchase, DateTime? origPurchaseDate)
        {
            if (purchase == null || verifiedPurchase == null) return null;

            // A missing field falls back to 0 ms, which is the Unix epoch converted to local time.
            // userCancelled is decided by whether the key is present, not by its value.
            DateTime purchaseTime = DateTimeOffset.FromUnixTimeMilliseconds(verifiedPurchase["requestTimeMillis"]?.Value<long>() ?? 0).LocalDateTime;
            DateTime purchaseStartTime = DateTimeOffset.FromUnixTimeMilliseconds(verifiedPurchase["startTimeMillis"]?.Value<long>() ?? 0).LocalDateTime;
            DateTime expiryTime = DateTimeOffset.FromUnixTimeMilliseconds(verifiedPurchase["expiryTimeMillis"]?.Value<long>() ?? 0).LocalDateTime;
            DateTime cancellationTime = DateTimeOffset.FromUnixTimeMilliseconds(verifiedPurchase["userCancellationTimeMillis"]?.Value<long>() ?? 0).LocalDateTime;
            bool userCancelled = verifiedPurchase["userCancellationTimeMillis"] != null;

            var status = new SubscriptionStatus()
            {
                HasExpired = expiryTime <= purchaseTime,
                Environment = (expiryTime - purchaseStartTime).TotalHours < 24 ? AppEnvironment.Sandbox : AppEnvironment.Production,
                RequestDate = purchaseTime,
                CurrentSubscriptionTier = purchase.Skus.FirstOrDefault(),
                OriginalPurchaseDate = origPurchaseDate ?? purchaseStartTime,
                LastPurchaseDate = purchaseStartTime.ToLocalTime(),
                ExpiresDate = expiryTime,
                CancellationDate = userCancelled ? cancellationTime : (DateTime?)null,
                IsAutoRenew = verifiedPurchase["autoRenewing"]?.Value<bool>() ?? false,
                AutoRenewSubscriptionTier = "purchase.Sku",
                IsInBillingRetryPeriod = false,
            };

            return status;
        }

        /// <summary>
        /// Make a purchase of a SKU elected by the user and verify if the purchase is already valid
        /// </summary>
        /// <param name="callingActivity">The current app activity</param>
        /// <param name="sku">The SKU to be buy</param>
        /// <returns>True if the purchase is committed and valid, false otherwise</returns>
        public async Task<bool> PurchaseSubscriptionAsync(Activity callingActivity, string sku)
        {
            if (billingClient == null)
                return false;

            // Get all available SKUs with specified type
            var skuList = new List<string> { sku };
            var skuDetailParams = SkuDetailsParams.NewBuilder()
                .SetType(BillingClient.SkuType.Subs)
                .SetSkusList(skuList)
                .Build();
            SkuDetails skuDetail = await GetSkuDetailsAsync(skuDetailParams);

            if (skuDetail != null)
            {
                // This must exist before LaunchBillingFlow, because the listener ignores updates
                // while it is null.
                purchasesUpdatedTcs = new TaskCompletionSource<IList<Purchase>>();

                // Launch the billing flow to pay the SKU
                var subscriptionGroup = GetSubscriptionGroup(sku);
                var currentSubscription = GetCurrentSubscriptionStatus(subscriptionGroup);

                var billingParamBuilder = BillingFlowParams.NewBuilder().SetSkuDetails(skuDetail);
                if (IsSubscribed(currentSubscription))
                {
                    string oldSkuPurchaseToken = await GetSkuPurchaseTokenAsync(currentSubscription.CurrentSubscriptionTier);

                    // An empty token means no earlier purchase was found, so a plain new
                    // subscription is bought. Otherwise the old subscription is replaced with time
                    // proration.
                    if (oldSkuPurchaseToken != "")
                    {
                        // Verify if has a subscription for the SKU and only
                        // update the subscription in the same SKU and recurring
                        var updateParams = BillingFlowParams.SubscriptionUpdateParams.NewBuilder()
                            .SetOldSkuPurchaseToken(oldSkuPurchaseToken)
                            .SetReplaceSkusProrationMode(BillingFlowParams.ProrationMode.ImmediateWithTimeProration)
                            .Build();
                        billingParamBuilder.SetSubscriptionUpdateParams(updateParams).Build();
                    }
                }

                // The launch result is discarded. The outcome arrives only through
                // Listener_PurchasesUpdated, which completes purchasesUpdatedTcs.
                _ = billingClient.LaunchBillingFlow(callingActivity, billingParamBuilder.Build());

                // wait until result from OnPurchasesUpdated is available
                var purchaseResult = await purchasesUpdatedTcs.Task;
                // Only the first purchase in the update is evaluated. A null or empty update ends
                // in false.
                lastPurchase = purchaseResult.FirstOrDefault();

                if (lastPurchase != null)
                {
                    // Verify if the purchase is PURCHASED
                    if (lastPurchase.PurchaseState == PurchaseState.Purchased)
                    {
                        var receiptVerification = await VerifyPurchaseAsync(lastPurchase);
                        if (receiptVerification.Status == ReceiptVerificationStatus.Verified)
                        {
                            AcknowledgePurchaseParams acknowledgePurchaseParams = AcknowledgePurchaseParams.NewBuilder()
                                .SetPurchaseToken(lastPurchase.PurchaseToken)
                                .Build();
                            await billingClient.AcknowledgePurchaseAsync(acknowledgePurchaseParams);

                            var status = PurchaseToSubscriptionStatus(lastPurchase, receiptVerification.Result, currentSubscription?.OriginalPurchaseDate);

                            // Get the SubscriptionDefinition for the purchase.
                            var subscriptionDefinition = subscriptionDefinitions
                                .SingleOrDefault(s => s.ProductId == status.CurrentSubscriptionTier);

                            if (subscriptionDefinition != null)
                            {
                                UpdateSubscriptionStatus(subscriptionDefinition.SubscriptionGroupId, status);
                            }

                            return true;
                        }
                    }

                    // lastPurchase keeps a value only when the purchase was verified and
                    // acknowledged.
                    lastPurchase = null;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses a separate plugin connection, which is always closed in finally. Returns "" when
        /// that connection fails or the SKU has no purchase; otherwise it returns the newest
        /// transaction's token.
        /// </summary>
        private async Task<string> GetSkuPurchaseTokenAsync(string sku)
        {
            try
            {
                if (!await CrossInAppBilling.Current.ConnectAsync(true))
                    return "";

                var allExistingSku = (await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription)).Where(s => s.ProductId == sku).OrderByDescending(s => s.TransactionDateUtc);

                var exitingSku = allExistingSku.FirstOrDefault();

                return exitingSku?.PurchaseToken ?? "";
            }
            finally
            {
                await CrossInAppBilling.Current.DisconnectAsync();
            }
        }

        private async Task<SkuDetails> GetSkuDetailsAsync(SkuDetailsParams skuDetailParams)
        {
            var skuDetailResult = await billingClient.QuerySkuDetailsAsync(skuDetailParams);

            // Null when the SKU is unknown to the store, and then PurchaseSubscriptionAsync
            // returns false.
            return skuDetailResult.SkuDetails.FirstOrDefault();
        }

        private void Listener_PurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases)
        {
            if (purchasesUpdatedTcs != null)
            {
                // A null list, as on cancel or error, becomes an empty list, so the awaiting
                // caller always gets a non-null collection. billingResult is not examined.
                if (purchases == null)
                    purchasesUpdatedTcs?.TrySetResult(new List<Purchase>());
                else
                    purchasesUpdatedTcs?.TrySetResult(purchases);

                // Cleared after completion so that later unsolicited updates do not touch a
                // finished task.
                purchasesUpdatedTcs = null;
            }
        }

        /// <summary>
        /// Close the connection to Google Play
        /// </summary>
        public void Disconnect()
        {
            try
            {
                // End connection to Google Play
                billingClient?.EndConnection();

                // Cleanup also runs when the client is null. Exceptions are logged, not rethrown.
                CleanupAfterDisconnect();
            }
            catch (Exception ex)
            {
                var crashLog = ServiceLocator.Current.GetInstance<ICrashLog>();
                crashLog.TrackError(ex);
            }
        }

        /// <summary>
        /// Occurs when a connection to Google Play is established
        /// </summary>
        private void OnBillingSetupFinished(BillingResult billingResult)
        {
            if (billingResult.ResponseCode == BillingResponseCode.Ok)
            {
                isConnected = true;
                connectTcs?.TrySetResult(true);
            }
            else
            {
                // A failed setup disposes the client. ConnectAsync must be called again before
                // purchasing.
                CleanupAfterDisconnect();
                connectTcs?.TrySetResult(false);
            }
        }

        /// <summary>
        /// Occurs the connection to Google Play is broken
        /// </summary>
        private void OnBillingClientDisconnected()
        {
            CleanupAfterDisconnect();
        }

        /// <summary>
        /// Close the connection to Google Play and free the billing client and the last connection
        /// </summary>
        private void CleanupAfterDisconnect()
        {
            // After this, CheckAllSubscriptionsOnlineAsync does nothing and
            // PurchaseSubscriptionAsync returns false until the next connect.
            isConnected = false;

            billingClient?.Dispose();
            billingClient = null;
        }

        /// <summary>
        /// Verify the purchase for the specifics SKUs using the web server
        /// </summary>
        /// <param name="purchase">The purchase result</param>
        /// <returns>The purchase result</returns>
        private async Task<ReceiptVerificationResult> VerifyPurchaseAsync(Purchase purchase)
        {
            // The body is only the raw purchase token; the SKU travels in the query string.
            var content = new StringContent(purchase.PurchaseToken, Encoding.UTF8, "text/plain");

            try
            {
                using (var client = new HttpClient(new NativeMessageHandler()))
                using (var response = await client.PostAsync(ServerUrl.Of($"https://www.purchase-check.example/index.php?id=99&platform=android&sku={purchase.Skus.FirstOrDefault()}"), content))
                {
                    string responseString = await response.Content.ReadAsStringAsync();

                    // Non-JSON replies throw here and end in the catch as InternalError with a
                    // null Result.
                    JObject responseJson = JObject.Parse(responseString);

                    // A gz_error key marks a server-side failure. It is reported as InternalError,
                    // not Invalid.
                    if (responseJson == null || responseJson["gz_error"] != null)
                        return new ReceiptVerificationResult() { Status = ReceiptVerificationStatus.InternalError, Result = responseJson };


                    // Check for any issue with the data sign
                    var sign = responseJson["signature"]?.ToString();
                    // The whole response text is checked against its signature before its error
                    // field is read.
                    if (!VerifySignature(responseString, sign))
                        return new ReceiptVerificationResult() { Status = ReceiptVerificationStatus.InternalError, Result = responseJson };




                    // Check for error of the verification services
                    var error = responseJson["error"];

                    if (error != null)
                    {
                        // Codes 500 and 503 count as transient (InternalError). Any other code
                        // means the purchase is Invalid. Callers act only on Verified.
                        string[] internalCodeError = { "500", "503" };

                        if (internalCodeError.Contains(error["code"].ToString()))

                            return new ReceiptVerificationResult() { Status = ReceiptVerificationStatus.InternalError, Result = responseJson };

                        return new ReceiptVerificationResult() { Status = ReceiptVerificationStatus.Invalid, Result = responseJson };
                    }

                    return new ReceiptVerificationResult() { Status = ReceiptVerificationStatus.Verified, Result = responseJson };
                }
            }
            catch (Exception)
            {
                return new ReceiptVerificationResult() { Status = ReceiptVerificationStatus.InternalError, Result = null };
            }
        }

        /// <summary>
        /// Device listener of the BillingClient for any change in Google Play
        /// </summary>
        private class SubscriptionListener : Java.Lang.Object, IPurchasesUpdatedListener
        {
            public event Action<BillingResult, IList<Purchase>> PurchasesUpdated;

            /// <summary>
            /// Called by the billing library. Both arguments are forwarded unchanged, and purchases
            /// may be null.
            /// </summary>
            public void OnPurchasesUpdated(BillingResult billingResult, IList<Purchase> purchases)
            {
                PurchasesUpdated?.Invoke(billingResult, purchases);
            }
        }

        #endregion
    }
}
