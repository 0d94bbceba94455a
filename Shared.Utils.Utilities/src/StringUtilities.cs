using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Shared.Utils.Utilities
{
    public static class StringUtilities
    {
        public static bool IsValidEmail(this string email)
        {
            return !string.IsNullOrWhiteSpace(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Nine to fifteen digits, optionally after + or 00.
        /// </summary>
        public static bool IsValidPhone(this string phone)
        {
            return !string.IsNullOrWhiteSpace(phone) && Regex.IsMatch(phone.Replace(" ", ""), @"^(\+|00)?\d{9,15}$");
        }

        /// <summary>
        /// Portuguese mobile number (nine digits starting with 9), optionally after 351, +351 or 00351.
        /// </summary>
        public static bool IsMBWayMobileNumber(string phone)
        {
            return !string.IsNullOrWhiteSpace(phone) && Regex.IsMatch(phone.Replace(" ", ""), @"^((\+|00)?351#?)?9\d{8}$");
        }

        /// <summary>
        /// The last length characters, or the whole text when it is shorter.
        /// </summary>
        public static string GetLast(this string text, int length)
        {
            return text.Length <= length ? text : text.Substring(text.Length - length);
        }

        /// <summary>
        /// "Ana Maria Silva Santos" gives "Ana Santos"; a single name is returned alone.
        /// </summary>
        public static string GetFirstAndLastName(string name)
        {
            var names = (name ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return names.Length > 1 ? names.First() + " " + names.Last() : names.FirstOrDefault();
        }

        /// <summary>
        /// The value of a "key=value" pair; null when there is no pair.
        /// </summary>
        public static string GetValueFromPair(string pair)
        {
            var index = pair?.IndexOf('=') ?? -1;
            return index < 0 ? null : pair.Substring(index + 1);
        }

        /// <summary>
        /// Cuts the text to maxLength characters and ends it with "..." when it is longer.
        /// </summary>
        public static string AddElipsis(string text, int maxLength)
        {
            return text == null || text.Length <= maxLength ? text : text.Substring(0, maxLength) + "...";
        }

        /// <summary>
        /// Keeps only letters and digits.
        /// </summary>
        public static string RemoveSpecialCharacters(this string text)
        {
            return text == null ? null : Regex.Replace(text, "[^a-zA-Z0-9]", string.Empty);
        }

        /// <summary>
        /// IBAN check (ISO 13616): the first four characters moved to the end, letters as 10..35,
        /// the number modulo 97 must be 1.
        /// </summary>
        public static bool ValidateIBAN(string iban)
        {
            if (string.IsNullOrWhiteSpace(iban))
                return false;
            iban = iban.Replace(" ", "").ToUpperInvariant();
            if (iban.Length < 15 || iban.Length > 34 || !iban.All(char.IsLetterOrDigit))
                return false;

            var rearranged = iban.Substring(4) + iban.Substring(0, 4);
            var digits = string.Concat(rearranged.Select(c => char.IsDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()));
            return digits.Aggregate(0, (mod, d) => (mod * 10 + d - '0') % 97) == 1;
        }
    }
}
