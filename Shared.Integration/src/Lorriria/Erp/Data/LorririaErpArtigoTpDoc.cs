/*
 * Holds one article record tied to a document type, as flat settable properties with no logic.
 * Compared with LorririaErpArtigo it adds IdTpDocum and has no DataArtigo. It also swaps the types
 * of IdIVAArtigo, an int here, and IVAArtigo, a string here. The rate property is spelled
 * TaxaIVAartigo, with a lower-case a, so code matching by name must use that exact spelling.
 */
using System.Xml.Serialization;

namespace Shared.Integration.Lorriria.Erp.Data
{
    /// <summary>
    /// Article record linked to a document type by IdTpDocum; VAT included and inverted flags are
    /// bool here, int in LorririaErpArtigo.
    /// </summary>
    public class LorririaErpArtigoTpDoc
    {
        /// <summary>
        /// The document-type key that links this article to one document type; LorririaErpArtigo
        /// has no such field.
        /// </summary>
        public int IdTpDocum { get; set; }
        public int IdArtigo { get; set; }
        public string CodArtigo { get; set; }
        public string DesigArtigo { get; set; }
        public int CodTpArtigo { get; set; }
        public string TpArtigo { get; set; }
        public string BaseLegArtigo { get; set; }
        public int CodTpIVAArtigo { get; set; }
        public string TpIVAArtigo { get; set; }
        public int IdIVAArtigo { get; set; }
        public string IVAArtigo { get; set; }
        public string TaxaIVAartigo { get; set; }
        public bool IVAIncArtigo { get; set; }
        public bool IVAInvArtigo { get; set; }
        public string BaseIVAArtigo { get; set; }
        public string TpSAFT { get; set; }
        public string TipoSAFT { get; set; }
        public int CodTpIsArtigo { get; set; }
        public string TpIsArtigo { get; set; }
        public int IdIsArtigo { get; set; }
        public string IsArtigo { get; set; }
        public string CodTpValArtigo { get; set; }
        public string TpValArtigo { get; set; }
        public decimal ValArtigo { get; set; }
    }
}
