using System.Globalization;

namespace ESPORT.BLLv3
{
    public static class DateExtensions
    {
        /// <summary>
        /// The Portuguese name of a month number (1 to 12), as the messages shown to members spell it.
        /// </summary>
        public static string GetPTMonthString(this int month)
        {
            return CultureInfo.GetCultureInfo("pt-PT").DateTimeFormat.GetMonthName(month);
        }
    }
}
