/*
 * String-based contract: encryption takes invoice fields, a hash, a key size and a container name;
 * decryption takes those fields, a key and a signed string.
 */
namespace Galtalor.RSA
{
    public interface IAddInterface
    {
        string EncryptString(
          string InvoiceDate, string SystemEntryDate, string InvoiceNo, string GrossTotal, string hash, int dwKeySize, string keyContainerName);

        string DecryptString(
          string InvoiceDate, string SystemEntryDate, string InvoiceNo, string GrossTotal, string hash, string key, string _signedstring);
    }
}
