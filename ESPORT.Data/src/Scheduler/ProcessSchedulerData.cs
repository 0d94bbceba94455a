/*
 * Scheduler request and response: the request selects by a nullable Id or a Filter, has flags
 * asking for the next email or the next id, and can carry one scheduler and one execution row. The
 * response returns NextId with scheduler and execution sequences.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Scheduler
{
    public class ProcessSchedulerRequest
    {
        public int? Id { get; set; }
        public string Filter { get; set; }
        public bool GetNextEmail { get; set; }
        public bool GetNextId { get; set; }
        public ProcessScheduler Process { get; set; }

        public ProcessExecution Task { get; set; }

     }

    public class ProcessSchedulerResponse : BaseResponse
    {
        public int NextId { get; set; }
        public IEnumerable<ProcessScheduler> ScheduledProcesses { get; set; }
        public IEnumerable<ProcessExecution> RuningJobs { get; set; }

     }
}
