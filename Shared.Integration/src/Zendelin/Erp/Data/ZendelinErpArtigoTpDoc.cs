using Shared.Utils.Extensions;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    /// <summary>
    /// Artigos
    /// </summary>
    public class ZendelinErpArtigoTpDoc
    {
        /// <summary>
        /// IDTPDOC
        /// </summary>
        public int IdTpDocum { get; set; }    
        /// <summary>
        /// ID (ART)
        /// </summary>
        public int IdArtigo { get; set; }
        /// <summary>
        /// Cod
        /// </summary>
        public string CodArtigo { get; set; }
        /// <summary>
        /// Designação
        /// </summary>
        public string DesigArtigo { get; set; }
        /// <summary>
        /// Codigo de tipo de artigo
        /// </summary>
        public int CodTpArtigo { get; set; }
        /// <summary>
        /// Tipo de artigo
        /// </summary>
        public string TpArtigo { get; set; }
        /// <summary>
        /// Base legisolativa
        /// </summary>
        public string BaseLegArtigo { get; set; }
        /// <summary>
        /// Codigo tipo de IVA de artigo
        /// </summary>
        public int CodTpIVAArtigo { get; set; }
        /// <summary>
        /// Tipo de IVA de artigo
        /// </summary>
        public string TpIVAArtigo { get; set; }
        /// <summary>
        /// Id do IdIVA do artigo
        /// </summary>
        public int IdIVAArtigo { get; set; }
        /// <summary>
        /// Ref IVA
        /// </summary>
        public string IVAArtigo { get; set; }
        /// <summary>
        /// Taxa IVA
        /// </summary>
        public string TaxaIVAartigo { get; set; }
        /// <summary>
        /// Vlr/Prc c/IVA (Sim/Não)
        /// </summary>
        public bool IVAIncArtigo { get; set; }
        /// <summary>
        /// Isento sem dt.motivo (Sim/Não)
        /// </summary>
        public bool IVAInvArtigo { get; set; }
        /// <summary>
        /// Base Incidência
        /// </summary>
        public string BaseIVAArtigo { get; set; }
        /// <summary>
        /// TpSaft
        /// </summary>
        public string TpSAFT { get; set; }
        /// <summary>
        /// Tipo SAFT
        /// </summary>
        public string TipoSAFT { get; set; }
        /// <summary>
        /// Cod.Tp.IS
        /// </summary>
        public int CodTpIsArtigo { get; set; }
        /// <summary>
        /// Tipo de IS
        /// </summary>
        public string TpIsArtigo { get; set; }
        /// <summary>
        /// IdIS
        /// </summary>
        public int IdIsArtigo { get; set; }
        /// <summary>
        /// Codigo de IS
        /// </summary>
        public string IsArtigo { get; set; }
        /// <summary>
        /// Codigo de tipo de valorização
        /// </summary>
        public string CodTpValArtigo { get; set; }
        /// <summary>
        /// Tipo de valorização
        /// </summary>
        public string TpValArtigo { get; set; }
        /// <summary>
        /// Valorização
        /// </summary>
        public decimal ValArtigo { get; set; }
      

        /// <summary>
        /// Article as linked to a document type. IdIVAArtigo and IVAArtigo are int and string here,
        /// the reverse of ZendelinErpArtigo, and the VAT flags are bools rather than ints, so
        /// values cannot be copied between the two types unconverted.
        /// </summary>
        public ZendelinErpArtigoTpDoc()
        { }
    }
}
