/*
 * Plain property bag for one entity record in the Grl field layout, with no logic or validation.
 */
namespace Shared.Integration.Zendelin.Data
{
	/// <summary>
	/// Mapper class service from Extragest to Zendelin.
	/// </summary>
	public class ZendelinGrlEntity
	{
		public int GrlNumFEnti { get; set; }
		public string GrlTpEnti { get; set; }
		public string GrlNomeFEnti { get; set; }
		/// <summary>
		/// Held as text, not DateTime, so no date parsing or format check happens here.
		/// </summary>
		public string GrlDtNasc { get; set; }
		public string GrlSexo { get; set; }
		public string GrlCodCNaci { get; set; }
		public string GrlNumContrib { get; set; }
		public string GrlTelefone { get; set; }
		public string GrlEmail { get; set; }
		public int GrlTpMorad { get; set; }
		/// <summary>
		/// Shares name and type with ZendelinGrlIdent.GrlCodTpIdent.
		/// </summary>
		public int GrlCodTpIdent { get; set; }
		public string GrlNumIdent { get; set; }
		public int GrlNumMora { get; set; }
		public string GrlDesigRuaResid { get; set; }
		public int GrlSoNumeroResid { get; set; }
		/// <summary>
		/// Shares name and type with ZendelinGrlPostal.GrlNumPost, while the postal code text sits
		/// in GrlCodPostResid.
		/// </summary>
		public int GrlNumPost { get; set; }
		public string GrlCodPostResid { get; set; }
		public string GrlDesigPostResid { get; set; }
		public string GrlCodFregResid { get; set; }
		public string GrlDesigFregResid { get; set; }
		public string GrlCodConcResid { get; set; }
		public string GrlDesigConcResid { get; set; }
		/// <summary>
		/// Shares name and type with ZendelinGrlSitios.GrlSitio.
		/// </summary>
		public string GrlSitio { get; set; }
		public string GrlCodPais { get; set; }
        public int GrlMorChaveCodMorada { get; set; }
    }
}
