/*
 * Row shape for one run of a scheduled process: the scheduler id with the filter, args and query
 * used, start and finish times, total, current and successful item counts, and state and result
 * codes. It also holds notes, a link and insert audit fields, and every column but PexId is
 * optional.
 */
using System;

namespace ESPORT.Data.Scheduler
{
    public class ProcessExecution
    {
        public int PexId { get; set; }
        public int? PexPshid { get; set; }
        public string PexPshfilterphrase { get; set; }
        public string PexPshargs { get; set; }
        public string PexPshquery { get; set; }
        public DateTime? PexStart { get; set; }
        public DateTime? PexFinish { get; set; }
        public int? PexNitems { get; set; }
        public int? PexCurrentitem { get; set; }
        public short? PexState { get; set; }
        public short? PexResult { get; set; }
        public int? PexNitemsok { get; set; }
        public string PexObs { get; set; }
        public string PexLink { get; set; }
        public string PexOpinserted { get; set; }
        public DateTime? PexDtinserted { get; set; }

        /// <summary>
        /// The owning scheduler. It is virtual so a derived proxy can override it, and PexPshid
        /// holds the same scheduler's id as a plain value.
        /// </summary>
        public virtual ProcessScheduler PexPsh { get; set; }
    }
}
