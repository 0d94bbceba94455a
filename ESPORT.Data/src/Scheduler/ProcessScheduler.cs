/*
 * Row shape for a scheduled process definition: status and email flags, the app and its handler,
 * the email, sms and card ids, the filter phrase and columns, args and query, and schedule
 * settings (day type, day, hour, from/until window). It also holds the last execution time, the
 * next email time and audit fields, plus the collection of its runs.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.Data.Scheduler
{
    public class ProcessScheduler
    {
        /// <summary>
        /// Starts ProcessExecutions as an empty HashSet, so callers can add runs without a null
        /// check, although the public setter can still replace the set or set it to null.
        /// </summary>
        public ProcessScheduler()
        {
            ProcessExecutions = new HashSet<ProcessExecution>();
        }

        public int? PshId { get; set; }
        public bool PshStatus { get; set; }
        public bool PshIsEmail { get; set; }
        public string PshApp { get; set; }
        public short? PshAppType { get; set; }
        public int? PshPrpid { get; set; }
        public int? PshEmailid { get; set; }
        public int? PshSmsid { get; set; }
        public short? PshHandler { get; set; }
        public string PshFilterphrase { get; set; }
        public string PshFilterColumns { get; set; }
        public string PshArgs { get; set; }
        public string PshQuery { get; set; }
        public bool? PshScheduled { get; set; }
        public int? PshScheduledaytype { get; set; }
        public int? PshScheduleday { get; set; }
        public int? PshCardId { get; set; }
        public DateTime? PshSchedulehour { get; set; }
        public DateTime? PshScheduledfrom { get; set; }
        public DateTime? PshScheduleduntil { get; set; }
        public DateTime? PshLastexecution { get; set; }
        public Guid? PshOpinserted { get; set; }
        public DateTime? PshDtinserted { get; set; }
        public DateTime? PshNextEmail { get; set; }
        public Guid? PshOpmodified { get; set; }
        public DateTime? PshDtmodified { get; set; }

        public virtual ICollection<ProcessExecution> ProcessExecutions { get; set; }
    }
}
