/*
 * Converts DateTime values to and from JSON date strings with Json.NET. When parsing fails, the
 * error is swallowed and a default value is returned.
 */
using Newtonsoft.Json;
using System;

namespace ESPORT.COM
{
    public static class DateUtils
    {
        public static string ToJsonDate(DateTime value)
        {
            return JsonConvert.SerializeObject(value);
        }
        public static DateTime FromJsonDate(string value)
        {
            // If deserialization throws, this default (DateTime.MinValue) is returned instead.
            DateTime ret = new DateTime();
            try
            {
                ret = JsonConvert.DeserializeObject<DateTime>(value);
            }
            catch (Exception)
            {
            }
            return ret;
        }
        public static DateTime? FromJsonNullableDate(string value)
        {
            DateTime? ret = null;
            // Blank input returns null without any parsing, and a parse failure also leaves the
            // result null.
            if (string.IsNullOrWhiteSpace(value) == false)
            {
                try
                {
                    ret = JsonConvert.DeserializeObject<DateTime>(value);
                }
                catch (Exception)
                {
                }
            }
            return ret;
        }
    }
}
