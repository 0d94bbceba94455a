/*
 * Carries inputs for a scheduled run; only ProcessId is settable through this interface, and the
 * rest are read-only.
 */
using System;

namespace ESPORT.Interfaces.Scheduler
{
    public interface ISchedulerParams
    {
        int? ProcessId { get; set; }
        Guid? UserId { get; }
        bool IsMulti { get; }
        int SingleId { get; }
        DateTimeOffset StartAtUtc { get; }
        string[] Args { get; }
    }
}
