/*
 * Stages of a job, stored as a short. Unknown is 0, the value an unset field holds.
 */
namespace ESPORT.Interfaces.Enums
{
    public enum JobState : short
    {
        Unknown,

        Scheduled,

        Started,

        Running,

        Canceled,

        Completed,
    }
}
