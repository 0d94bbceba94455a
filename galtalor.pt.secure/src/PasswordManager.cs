using System;
using System.Configuration;
using System.Security.Cryptography;
using galtalor.pt.crypto;
using galtalor.pt.crypto.shared;

namespace galtalor.pt.secure
{
    public class PasswordManager
    {

        /// <summary>
        ///     Generates a random password.
        /// </summary>
        /// <remarks>
        ///     The generated password will always be of size between 24 and maxLength (at most 48) characters
        /// </remarks>
        /// <param name="maxLength">
        ///     Max size of the password.
        /// </param>
        /// <returns>
        ///     Randomly generated password
        /// </returns>
        public static string GeneratePassword(int maxLength)
        {
            var minLength = 24;

            // Any value outside 24..48 becomes 48.
            if (maxLength < minLength || maxLength > 48)
            {
                maxLength = 48;
            }

            using (var rnd = new RNGCryptoServiceProvider())
            {
                // NextInt excludes max, so the length falls in [24, maxLength).
                int size = NextInt(rnd, minLength, maxLength);
                char[] chars = new char[size];
                var strAlfa = HashCoder.GetASCIAlphabet();
                for (int i = 0; i < size; i++)
                {
                    int idx = NextInt(rnd, 0, 91);
                    chars[i] = strAlfa[idx];
                }

                return new string(chars);
            }
        }

        /// <summary>
        /// Returns min when max &lt;= min. Otherwise the result is in [min, max), taken from 4
        /// random bytes modulo the range.
        /// </summary>
        private static int NextInt(RandomNumberGenerator rnd, int min, int max)
        {
            if (max <= min) return min;
            var buffer = new byte[4];
            rnd.GetBytes(buffer);
            return min + (int)(BitConverter.ToUInt32(buffer, 0) % (uint)(max - min));
        }

        /// <summary>
        /// Null or whitespace is returned unchanged. Any decryption failure also returns the input,
        /// so plain text passes through.
        /// </summary>
        public static string SafeDecrypt(string cipher)
        {
            var plain = cipher;
            if (!string.IsNullOrWhiteSpace(cipher))
            {
                try
                {
                    plain = Decrypt(cipher);
                }
                catch (Exception)
                {
                    //fails to decrypt - string is likely not encrypted
                    plain = cipher;
                }
            }

            return plain;
        }

        /// <summary>
        /// Null or whitespace and any encryption failure return the input unchanged.
        /// </summary>
        public static string SafeEncrypt(string plain)
        {
            var cipher = plain;

            if (!string.IsNullOrWhiteSpace(plain))
            {
                try
                {
                    cipher = Encrypt(plain);
                }
                catch (Exception)
                {
                    //fails to encrypt - string is likely already encrypted
                    cipher = plain;
                }
            }

            return cipher;
        }

        public static string Decrypt(string cipher)
        {
            // The UTF-16 encoding here must match Encrypt, or the decoded text will not
            // round-trip.
            var encoding = System.Text.Encoding.Unicode;
            ICryptoService cryptoService = new galtalor.pt.crypto.secured.CryptoService();
            return cryptoService.GetCriptoProvider(null).DecryptFromBase64(cipher, encoding);
        }

        /// <summary>
        /// Encrypts the text with the public key.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns>System.String.</returns>
        public static string Encrypt(string text)
        {
            var encoding = System.Text.Encoding.Unicode;
            ICryptoService cryptoService = new galtalor.pt.crypto.shared.CryptoService();
            // Encrypts with the public key from KeyStore. Decrypt passes no key to a different
            // CryptoService.
            var publicKey = crypto.KeyStore.Keys.GetPublicKey();
            return cryptoService.GetCriptoProvider(publicKey).EncryptToBase64(text, encoding);
        }

        /// <summary>
        /// Used to Add or Update an app setting in the executable's configuration file.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private static void AddUpdateAppSettings(string key, string value)
        {
            try
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = configFile.AppSettings.Settings;
                if (settings[key] == null)
                {
                    settings.Add(key, value);
                }
                else
                {
                    settings[key].Value = value;
                }
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
            }
            catch (ConfigurationErrorsException)
            {
                Console.WriteLine("Error writing app settings");
            }
        }
    }
}
