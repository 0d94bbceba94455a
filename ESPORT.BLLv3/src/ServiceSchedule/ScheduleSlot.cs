/*
 * Holds a time range as two hour strings, FromHour and ToHour.
 */
namespace ESPORT.BLLv3.ServiceSchedule
{
    public class ScheduleSlot
    {
        public string FromHour { get; set; }
        public string ToHour { get; set; }
    }
}
