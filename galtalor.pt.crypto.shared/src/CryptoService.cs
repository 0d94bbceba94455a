/*
 * Each call returns a new PublicProvider built from the given key.
 */
namespace galtalor.pt.crypto.shared
{
    public class CryptoService : ICryptoService
    {
        public ICryptoProvider GetCriptoProvider(string key)
        {
            return new PublicProvider(key);
        }
    }
}
