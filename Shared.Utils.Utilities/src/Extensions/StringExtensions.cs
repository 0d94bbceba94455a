using System;
using System.Linq;
using Shared.Utils.Utilities;

namespace Shared.Utils.Extensions
{
    public static class StringExtensions
    {
        public static bool Contains(this string source, string value, StringComparison comparison)
        {
            return source.IndexOf(value, comparison) >= 0;
        }

        public static string RemoveSpecialCharacters(this string text)
        {
            return StringUtilities.RemoveSpecialCharacters(text);
        }

        public static string RemoveWhitespace(this string text)
        {
            return new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// A valid NIF of a person: starts with 1, 2, 3 or 45.
        /// </summary>
        public static bool IsValidNIFIndividual(this string nif)
        {
            return FieldValidationUtilities.IsValidNIF(nif) && ("123".Contains(nif[0]) || nif.StartsWith("45"));
        }

        /// <summary>
        /// A valid NIF of a company or other body: starts with 5, 6, 7, 8 or 9 (but not 45).
        /// </summary>
        public static bool IsValidNIFEntity(this string nif)
        {
            return FieldValidationUtilities.IsValidNIF(nif) && "56789".Contains(nif[0]);
        }
    }
}
