/*
 * Wraps an RSACryptoServiceProvider that is loaded once from an XML key string and turns text into
 * RSA ciphertext and back, with Base64 variants. Each method uses the instance encoding when it is
 * passed null. That encoding is UTF-8 unless the second constructor supplied another.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace galtalor.pt.crypto.KeyStore
{
	public class PrivateProvider : shared.ICryptoProvider
	{
		private RSACryptoServiceProvider criptoProvider;
		private Encoding charEncoding = Encoding.UTF8;

		public PrivateProvider(string key)
		{
			this.criptoProvider = CreateCipherForEncryption(key);
		}

		public PrivateProvider(string key,Encoding encoding)
		{
			this.criptoProvider = CreateCipherForEncryption(key);
			this.charEncoding = encoding;
		}

		public RSACryptoServiceProvider CreateCipherForEncryption(string key = null)
		{
			// A null key loads the private key from Keys. A constructor given null gets that key
			// as well.
			key = key ?? Keys.GetKey(KeyType.Private);

			RSACryptoServiceProvider csp = new RSACryptoServiceProvider();
			csp.FromXmlString(key);
			return csp;
		}

		public byte[] Encrypt(string plainText,Encoding encoding)
		{
			encoding = encoding ?? this.charEncoding;
			var dataToEncrypt = encoding.GetBytes(plainText);
			// The false flag selects PKCS#1 v1.5 padding, so the encoded text must fit in the
			// modulus minus 11 bytes; for example, a 2048-bit key takes at most 245 bytes.
			return this.criptoProvider.Encrypt(dataToEncrypt, false);
		}

		public string EncryptToBase64(string plainText, Encoding encoding)
		{
			encoding = encoding ?? this.charEncoding;
			return Convert.ToBase64String(this.Encrypt(plainText,encoding));
		}

		public string Decrypt(byte[] encriptedText, Encoding encoding)
		{
			encoding = encoding ?? this.charEncoding;
			// Needs a key that holds private parameters and ciphertext made with the same padding
			// mode; otherwise the library throws a CryptographicException.
			var decryptedData = this.criptoProvider.Decrypt(encriptedText, false);
			return encoding.GetString(decryptedData);
		}

		public string DecryptFromBase64(string encriptedText, Encoding encoding)
		{
			encoding = encoding ?? this.charEncoding;
			return this.Decrypt(Convert.FromBase64String(encriptedText),encoding);
		}
	}
}
