namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Identity document type mapper entity service.
	/// </summary>
	public class ZendelinGrlIdent
	{
		#region Properties

		/// <summary>
		/// Numeric code paired with its designation text.
		/// </summary>
		public int GrlCodTpIdent { get; set; }

		public string GrlDesigIdent { get; set; }

		#endregion
	}
}
