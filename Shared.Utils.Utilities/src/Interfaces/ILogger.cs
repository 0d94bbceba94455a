using System;

namespace Shared.Utils.Interfaces
{
    /// <summary>
    /// Writes log lines; LogWriter and LogUtilities implement it.
    /// </summary>
    public interface ILogger
    {
        string LogEntry(string log);

        string LogException(Exception ex);
    }
}
