using System.Collections.Generic;

namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Type maps.
	/// </summary>
	public class TypeMaps
	{
		/// <summary>
		/// Payment means map.
		/// </summary>
		public static readonly Dictionary<int, int> PaymentMeans = new Dictionary<int, int> { { 0, 1 }, { 1, 2 }, { 2, 3 }, { 3, 5 }, { 4, 20 }, { 5, 10 }, { 6, 6 }, { 7, 7 }, { 8, 7 } };

	}
}
