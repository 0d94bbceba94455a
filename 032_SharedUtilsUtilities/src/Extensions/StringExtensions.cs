using System;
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
    }
}
