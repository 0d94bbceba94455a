/*
 * Encrypts text with an RSA key loaded from an XML key string, while both decrypt methods throw
 * NotSupportedException. Each constructor parses the key once into a cipher kept for the
 * instance's lifetime. Encrypt turns text into bytes with the encoding passed to the call, or with
 * the instance default when that is null. The default is UTF-8 unless a constructor supplies
 * another encoding. EncryptToBase64 passes its resolved encoding to Encrypt and Base64-encodes the
 * result.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace galtalor.pt.crypto.shared
{
    internal class PublicProvider : ICryptoProvider
    {
        private RSACryptoServiceProvider criptoProvider;
        private Encoding charEncoding = Encoding.UTF8;

        public PublicProvider(string key)
        {
            criptoProvider = CreateCipherForEncryption(key);
        }
        public PublicProvider(string key, Encoding encoding)
        {
            criptoProvider = CreateCipherForEncryption(key);
            this.charEncoding = encoding;
        }

        public byte[] Encrypt(string plainText, Encoding encoding = null)
        {
            encoding = encoding ?? charEncoding;
            byte[] input = encoding.GetBytes(plainText);
            // Passing false selects PKCS#1 v1.5 padding, so the encoded input may be at most the
            // key's byte length minus 11.
            return criptoProvider.Encrypt(input, false);
        }

        public string EncryptToBase64(string plainText, Encoding encoding = null)
        {
            encoding = encoding ?? charEncoding;
            return Convert.ToBase64String(Encrypt(plainText, encoding));
        }

        RSACryptoServiceProvider CreateCipherForEncryption(string key)
        {
            var cipher = new RSACryptoServiceProvider();
            cipher.FromXmlString(key);

            return cipher;
        }

        public string Decrypt(byte[] encriptedText, Encoding encoding = null)
        {
            throw new NotSupportedException();
        }

        public string DecryptFromBase64(string encriptedText, Encoding encoding = null)
        {
            throw new NotSupportedException();
        }
    }
}
