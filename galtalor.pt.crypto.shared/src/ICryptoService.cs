/*
 * Supplies an ICryptoProvider built from a caller-supplied key string.
 */
namespace galtalor.pt.crypto.shared
{
    public interface ICryptoService
    {
        ICryptoProvider GetCriptoProvider(string key);
    }
}
