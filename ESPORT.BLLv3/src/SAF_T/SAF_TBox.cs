/*
 * Holds one fiscal year's reporting period and its options: the year and dates are fixed when
 * built, while the send flags and credentials are set by callers.
 */
using System;

namespace ESPORT.BLLv3.SAF_T
{
    public class SAF_TBox
    {
        public SAF_TBox(int year, DateTime from, DateTime to)
        {
            this.FiscalYear = year;
            this.StartDate = from;
            this.EndDate = to;
            // Drops the time and moves one day on, so an end at 15:30 gives midnight at the start
            // of the next day.
            this.UntilDate = to.AddDays(1).Date;
        }
        public int FiscalYear { get; private set; }
        public DateTime StartDate { get; private set; }
        public DateTime EndDate { get; private set; }
        public DateTime UntilDate { get; private set; }
        public bool AutoSend { get; set; }
        public bool ToProcess { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }

    }
}
