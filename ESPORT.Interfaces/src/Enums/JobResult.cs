/*
 * Outcome of a job run, stored as a short. Unknown is 0, the default value.
 */
namespace ESPORT.Interfaces.Enums
{
    public enum JobResult : short
    {
        Unknown,
        Succeded,
        Failed,
        Canceled,
    }
}
