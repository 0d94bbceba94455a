/*
 * Maps readable filter operator names to the one-character codes that the area Get methods put
 * into query filters.
 */
using System.Collections.Generic;

namespace Shared.Integration.Zendelin.Constants
{
	/// <summary>
	/// Class with operation objects.
	/// </summary>
	internal static class Markers
    {
		#region Operators

		/// <summary>
		/// Keys are case-sensitive, and a missing key makes TryGetValue set its out value to null.
		/// </summary>
		public static readonly Dictionary<string, string> GrlOperators = new Dictionary<string, string>
		{
			{ "Equals", "=" },
			{ "IN", "I" },
			{ "StartWith", "C" },
			{ "LessOrEquals", "L" },
			{ "GreaterOrEquals", "G" },
			{ "Contains", "M" },
			{ "Between", "B" },
		};
		#endregion Operators
	}
}
