/*
 * Declares text encryption and decryption that take a caller-chosen character encoding, with
 * raw-byte and Base64 forms of each.
 */
using System.Text;

namespace galtalor.pt.crypto.shared
{
    public interface ICryptoProvider
    {
        byte[] Encrypt(string plainText, Encoding encoding);

        string EncryptToBase64(string plainText, Encoding encoding);
        
        string Decrypt(byte[] encriptedText, Encoding encoding);

        string DecryptFromBase64(string encriptedText, Encoding encoding);
    }
}
