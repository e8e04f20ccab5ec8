/*
 * Tests how subscriptions make a vehicle type available and when an online purchase check is
 * believed. The subscription manager comes from the service locator after the app start and is
 * cast to its Android form to reach its status updates and change counter. The purchase-check
 * tests answer the app from a local OwnServer and put a purchase into BillingStore. The finally
 * block empties BillingStore again, so later tests start with no purchase.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Android.BillingClient.Api;
using BrimeVo.Droid.Helpers;
using BrimeVo.Droid.Services;
using BrimeVo.Services;
using BrimeVo.ViewModels;
using CommonServiceLocator;
using Xunit;

namespace BrimeVo.Tests
{
    public class BillingTests
    {
        /// <summary>
        /// Vehicle type id of the camper, used both for the new vehicle and for the type selection.
        /// </summary>
        const int Wohnmobil = 9;
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets a freshly started app and
        /// the manager of that start.
        /// </summary>
        readonly Android.App.AndroidHost host = TestApp.StartWithDefaultVehicle();
        readonly AndroidSubscriptionManager abos = (AndroidSubscriptionManager)ServiceLocator.Current.GetInstance<SubscriptionManager>();

        [Fact]
        public void SubscriptionStatusMakesTheCamperAvailableUntilItLapses()
        {
            var camper = new FahrzeugViewModel { Name = "Camper", FahrzeugartId = Wohnmobil };
            var änderungen = abos.SubscriptionStatusChangeCount;

            // The subscription lapses 1.5 seconds from now. The loop below waits until that moment
            // has passed before the expiry check runs.
            var ablauf = DateTime.Now.AddMilliseconds(1500);
            abos.UpdateSubscriptionStatus("camper_subscription", new SubscriptionStatus { CurrentSubscriptionTier = "camper_subscription_monthly", LastPurchaseDate = DateTime.Now, ExpiresDate = ablauf });
            Assert.False(camper.NeedsSubscription);
            Assert.False(abos.IsSubscribed("bus_subscription"));
            Assert.Equal(FahrzeugartAvailability.Allowed, new FahrzeugartSelectionViewModel().IstFahrzeugartErlaubt(Wohnmobil));
            // Each status change raises the counter by one: once for this update, and once for the
            // lapse below.
            Assert.Equal(änderungen + 1, abos.SubscriptionStatusChangeCount);

            // Polls every 50 ms, so the wait ends soon after the expiry time.
            while (DateTime.Now <= ablauf)
                System.Threading.Thread.Sleep(50);
            abos.CheckForExpiredSubscriptions();
            Assert.True(abos.GetCurrentSubscriptionStatus("camper_subscription").HasExpired);
            Assert.True(camper.NeedsSubscription);
            Assert.Equal(änderungen + 2, abos.SubscriptionStatusChangeCount);
        }

        [Fact]
        public void PurchaseCheckAnswerIsTrustedOnlyWithItsSignature()
        {
            var jetzt = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            // The answer holds the salt where its signature goes, and its SHA-512 in hex is the
            // signature a valid answer carries. 30L keeps the arithmetic in long: 30 × 86,400,000
            // ms = 2,592,000,000, more than int holds.
            var antwort = $"{{\"startTimeMillis\":{jetzt},\"expiryTimeMillis\":{jetzt + 30L * 86400000},\"requestTimeMillis\":{jetzt},\"autoRenewing\":true,\"signature\":\"YOUR_RECEIPT_SALT\"}}";
            var signatur = Convert.ToHexString(SHA512.HashData(Encoding.UTF8.GetBytes(antwort)));
            BillingStore.AddPurchase(new Purchase("{}", "", new[] { "camper_subscription_monthly" }, "token-1", jetzt, PurchaseState.Purchased, true), BillingClient.SkuType.Subs);
            try
            {
                // Swaps the first hex digit for a different one ('0' becomes '1', anything else
                // becomes '0'). The signature is then always wrong by one character.
                using (new OwnServer((request, body) => (200, antwort.Replace("YOUR_RECEIPT_SALT", (signatur[0] == '0' ? "1" : "0") + signatur.Substring(1)))))
                    host.Call(async () => { await abos.CheckAllSubscriptionsOnlineAsync(); return true; });
                // An answer with a wrong signature leaves no subscription status at all.
                Assert.Null(abos.GetCurrentSubscriptionStatus("camper_subscription"));

                // the app's own check at its start, and the in-app purchases show the subscription bought
                Android.App.AndroidHost gestartet;
                // The app checks subscriptions itself during its start, so the server only has to
                // live until the start returns.
                using (new OwnServer((request, body) => (200, antwort.Replace("YOUR_RECEIPT_SALT", signatur))))
                    gestartet = TestApp.StartWithDefaultVehicle();
                gestartet.Execute("menu menu_inapp_kaeufe");
                // The bought monthly tier shows as checked and cannot be picked again, while the
                // quarterly one stays open.
                Assert.Contains("\"Wohnmobil (Monat)\" checked (disabled)", gestartet.Screen);
                Assert.Contains("\"Wohnmobil (Quartal)\" unchecked", gestartet.Screen);
            }
            finally
            {
                BillingStore.Clear();
            }
        }

        [Fact]
        public async Task PurchaseVerifierRefusesDataWhoseSignatureDoesNotVerify()
        {
            var signatur = Convert.ToBase64String(new byte[256]);
            // A 256-byte signature not made for this data must not verify.
            Assert.False(await new AndroidPurchaseVerifier().VerifyPurchase("{\"productId\":\"address_search_001\"}", signatur, "address_search_001", "GPA.1"));
        }

    }
}
