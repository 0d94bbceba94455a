/*
 * Describes a job's mutable progress: its JobState, item counts that stay null until known,
 * comments, a link and a JobResult.
 */
using ESPORT.Interfaces.Enums;

namespace ESPORT.Interfaces.Scheduler
{
    public interface IJobStatus
    {
        JobState State { get; set; }
        int? Items { get; set; }
        int? ItemsOk { get; set; }
        int? CurrentItem { get; set; }
        string Comments { get; set; }
        string Link { get; set; }
        JobResult Result { get; set; }
    }
}
