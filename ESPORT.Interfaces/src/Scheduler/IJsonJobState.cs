/*
 * Shapes job progress as lowercase-named fields, with the start date, progress and state held as
 * text rather than typed values.
 */
using System;

namespace ESPORT.Interfaces.Scheduler
{
    public interface IJsonJobState
    {
        string id { get; set; }
        Guid? userid { get; set; }
        short handler { get; set; }
        string startDate { get; set; }
        short percent { get; set; }
        string progress { get; set; }
        string state { get; set; }
        string link { get; set; }
    }
}
