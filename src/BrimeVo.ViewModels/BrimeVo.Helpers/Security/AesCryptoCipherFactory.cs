/*
 * Turns two hex constants into key and IV bytes for each cipher that CreateKmlCipher returns. The
 * nested cipher decrypts a whole buffer per call on a thread-pool task, using a fresh Aes instance
 * that it disposes afterwards, so calls share no mutable state.
 */
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace BrimeVo.Helpers.Security
{
    /// <summary>
    /// Die Chiffre der App: die KML-Dateien der Zonen sind mit AES-256-CBC (PKCS#7) verschlüsselt.
    /// </summary>
    public class AesCryptoCipherFactory : ICryptoCipherFactory
    {
        private const string KmlKey = "28d1c0975d210a8b3201093673a5553c0cd87009b03386d461fd0e43b079382a";
        private const string KmlIv = "d8fa805fc01c1a21582976dd053fc4a1";

        public ICryptoCipher CreateKmlCipher()
        {
            return new AesCryptoCipher(Convert.FromHexString(KmlKey), Convert.FromHexString(KmlIv));
        }

        private class AesCryptoCipher : ICryptoCipher
        {
            private readonly byte[] key;
            private readonly byte[] iv;

            public AesCryptoCipher(byte[] key, byte[] iv)
            {
                this.key = key;
                this.iv = iv;
            }

            public Task<byte[]> DecryptAsync(byte[] encrypted)
            {
                return Task.Run(() =>
                {
                    using (var aes = Aes.Create())
                    {
                        aes.Key = key;
                        // DecryptCbc removes PKCS#7 padding; input it cannot decrypt faults the
                        // returned task with a CryptographicException.
                        return aes.DecryptCbc(encrypted, iv);
                    }
                });
            }
        }
    }
}
