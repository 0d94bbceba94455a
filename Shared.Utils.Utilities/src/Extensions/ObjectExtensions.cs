/*
 * Extension helpers that test a value's type, plus one that drops later items whose key repeats in
 * a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Utils.Extensions
{
    public static class ObjectExtensions
    {
        public static bool IsDateTimeType(this object value)
        {
            return value is DateTime;
        }

        /// <summary>
        /// True when a null fits the static type T: reference types and Nullable&lt;&gt;.
        /// </summary>
        public static bool IsNullable<T>(this T value)
        {
            var type = typeof(T);
            // The static type T decides, not the value: an int boxed in an object variable gives
            // true, because T is then object.
            return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
        }

        public static bool IsNumericType(this object value)
        {
            // Throws on a null value. A boxed enum reports its underlying type's code and so
            // counts as numeric; char and bool do not.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The first item of each key, in order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> keySelector)
        {
            var seen = new HashSet<TKey>();
            // Lazy, with the set held in the closure: enumerating the same result a second time
            // yields nothing, because every key is already in the set.
            return source.Where(item => seen.Add(keySelector(item)));
        }
    }
}
