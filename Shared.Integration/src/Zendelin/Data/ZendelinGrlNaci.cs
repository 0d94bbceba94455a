namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Nationality mapper entity service.
	/// </summary>
	public class ZendelinGrlNaci
	{
		/// <summary>
		/// Code and designation pair, both held as strings.
		/// </summary>
		public string GrlCodNaci { get; set; }
		public string GrlDesigNaci { get; set; }

	}
}
