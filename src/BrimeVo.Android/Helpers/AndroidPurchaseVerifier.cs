/*
 * Checks Google Play purchase signatures on the device. Each of the three key constants is
 * XOR-transformed with its own value, and the results are joined and parsed as a Base64 X.509 RSA
 * public key. That key verifies a SHA1withRSA signature over the UTF-8 bytes of the signed data.
 * The answer comes back as an already completed task, so all work runs synchronously on the
 * caller's thread.
 */
using Plugin.InAppBilling;
using System;
using System.Text;
using System.Threading.Tasks;

namespace BrimeVo.Droid.Helpers
{
    public class AndroidPurchaseVerifier : IInAppBillingVerifyPurchase
    {
        private const string Key1 = "LHHCHk@OCfjpijhF8v1C@PDG@@NB@P9@LHHCBfJB@PD@n5rEQg5{s{NPUiOl3bvRf`np2oRF89bDMDyePULUBf9b8Wuxq8pdd.mVrKTYJd`vjJID4[`ImMmFcnx9t{Edsh0";
        private const string Key2 = "[V{n6UD0iC0zxuAZrId0aPNvP0qI41VvZnJCq7t@liPiG720ZR@67tLf6:)7Kqp5VkpaE;7MCIcOegZgwcZ-zZ@fa4HUmv[gF6jq7lmt;6CZXGO3))4ewCZZiuQoTmAlNSn";
        private const string Key3 = "SvbvbO:Te2vFDiRw(udY;DhR1;3D3swsmqbo301JWFI0OWtKd:qI:QJnH2JDgk@`5nKss5PeVVImqHo2jlTEzuZPM(F5DwSp0fg2AwOlei@mDPiV,g0GFiTAz6,tJGBRBA";

        private const string KeyFactoryAlgorithm = "RSA";
        private const string SignatureAlgorithm = "SHA1withRSA";

        public Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null)
        {
            // You can verify the receipt data on your server, integrate it in the APK or use the following code.
            // !!!NOTE!!! Server side verification is recommended: http://developer.android.com/training/in-app-billing/purchase-iab-products.html#Security

            // To get the public key:
            // 1. Sign into Google Play Developer Console (https://play.google.com/apps/publish/)
            // 2. Select your application
            // 3. On the left menu, under "Services & APIs" you'll find your application's Base64-encoded RSA public key

            // Transform the keys
            var Key1Normal = this.TransformString(Key1, 1);
            // Each part uses a different XOR value (1, 2, 3), so every part must be transformed
            // with its own number and joined in this order to form the key.
            var Key2Normal = this.TransformString(Key2, 2);
            var Key3Normal = this.TransformString(Key3, 3);

            return Task.FromResult(VerifyPurchase(Key1Normal + Key2Normal + Key3Normal, signedData, signature));
        }

        /// <summary>
        /// XORs every character with i, so applying it twice with the same i restores the input.
        /// For example, 'A' (0x41) with i = 1 gives '@' (0x40).
        /// </summary>
        protected string TransformString(string key, int i)
        {
            var arr = key.ToCharArray();
            for (var n = 0; n < arr.Length; n++)
            {
                arr[n] = (char)(arr[n] ^ i);
            }
            return new string(arr);
        }

        protected bool VerifyPurchase(string publicKey, string signedData, string signature)
        {
            // Null signed data and a null or empty signature return false before any key parsing.
            if (signedData == null)
            {
                return false;
            }

            if (string.IsNullOrEmpty(signature))
            {
                return false;
            }

            // This call throws instead of returning false, so a key that cannot be parsed
            // propagates out of VerifyPurchase.
            var key = GeneratePublicKey(publicKey);
            if (!Verify(key, signedData, signature))
            {
                return false;
            }
            return true;
        }

        protected Java.Security.IPublicKey GeneratePublicKey(string encodedPublicKey)
        {
            // Decodes the Base64 text to bytes and has the RSA key factory build an X.509 public
            // key. A missing RSA algorithm is rethrown wrapped in a RuntimeException. Any other
            // Java exception, such as bad Base64 or an invalid key spec, becomes an
            // IllegalArgumentException without its cause.
            try
            {
                var byteArr = Android.Util.Base64.Decode(encodedPublicKey, Android.Util.Base64Flags.Default);

                var keyFactory = Java.Security.KeyFactory.GetInstance(KeyFactoryAlgorithm);

                var x509 = new Java.Security.Spec.X509EncodedKeySpec(byteArr);

                return keyFactory.GeneratePublic(x509);
            }
            catch (Java.Security.NoSuchAlgorithmException e)
            {
                throw new Java.Lang.RuntimeException(e);
            }
            catch (Java.Lang.Exception)
            {
                throw new Java.Lang.IllegalArgumentException();
            }
        }

        protected bool Verify(Java.Security.IPublicKey publicKey, string signedData, string signature)
        {
            try
            {
                var sig = Java.Security.Signature.GetInstance(SignatureAlgorithm);

                sig.InitVerify(publicKey);

                sig.Update(Encoding.UTF8.GetBytes(signedData));

                // The signature arrives Base64-encoded and is decoded before checking. Any
                // exception in this block, including a malformed signature, ends in returning
                // false.
                if (!sig.Verify(Android.Util.Base64.Decode(signature, Android.Util.Base64Flags.Default)))
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
