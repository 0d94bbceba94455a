/*
 * Builds a PrivateProvider from the given key; CryptoManager uses it for private keys.
 */
using galtalor.pt.crypto.KeyStore;
using galtalor.pt.crypto.shared;

namespace galtalor.pt.crypto.secured
{
	public class CryptoService : ICryptoService
	{
		public ICryptoProvider GetCriptoProvider(string key)
		{			
			return new PrivateProvider(key);
		}
	}
}
