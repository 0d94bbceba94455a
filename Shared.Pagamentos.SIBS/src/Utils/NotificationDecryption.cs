using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using System.Linq;
using System.Text;

namespace Shared.Pagamentos.SIBS.Utils
{
    /// <summary>
    /// The gateway's notifications come AES-GCM encrypted: the body is the cipher text, the
    /// initialization vector and authentication tag come in headers, the key is the configured secret.
    /// </summary>
    public static class NotificationDecryption
    {
        public static string Decrypt(byte[] key, byte[] iv, byte[] cipherText, byte[] authTag)
        {
            var cipher = new GcmBlockCipher(new AesEngine());
            cipher.Init(false, new AeadParameters(new KeyParameter(key), authTag.Length * 8, iv));
            var input = cipherText.Concat(authTag).ToArray();
            var output = new byte[cipher.GetOutputSize(input.Length)];
            int len = cipher.ProcessBytes(input, 0, input.Length, output, 0);
            cipher.DoFinal(output, len);
            return Encoding.UTF8.GetString(output);
        }
    }
}
