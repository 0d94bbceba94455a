namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Country mapper entity service.
	/// </summary>
	public class ZendelinGrlPais
	{
		/// <summary>
		/// Code and designation pair, both held as strings.
		/// </summary>
		public string GrlCodPais { get; set; }
		public string GrlDesigPais { get; set; }
	}
}
