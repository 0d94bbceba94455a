/*
 * Progress arithmetic for looping jobs.
 */
using System;

namespace Shared.Utils.Utilities
{
    public class JobUtilities
    {
        public static int GetProgress(int i, int total, ref int percent, int factor = 10)
        {
            if (total == 0)
            {
                percent = 100;
                return 0;
            }

            // ReSharper disable once PossibleLossOfFraction
            factor = Math.Max(1, factor);
            // 100 / factor is integer division. With factor 10, i=7 of total=20 returns
            // floor(3.5)=3, and percent becomes 35.
            var percentJobExecution = (int)Math.Floor((100 / factor) * (double)i / total);
            percent = GetPercentage(i, total);

            return percentJobExecution;
        }

        public static int GetPercentage(int i, int total)
        {
            if (total == 0)
                return 100;

            return (int)Math.Min(Math.Round((double)(100 * i) / total), 100);
        }
    }


}
