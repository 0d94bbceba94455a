/*
 * Inclusive range test for any type using the default comparer, so 5.IsBetween(1, 5) is true.
 */
using System.Collections.Generic;

namespace Shared.Utils.Utilities
{
    public static class NumberUtilities
    {
        public static bool IsBetween<T>(this T item, T start, T end)
        {
            return Comparer<T>.Default.Compare(item, start) >= 0
                && Comparer<T>.Default.Compare(item, end) <= 0;
        }


    }
}
