namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Parish mapper entity service.
	/// </summary>
	public class ZendelinGrlFreg
	{
		/// <summary>
		/// Plain data holder with no behaviour.
		/// </summary>
		public string GrlFreguesia { get; set; }
		public string GrlDesigFreg { get; set; }
		public int GrlNivelFreg { get; set; }
		public string GrlDesigConcFrg { get; set; }
	}
}
