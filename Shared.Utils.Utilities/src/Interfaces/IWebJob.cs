using System;

namespace Shared.Utils.Interfaces
{
    /// <summary>
    /// A scheduled background job: set up with SetJob, started and stopped, rescheduled with
    /// UpdateJob; ScheduleJob runs it and hands it to the callback when it completes.
    /// </summary>
    public interface IWebJob
    {
        string Name { get; }
        int ID { get; }
        DateTime? StartAt { get; }
        object ObjectState { get; }
        string Description { get; }
        string ExecutionTime { get; }
        bool IsActive { get; }
        bool Running { get; }
        string ConnectionString { get; }

        void SetJob(TimeSpan interval, TimeSpan? startPoint, string operatorId);
        void StartJob();
        void StopJob();
        bool UpdateJob(TimeSpan startPoint);
        void ScheduleJob(Func<IWebJob, bool> completeJobCallback);
    }
}
