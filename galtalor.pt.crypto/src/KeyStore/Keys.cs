/*
 * Stores two RSA keys as XML key strings and hands one out by key type. Callers choose the key
 * through the KeyType enum, and a type other than Public or Private gets an empty string.
 */
using galtalor.pt.crypto.shared;
using System;

namespace galtalor.pt.crypto.KeyStore
{
	public enum KeyType
	{
		None, Public, Private
	}

	public class Keys
	{
		/// <summary>
		/// Llave pública para cifrado (PRD)
		/// </summary>
		private const string RSA_KEY_FOR_ENCRIPTION = 
			@"<RSAKeyValue><Modulus>8UPRh1bxe2OnWtmQQiEC5hps+jhbL77gRV0xDXBZX8o0oVubrjwzT/ct+xVxcScKYrTyxPXNl8D4HR+MEPheHIju5bFOer1KYaihsl8mT8xM7I2WlwYzVd0M711T77NfKh2w77C22Tdfa2x9qJl9jMqWXdniATdy0DfjmBPtEwTQtX9ElxbeRRQIU/fyLt6hAVNfKYe/KlsQWnNpdBz/Cxt1aTJwy5FMLS/r39zj6rvRLanddOhMoi7BmSquqUwvAKFPpN6ftPSXqdmcmFcrt2pP1XnO/2+034fbJVJBrPjO9fRy3iFCKIF8vk4PYr1vYwTsXygPOf/OjLTYgmeC3w==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
		/// <summary>
		/// Llave privada para descifrado (PRD)
		/// </summary>
		private const string RSA_KEY_FOR_DECRIPTION =
			@"<RSAKeyValue>PRIVATE_RSA_KEY_PLACEHOLDER</RSAKeyValue>";

		/// <summary>
		/// Gives callers outside the assembly the public key only, because GetKey is internal.
		/// </summary>
		public static string GetPublicKey()
		{
			return GetKey(KeyType.Public);
		}

		internal static string GetKey(KeyType keyType)
		{
			// Starts as empty, so KeyType.None matches neither branch and returns an empty string
			// instead of throwing.
			string rsaKey = string.Empty;
			if(keyType.Equals(KeyType.Private))
			{
				rsaKey = RSA_KEY_FOR_DECRIPTION;
			}
			else if(keyType.Equals(KeyType.Public))
			{
				rsaKey = RSA_KEY_FOR_ENCRIPTION;
			}
			return rsaKey;
		}
	}
}
