/*
 * Holds one article record as flat settable properties with no logic or validation. The VAT
 * included and inverted flags are ints here. IdIVAArtigo is a string and IVAArtigo an int, the
 * reverse of LorririaErpArtigoTpDoc. ValArtigo is the only decimal, and the record date is kept as
 * text.
 */
using System.Xml.Serialization;

namespace Shared.Integration.Lorriria.Erp.Data
{
    public class LorririaErpArtigo
    {
        public int IdArtigo { get; set; }
        public string CodArtigo { get; set; }
        public string DesigArtigo { get; set; }
        public int CodTpArtigo { get; set; }
        public string TpArtigo { get; set; }
        public string BaseLegArtigo { get; set; }
        public int CodTpIVAArtigo { get; set; }
        public string TpIVAArtigo { get; set; }
        public string IdIVAArtigo { get; set; }
        public int IVAArtigo { get; set; }
        public string TaxaIVAArtigo { get; set; }
        public int IVAIncArtigo { get; set; }
        public int IVAInvArtigo { get; set; }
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
        /// <summary>
        /// Kept as a string, so any parsing of this date is left to whoever reads it.
        /// </summary>
        public string DataArtigo { get; set; }
    }
}
