using System;
using System.Linq;

namespace Shared.Utils.Utilities
{
    public static class FieldValidationUtilities
    {
        public static bool IsValidMail(string email)
        {
            return StringUtilities.IsValidEmail(email);
        }

        /// <summary>
        /// Portuguese NIF: nine digits, the last one the mod 11 check digit of the first eight.
        /// </summary>
        public static bool IsValidNIF(string nif)
        {
            if (nif == null || nif.Length != 9 || !nif.All(char.IsDigit))
                return false;

            int sum = 0;
            for (int i = 0; i < 8; i++)
                sum += (nif[i] - '0') * (9 - i);
            int check = 11 - sum % 11;
            if (check >= 10)
                check = 0;
            return nif[8] - '0' == check;
        }

        /// <summary>
        /// The check digit applies to Portugal (or no country given); numbers of other countries
        /// only need to be filled.
        /// </summary>
        public static bool IsValidNIF(string country, string nif)
        {
            if (string.IsNullOrWhiteSpace(country) || country.Trim().Equals("PT", StringComparison.OrdinalIgnoreCase))
                return IsValidNIF(nif);
            return !string.IsNullOrWhiteSpace(nif);
        }
    }
}
