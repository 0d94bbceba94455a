using System.Collections.Generic;

namespace Shared.Integration.Lorriria.Constants
{
    /// <summary>
    /// Collects integration markers used in WS Cobol calls.
    /// </summary>
    internal static class Markers
    {
        /// <summary>
        /// Gets the Grl operators
        /// </summary>
        public static readonly Dictionary<string, string> GrlOperators = new Dictionary<string, string>
        {
            { "Equals", "=" },
            { "IN", "I" },
            { "StartWith", "C" },
            { "LessOrEquals", "L" },
            { "GreaterOrEquals", "G" },
            { "Contains", "M" },
            { "Between", "B" }
        };

    }
}
