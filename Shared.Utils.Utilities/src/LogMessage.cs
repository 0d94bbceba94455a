/*
 * Holds a target file path and the text queued for appending to it.
 */
namespace Shared.Utils.Utilities
{
    internal class LogMessage
    {
        public string Filepath { get; set; }

        public string Text { get; set; }
    }
}
