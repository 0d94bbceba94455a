using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace galtalor.pt.secure
{
    public class HashCoder
    {
        /// <summary>
        /// Characters are chosen by hash byte modulo the length of this string.
        /// </summary>
        private const string ALPHABET = "0A1B2C3D4E5F6G7H8I9JKLMNOPQRSTUVWXUZ";
        #region STATIC FUNCTIONS

        /// <summary>
        /// Hashes the license string for a given customer (vatno) and product (productCode).
        /// Use FormattedHash to hash any given text.
        /// </summary>
        /// <param name="countryCode">The eu country code.</param>
        /// <param name="vatNo">The customer vat number.</param>
        /// <param name="productCode">The product code.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="blockSize">Size of the block.</param>
        /// <param name="numBlocks">The number blocks.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">
        /// Parameter blockSize cannot be less than 1
        /// </exception>
        public static string HashLicense(string countryCode, string vatNo, string productCode, string separator = @"-", int blockSize = 5, int numBlocks = 5)
        {
            if (blockSize <= 0)
            {
                throw new ArgumentException("Parameter blockSize cannot be less than 1");
            }
            if (blockSize <= 0)
            {
                throw new ArgumentException("Parameter numBlocks cannot be less than 1");
            }
            // The three parts are joined with no delimiter before hashing.
            var textToHash = string.Concat(countryCode,vatNo,productCode);
            return FormattedHash(textToHash, separator, blockSize, numBlocks);
        }

        public static string HashPassword(string password, int length = 40)
        {
            var strAlfa = GetASCIAlphabet();
            // Length is clamped to 40..256. SHA-256 gives 32 bytes, so from index 32 on the
            // characters repeat, e.g. result[32] equals result[0].
            length = Math.Min(Math.Max(length, 40), 256);

            byte[] bytes = Encoding.UTF8.GetBytes(password);
            SHA256Managed sHA256Managed = new SHA256Managed();
            byte[] hash = sHA256Managed.ComputeHash(bytes);
            var result = new char[length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = strAlfa[hash[i % hash.Length] % strAlfa.Length];
            }
            return new string(result);
        }

        public static string HashUserName(string username, int length = 20)
        {
            var strAlfa = GetASCIMinAlphabet();
            // Length is clamped to 20..36. Characters 32 to 35 repeat the first four.
            length = Math.Min(Math.Max(length, 20), 36);

            byte[] bytes = Encoding.UTF8.GetBytes(username);
            SHA256Managed sHA256Managed = new SHA256Managed();
            byte[] hash = sHA256Managed.ComputeHash(bytes);
            var result = new char[length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = strAlfa[hash[i % hash.Length] % strAlfa.Length];
            }
            return new string(result);
        }

        /// <summary>
        /// 43 consecutive characters from '0' (48) through 'Z' (90). This includes ':' to '@'
        /// between the digits and the letters.
        /// </summary>
        internal static string GetASCIMinAlphabet()
        {
            var strAlfa = new char[43];
            var start = 48; //start at 0 (48)
            for (int i = 0; i < strAlfa.Length; i++)
            {
                strAlfa[i] = (char)(start + i);
            }

            return new string(strAlfa);
        }

        /// <summary>
        /// 94 characters from '!' (33) to '~' (126), less backslash and double quote, which leaves
        /// 92.
        /// </summary>
        internal static string GetASCIAlphabet()
        {
            var strAlfa = new char[94];
            var start = 33; //start at ! (33) - all printable chars except space
            for (int i = 0; i < strAlfa.Length; i++)
            {
                strAlfa[i] = (char)(start + i);
            }

            return new string(strAlfa).Replace("\\", "").Replace("\"", "");
        }

        #endregion

        /// <summary>
        /// Format a hashed text using the separator symbol.
        /// Useful for serial keys and license generation.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="separator">The separator.</param>
        /// <param name="blockSize">Size of the block.</param>
        /// <param name="numBlocks">The number blocks.</param>
        /// <returns></returns>
        public static string FormattedHash(string text, string separator = @"-"
            , int blockSize = 5, int numBlocks = 5)
        {
            // With the defaults, 25 hash characters in five blocks of five give 29 characters
            // including the separators.
            var chunks = Split(HashString(text, blockSize * numBlocks), blockSize);
            return string.Join(separator, chunks);
        }
        /// <summary>
        /// Creates a deterministic hash based on the input string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="hashLength">Lenth of the resulting hash string.</param>
        /// <returns></returns>
        public static string HashString(string text, int hashLength = 25)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            SHA256Managed sHA256Managed = new SHA256Managed();
            byte[] hash = sHA256Managed.ComputeHash(bytes);
            var result = new char[hashLength];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = ALPHABET[hash[i % hash.Length] % ALPHABET.Length];
            }
            return new string(result);
        }

        #region HELPER FUNCTIONS

        public static IEnumerable<string> Split(string str, int blockSize)
        {
            // Integer division drops a trailing partial block, e.g. 12 characters with blockSize 5
            // give two blocks. blockSize 0 throws DivideByZeroException.
            return Enumerable.Range(0, str.Length / blockSize).Select(i => str.Substring(i * blockSize, blockSize));
        }

        #endregion



    }
}
