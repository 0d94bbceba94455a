/*
 * Contract for a startup step. It can be checked, run with a version string and ordered, and it
 * reports its time taken and InitializeException errors.
 */
namespace ESPORT.Interfaces.Initialize
{
    using System.Collections.Generic;

    public interface IInitialize
    {
        int ElapsedTime { get; }
        int ExecutionOrder { get; }
        List<InitializeException> Errors { get; }

        void Check();

        void Execute(string version);
    }
}
