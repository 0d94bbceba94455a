using System;
using System.Globalization;

namespace Shared.Utils
{
    public static class HexEncoding
    {
        /// <summary>
        /// Bytes of a hexadecimal text. Characters that are not hex digits are skipped and counted
        /// in discarded; an odd last digit is dropped and counted too.
        /// </summary>
        public static byte[] GetBytes(this string hexString, out int discarded)
        {
            discarded = 0;
            var hex = new System.Text.StringBuilder();
            foreach (char c in hexString)
            {
                if (Uri.IsHexDigit(c))
                    hex.Append(c);
                else
                    discarded++;
            }
            if (hex.Length % 2 != 0)
            {
                discarded++;
                hex.Length--;
            }

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.ToString(i * 2, 2), NumberStyles.HexNumber);
            return bytes;
        }
    }
}
