/*
 * Models one spoiva rate record with many related collections. It adds two read-only text views
 * that turn the short codes in iva_codregiao and iva_codtaxa into Portuguese labels. The class is
 * marked NotMapped, and its MetadataType points at the nested spoivaExtended. The constructor
 * fills every collection with an empty HashSet. The two extra properties are computed from the
 * stored codes on each read and hold no state of their own.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.InteropServices;

    [MetadataType(typeof(spoivaExtended))]
    [NotMapped]
    public partial class spoiva
    {
        public spoiva()
        {
            this.spodocumentos_detalhe = new HashSet<spodocumentos_detalhe>();
            this.spodocumentos_iva = new HashSet<spodocumentos_iva>();
            this.spodocumentos_justificacao = new HashSet<spodocumentos_justificacao>();
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spoiva1 = new HashSet<spoiva>();
            this.spotaxas = new HashSet<spotaxas>();
            this.spoPagServEmissoesJustificacoes = new HashSet<spoPagServEmissoesJustificacoes>();
            this.spoSDDEmissoesJustificacoes = new HashSet<spoSDDEmissoesJustificacoes>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
        }

        public int iva_cod { get; set; }
        public string iva_descricao { get; set; }
        public Nullable<decimal> iva_valor { get; set; }
        public Nullable<int> iva_tdiva { get; set; }
        public Nullable<bool> iva_status { get; set; }
        public string iva_cntnacc { get; set; }
        public string iva_cntnacd { get; set; }
        public string iva_codregiao { get; set; }
        public string iva_codtaxa { get; set; }
        public Nullable<int> iva_alterapara { get; set; }
        public Nullable<System.DateTime> iva_datahoraalt { get; set; }
        public string iva_oldcod { get; set; }
        public string iva_codmotisencao { get; set; }
        public string iva_motisencao { get; set; }
        public Nullable<System.Guid> iva_opinsert { get; set; }
        public Nullable<System.DateTime> iva_dtinsert { get; set; }
        public Nullable<System.Guid> iva_opmodified { get; set; }
        public Nullable<System.DateTime> iva_dtmodified { get; set; }
    
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe { get; set; }
        public virtual ICollection<spodocumentos_iva> spodocumentos_iva { get; set; }
        public virtual ICollection<spodocumentos_justificacao> spodocumentos_justificacao { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        /// <summary>
        /// spoiva1 and spoiva2 link spoiva records to other spoiva records, as a collection on one
        /// side and a single reference on the other.
        /// </summary>
        public virtual ICollection<spoiva> spoiva1 { get; set; }
        public virtual spoiva spoiva2 { get; set; }
        public virtual ICollection<spotaxas> spotaxas { get; set; }
        public virtual ICollection<spoPagServEmissoesJustificacoes> spoPagServEmissoesJustificacoes { get; set; }
        public virtual ICollection<spoSDDEmissoesJustificacoes> spoSDDEmissoesJustificacoes { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }

        /// <summary>
        /// Switches on iva_codregiao with exact, case-sensitive matches: "MAD" gives "Madeira",
        /// while "mad", null or any unknown code falls to default and gives an empty string.
        /// </summary>
        public string iva_codregiaoext { get{
                switch(iva_codregiao)
                {
                       case "PT": 
                        return "Continente";
                    case "MAD":
                        return "Madeira";
                    case "ACO":
                        return "Açores";
                    default:
                        return "";
                }
            }
            // The setter is empty, so assigning to this property has no effect; to change the
            // label, change iva_codregiao.
            set{} }
        /// <summary>
        /// Same pattern for iva_codtaxa: "RED" gives "Reduzida", "NOR" gives "Normal", and null or
        /// an unlisted code returns an empty string. The empty setter likewise ignores assignments.
        /// </summary>
        public string iva_codtaxaext
        { get {
                switch (iva_codtaxa)
                {
                    case "ISE":
                        return "Isento";
                    case "RED":
                        return "Reduzida";
                    case "INT":
                        return "Intermédia";
                    case "NOR" :
                        return "Normal";
                    case "OUT" : 
                        return "Outros";
                    default:
                        return "";
                } } set{} }




        /// <summary>
        /// Declares no members, so as it stands it supplies no attributes to spoiva properties.
        /// </summary>
        public class spoivaExtended
        {
        }


    }
}
