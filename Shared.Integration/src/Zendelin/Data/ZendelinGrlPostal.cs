namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Postal mapper entity service.
	/// </summary>
	public class ZendelinGrlPostal
	{
		/// <summary>
		/// GrlAtivoPost defaults to false when unset.
		/// </summary>
		public int GrlNumPost { get; set; }
		public string GrlCodfPost { get; set; }
		public string GrlDesigPost { get; set; }
		public bool GrlAtivoPost { get; set; }
	}
}
