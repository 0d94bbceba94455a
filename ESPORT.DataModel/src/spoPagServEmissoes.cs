/*
 * Describes one header record holding its number, dates, file fields, ranges, counts, tariff
 * totals and audit stamps, with navigation to its detail and justification rows. Those two classes
 * carry int psd_nemissao and psj_nemissao of the same type as pse_nemissao, and each points back
 * here through a spoPagServEmissoes reference. The class has no methods beyond the constructor, so
 * other code sets and reads every value.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoPagServEmissoes
    {
        /// <summary>
        /// Starts every collection as an empty HashSet so callers can Add at once without a null
        /// check. These classes do not override Equals, so the sets compare by reference: the same
        /// object added twice keeps one entry, while two separate objects with equal keys are both
        /// kept.
        /// </summary>
        public spoPagServEmissoes()
        {
            this.spoPagServEmissoesDetalhes = new HashSet<spoPagServEmissoesDetalhes>();
            this.spoPagServEmissoesJustificacoes = new HashSet<spoPagServEmissoesJustificacoes>();
            this.spoPagServEmissoes1 = new HashSet<spoPagServEmissoes>();
        }
    
        public int pse_nemissao { get; set; }
        public System.DateTime pse_data { get; set; }
        public string pse_anomes { get; set; }
        public string pse_tipoficheiro { get; set; }
        public string pse_ficheiro { get; set; }
        public string pse_idficheiro { get; set; }
        public Nullable<int> pse_mpoid { get; set; }
        public Nullable<bool> pse_status { get; set; }
        public Nullable<bool> pse_concluida { get; set; }
        public string pse_formavalidacao { get; set; }
        public string pse_sibsA004 { get; set; }
        public string pse_sibsA007 { get; set; }
        public string pse_sibsA033 { get; set; }
        public string pse_idMOV5 { get; set; }
        public Nullable<System.DateTime> pse_validadeinicio { get; set; }
        public Nullable<System.DateTime> pse_validadetermino { get; set; }
        /// <summary>
        /// The minimo/maximo and inicio/termino pairs below are independent properties; nothing in
        /// this class checks that the first is not greater than the second.
        /// </summary>
        public Nullable<decimal> pse_valorminimodividas { get; set; }
        public Nullable<decimal> pse_valormaximodividas { get; set; }
        public Nullable<int> pse_referenciainicio { get; set; }
        public Nullable<int> pse_referenciatermino { get; set; }
        public Nullable<int> pse_referenciainicioUL { get; set; }
        public Nullable<int> pse_referenciaterminoUL { get; set; }
        public Nullable<System.DateTime> pse_datadividas { get; set; }
        /// <summary>
        /// pse_nregistos is a plain int and reads 0 when unset, while pse_nregistosUL is nullable
        /// and stays null until assigned.
        /// </summary>
        public int pse_nregistos { get; set; }
        public Nullable<int> pse_nregistosUL { get; set; }
        public decimal pse_valor { get; set; }
        public Nullable<int> pse_percIVA { get; set; }
        /// <summary>
        /// The five total tariff properties share suffixes with the psd_tarifa properties on
        /// spoPagServEmissoesDetalhes; no code here derives one set from the other.
        /// </summary>
        public Nullable<decimal> pse_totaltarifacao { get; set; }
        public Nullable<decimal> pse_totaltarifafixed { get; set; }
        public Nullable<decimal> pse_totaltarifavar { get; set; }
        public Nullable<decimal> pse_totaltarifatax { get; set; }
        public Nullable<decimal> pse_totaltarifatransfer { get; set; }
        public Nullable<int> pse_nregistoserro { get; set; }
        public Nullable<int> pse_nperiodos { get; set; }
        public string pse_periodicidade { get; set; }
        public System.Guid pse_opinsert { get; set; }
        public System.DateTime pse_dtinsert { get; set; }
        public System.Guid pse_opmodified { get; set; }
        public System.DateTime pse_dtmodified { get; set; }
        public Nullable<bool> pse_envioumail { get; set; }
        public Nullable<int> pse_nenvios { get; set; }
        public Nullable<System.Guid> pse_mailgroup { get; set; }
        public Nullable<bool> pse_recorrente { get; set; }
        public Nullable<int> pse_origem { get; set; }
        public Nullable<short> pse_fase { get; set; }
    
        public virtual spomeiospagamento_online spomeiospagamento_online { get; set; }
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
        public virtual ICollection<spoPagServEmissoesJustificacoes> spoPagServEmissoesJustificacoes { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        /// <summary>
        /// spoPagServEmissoes1 and spoPagServEmissoes2 are the two ends of a relation between
        /// records of this same type: one holds many related records, the other a single one.
        /// </summary>
        public virtual ICollection<spoPagServEmissoes> spoPagServEmissoes1 { get; set; }
        public virtual spoPagServEmissoes spoPagServEmissoes2 { get; set; }
    }
}
