/*
 * Serializable pairing of a day's display text with its integer index and DayOfWeek value, all
 * filled together by the constructor.
 */
using System;

namespace ESPORT.BLL
{
    [Serializable]
    public class WeekDaysTranslated
    {
        public string DayDesc { get; set; }
        public int DayIndex { get; set; }
        public DayOfWeek DayEnum { get; set; }

        public WeekDaysTranslated(string dayDesc, int dayIndex, DayOfWeek d)
        {
            DayDesc = dayDesc;
            DayIndex = dayIndex;
            DayEnum = d;
        }
    }
}
