using System;
using System.Globalization;

namespace Shared.Utils.Utilities
{
    /// <summary>
    /// Date texts for descriptions. The formatting methods read date.Value, so a null date throws.
    /// </summary>
    public static class DateUtilities
    {
        public static string DayMonth(DateTime? date)
        {
            return date.Value.ToString("dd/MM");
        }

        public static string DayMonthYear(DateTime? date)
        {
            return date.Value.ToString("dd/MM/yyyy");
        }

        public static string MonthYear(DateTime? date)
        {
            return date.Value.ToString("MM/yyyy");
        }

        public static string MonthAndYear(DateTime? date)
        {
            return date.Value.ToString("MMMM yyyy");
        }

        public static string MonthAndYear(this DateTime date)
        {
            return date.ToString("MMMM yyyy");
        }

        public static string ShortDate(DateTime? date)
        {
            return date.Value.ToShortDateString();
        }

        /// <summary>
        /// Whole months between the months of the two dates: March to May gives 2.
        /// </summary>
        public static int DifInMonths(DateTime startDate, DateTime endDate)
        {
            return (endDate.Year - startDate.Year) * 12 + endDate.Month - startDate.Month;
        }

        public static int? DifInMonths(DateTime? startDate, DateTime? endDate)
        {
            if (startDate == null || endDate == null)
                return null;
            return DifInMonths(startDate.Value, endDate.Value);
        }

        /// <summary>
        /// First day of the month that is monthsNext months after the month of date.
        /// </summary>
        public static DateTime FirstDayOfMonth(int monthsNext, DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1).AddMonths(monthsNext);
        }

        /// <summary>
        /// Last day of the month that is monthsNext months after the month of date.
        /// </summary>
        public static DateTime LastDayOfMonth(int monthsNext, DateTime date)
        {
            return FirstDayOfMonth(monthsNext + 1, date).AddDays(-1);
        }

        public static DateTime ToEndOfMonth(this DateTime date)
        {
            return LastDayOfMonth(0, date);
        }

        /// <summary>
        /// The date of the week's first day (startOfWeek) on or before date.
        /// </summary>
        public static DateTime StartOfWeek(this DateTime date, DayOfWeek startOfWeek)
        {
            return date.AddDays(-(((int)date.DayOfWeek - (int)startOfWeek + 7) % 7)).Date;
        }

        /// <summary>
        /// Age in whole years on the date at.
        /// </summary>
        public static int GetAge(this DateTime birthDate, DateTime at)
        {
            int age = at.Year - birthDate.Year;
            if (birthDate > at.AddYears(-age))
                age--;
            return age;
        }

        /// <summary>
        /// Reads day/month/year dates (Portuguese culture); null when the text is empty or not a date.
        /// </summary>
        public static DateTime? ParseDateFromString(string date)
        {
            DateTime result;
            if (DateTime.TryParse(date, new CultureInfo("pt-PT"), DateTimeStyles.None, out result))
                return result;
            return null;
        }
    }
}
