/*
 * Formats a DateTime as text in the pattern of Constants.SIBS_DATETIME_FORMAT.
 */
using System;

namespace Shared.Pagamentos.SIBS.Utils
{
    public static class DateTimeExtensions
    {
        public static string ToSIBSTimeStamp(this DateTime date)
        {
            return date.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz");
        }
    }
}
