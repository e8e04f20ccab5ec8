using System.Threading.Tasks;

namespace BrimeVo.Helpers.Security
{
    public interface ICryptoCipherFactory
    {
        /// <summary>
        /// Der Schlüssel, mit dem die KML-Dateien der Zonen verschlüsselt sind.
        /// </summary>
        ICryptoCipher CreateKmlCipher();
    }

    /// <summary>
    /// Errors surface when the returned task is awaited, not when DecryptAsync is called.
    /// </summary>
    public interface ICryptoCipher
    {
        /// <exception cref="System.Security.Cryptography.CryptographicException">Die Daten lassen sich nicht entschlüsseln.</exception>
        Task<byte[]> DecryptAsync(byte[] encrypted);
    }
}
