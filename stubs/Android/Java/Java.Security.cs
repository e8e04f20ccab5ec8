// Stand-in for java.security (KeyFactory, Signature) as bound by Xamarin.Android: real RSA verification with .NET.
using System;
using System.Security.Cryptography;
using Java.Security.Spec;

namespace Java.Security
{
    public interface IKey
    {
        string Algorithm { get; }
        string Format { get; }
        byte[] GetEncoded();
    }

    public interface IPublicKey : IKey { }

    public class GeneralSecurityException : Java.Lang.Exception
    {
        public GeneralSecurityException() { }
        public GeneralSecurityException(string message) : base(message) { }
    }

    public class NoSuchAlgorithmException : GeneralSecurityException
    {
        public NoSuchAlgorithmException(string message) : base(message) { }
    }

    public class InvalidKeyException : GeneralSecurityException
    {
        public InvalidKeyException(string message) : base(message) { }
    }

    public class SignatureException : GeneralSecurityException
    {
        public SignatureException(string message) : base(message) { }
    }

    sealed class RsaPublicKey : Java.Lang.Object, IPublicKey
    {
        readonly byte[] encoded;
        public RsaPublicKey(byte[] encoded) { this.encoded = encoded; }
        public string Algorithm => "RSA";
        public string Format => "X.509";
        public byte[] GetEncoded() => (byte[])encoded.Clone();
    }

    public class KeyFactory : Java.Lang.Object
    {
        KeyFactory() { }

        public static KeyFactory GetInstance(string algorithm)
        {
            // Only RSA is offered here; the Java runtime also has key factories for other
            // algorithms such as EC and DSA.
            if (!string.Equals(algorithm, "RSA", StringComparison.OrdinalIgnoreCase))
                throw new NoSuchAlgorithmException($"{algorithm} KeyFactory not available");
            return new KeyFactory();
        }

        public IPublicKey GeneratePublic(IKeySpec keySpec)
        {
            if (keySpec is not X509EncodedKeySpec x509)
                throw new InvalidKeySpecException("Only X509EncodedKeySpec supported for RSA public keys");
            try
            {
                using var rsa = RSA.Create();
                rsa.ImportSubjectPublicKeyInfo(x509.GetEncoded(), out _);
            }
            catch (CryptographicException e)
            {
                throw new InvalidKeySpecException("java.security.InvalidKeyException: " + e.Message);
            }
            return new RsaPublicKey(x509.GetEncoded());
        }
    }

    public class Signature : Java.Lang.Object
    {
        readonly HashAlgorithmName hash;
        byte[] key;
        readonly System.IO.MemoryStream data = new System.IO.MemoryStream();

        Signature(HashAlgorithmName hash) { this.hash = hash; }

        public static Signature GetInstance(string algorithm)
        {
            switch (algorithm?.ToUpperInvariant())
            {
                // Only SHA1withRSA is known to this stub, and it can only verify. Android's
                // Signature also offers others, for example SHA256withRSA, which here throw
                // NoSuchAlgorithmException.
                case "SHA1WITHRSA": return new Signature(HashAlgorithmName.SHA1);
                default: throw new NoSuchAlgorithmException($"{algorithm} Signature not available");
            }
        }

        public void InitVerify(IPublicKey publicKey)
        {
            if (publicKey == null || publicKey.Algorithm != "RSA")
                throw new InvalidKeyException("RSA public key expected");
            key = publicKey.GetEncoded();
            data.SetLength(0);
        }

        public void Update(byte[] input)
        {
            if (key == null) throw new SignatureException("object not initialized for verification");
            data.Write(input, 0, input.Length);
        }

        public bool Verify(byte[] signature)
        {
            if (key == null) throw new SignatureException("object not initialized for verification");
            try
            {
                using var rsa = RSA.Create();
                rsa.ImportSubjectPublicKeyInfo(key, out _);
                return rsa.VerifyData(data.ToArray(), signature, hash, RSASignaturePadding.Pkcs1);
            }
            catch (CryptographicException e)
            {
                throw new SignatureException(e.Message);
            }
            finally
            {
                data.SetLength(0);
            }
        }
    }
}

namespace Java.Security.Spec
{
    public interface IKeySpec { }

    public class InvalidKeySpecException : GeneralSecurityException
    {
        public InvalidKeySpecException(string message) : base(message) { }
    }

    public class X509EncodedKeySpec : Java.Lang.Object, IKeySpec
    {
        readonly byte[] encodedKey;
        public X509EncodedKeySpec(byte[] encodedKey) { this.encodedKey = (byte[])(encodedKey ?? throw new ArgumentNullException(nameof(encodedKey))).Clone(); }
        public byte[] GetEncoded() => (byte[])encodedKey.Clone();
        public string Format => "X.509";
    }
}
