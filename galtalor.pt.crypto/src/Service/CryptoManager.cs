/*
 * Gives callers a single ICryptoProvider that encrypts with a provider built from the public key
 * and decrypts with one built from the private key. The constructor reads both keys from Keys and
 * gets each provider from the service that matches its key type. Each method puts CharEncoding in
 * place of a null encoding and then hands the call to the right provider.
 */
using galtalor.pt.crypto.KeyStore;
using galtalor.pt.crypto.shared;
using galtalor.pt.crypto.secured;
using System;
using System.Text;

namespace galtalor.pt.crypto.Service
{
	public class CryptoManager : ICryptoProvider
	{
		public Encoding CharEncoding { get; private set; }
		public ICryptoProvider SharedProvider { get; private set; }
		public ICryptoProvider SecuredProvider { get; private set; }

		/// <summary>
		/// A null encoding becomes UTF-8, and the methods below use it whenever they are passed
		/// none.
		/// </summary>
		public CryptoManager(Encoding charEncoding = null)
		{
			this.CharEncoding = charEncoding ?? Encoding.UTF8;

			string publicKey = Keys.GetKey(KeyType.Public);
			this.SharedProvider = GetCryptoProvider(publicKey, KeyType.Public);
				
			string privateKey = Keys.GetKey(KeyType.Private);
			this.SecuredProvider = GetCryptoProvider(privateKey, KeyType.Private);
		}

		/// <summary>
		/// Public maps to shared.CryptoService and Private to secured.CryptoService. None throws
		/// ArgumentException, though the constructor only passes Public or Private.
		/// </summary>
		private ICryptoProvider GetCryptoProvider(string key, KeyType keyType)
		{
			ICryptoService service = null;
			if (keyType.Equals(KeyType.Private))
			{ 
				service = new secured.CryptoService();
			}
			else if(keyType.Equals(KeyType.Public))
			{
				service = new shared.CryptoService();
			}
			else
			{
				throw new ArgumentException("None KeyType is not accepted");
			}

			return service.GetCriptoProvider(key);			
		}

		public byte[] Encrypt(string plainText, Encoding encoding = null)
		{
			encoding = encoding ?? this.CharEncoding;
			// Decrypt can read this ciphertext back only if the public and private keys form a
			// matching pair.
			return this.SharedProvider.Encrypt(plainText, encoding);
		}

		public string EncryptToBase64(string plainText, Encoding encoding = null)
		{
			encoding = encoding ?? this.CharEncoding;
			return this.SharedProvider.EncryptToBase64(plainText, encoding);
		}

		public string Decrypt(byte[] encriptedText, Encoding encoding = null)
		{
			encoding = encoding ?? this.CharEncoding;
			return this.SecuredProvider.Decrypt(encriptedText, encoding);
		}

		public string DecryptFromBase64(string encriptedText, Encoding encoding = null)
		{
			encoding = encoding ?? this.CharEncoding;
			return this.SecuredProvider.DecryptFromBase64(encriptedText, encoding);
		}
	}
}
