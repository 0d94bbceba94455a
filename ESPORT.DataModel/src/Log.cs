/*
 * A flat log record with a numeric key, a timestamp, text for level, logger, category, operation
 * and message, before and after data strings, and export details.
 */
using System;

namespace ESPORT.DataModel
{
    public class Log
    {
        public int LogId { get; set; }
        public DateTime Timestamp { get; set; }
        public string Level { get; set; }
        public string LoggerName { get; set; }
        public string Category { get; set; }
        public string Operation { get; set; }
        public string Message { get; set; }
        public string OperatorID { get; set; }
        public string PersonID { get; set; }
        public string OriginalData { get; set; }
        public string ActualData { get; set; }
        /// <summary>
        /// Both flags are nullable, so a record can leave them unset, which is a third state apart
        /// from false.
        /// </summary>
        public bool? PrivateData { get; set; }
        public bool? CanExport { get; set; }
        public string ExportedTo { get; set; }
    }
}
