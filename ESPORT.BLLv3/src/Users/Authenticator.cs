/*
 * Computes six-digit time-based codes from a hash of the time step and an optional modifier, and
 * hashes and checks passwords with PBKDF2 in a fixed 49-byte layout. The helpers share no state;
 * the caller supplies the keyed hash algorithm for codes and the stored base64 string for checks.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace ESPORT.BLLv3.Users
{
    /// <summary>
    /// Time-based one-time codes (RFC 6238, six digits) for Users.VerifyAuthenticatorCode.
    /// </summary>
    internal static class AuthenticationService
    {
        public static int ComputeTotp(HashAlgorithm hashAlgorithm, ulong timestepNumber, string modifier)
        {
            // The step number is hashed as 8 bytes, most significant first, followed by the modifier when given.
            var timestepAsBytes = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((long)timestepNumber));
            // A null modifier adds no bytes, so the hashed input is just the 8 step bytes.
            var modifierBytes = modifier == null ? new byte[0] : Encoding.UTF8.GetBytes(modifier);
            var input = new byte[timestepAsBytes.Length + modifierBytes.Length];
            Buffer.BlockCopy(timestepAsBytes, 0, input, 0, timestepAsBytes.Length);
            Buffer.BlockCopy(modifierBytes, 0, input, timestepAsBytes.Length, modifierBytes.Length);
            var hash = hashAlgorithm.ComputeHash(input);

            // Dynamic truncation (RFC 4226).
            var offset = hash[hash.Length - 1] & 0xf;
            // offset is 0 to 15 and four bytes are read from it, so the hash needs at least 19
            // bytes, which SHA-1's 20 provide; masking with 0x7f keeps the 31-bit value
            // non-negative.
            var binaryCode = (hash[offset] & 0x7f) << 24 | (hash[offset + 1] & 0xff) << 16 | (hash[offset + 2] & 0xff) << 8 | (hash[offset + 3] & 0xff);
            // The remainder gives six digits as an int, so a code written 012345 comes back as
            // 12345.
            return binaryCode % 1000000;
        }
    }

    /// <summary>
    /// Password hashes for Users.PasswordHash: PBKDF2 (HMAC-SHA1, 1000 iterations) with a 16-byte salt,
    /// stored as base64 of a format byte 0, the salt and the 32-byte key.
    /// </summary>
    internal static class CryptoHelper
    {
        private const int SaltSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 1000;

        public static string HashPassword(string password)
        {
            // Given a size, Rfc2898DeriveBytes makes a random salt, read back through Salt; byte 0
            // of output stays 0 as the format marker.
            using (var deriveBytes = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
            {
                var output = new byte[1 + SaltSize + KeySize];
                Buffer.BlockCopy(deriveBytes.Salt, 0, output, 1, SaltSize);
                Buffer.BlockCopy(deriveBytes.GetBytes(KeySize), 0, output, 1 + SaltSize, KeySize);
                return Convert.ToBase64String(output);
            }
        }

        public static bool VerifyHashedPassword(string hashedPassword, string password)
        {
            if (hashedPassword == null || password == null)
                return false;
            byte[] stored;
            try { stored = Convert.FromBase64String(hashedPassword); }
            catch (FormatException) { return false; }
            // Only the 49-byte layout with format byte 0 is accepted; bad base64 or null input
            // returns false rather than throwing.
            if (stored.Length != 1 + SaltSize + KeySize || stored[0] != 0)
                return false;
            var salt = new byte[SaltSize];
            Buffer.BlockCopy(stored, 1, salt, 0, SaltSize);
            using (var deriveBytes = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                var key = deriveBytes.GetBytes(KeySize);
                // Every byte is compared and the differences are ORed, so the loop runs the same
                // length wherever a byte differs.
                var diff = 0;
                for (int i = 0; i < KeySize; i++)
                    diff |= key[i] ^ stored[1 + SaltSize + i];
                return diff == 0;
            }
        }
    }
}
