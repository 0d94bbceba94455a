/*
 * Describes one detail row under a spoPagServEmissoes header, keyed by the Guid psd_id and tied to
 * its header through the non-nullable psd_nemissao. Besides amounts, references, tariff parts,
 * terminal data and error code and text, it links outward to individuals, entities, payment means
 * and document masters. It also holds collections of rows that point back here, such as
 * justification and document-link rows. It holds data only; the constructor just prepares empty
 * collections.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoPagServEmissoesDetalhes
    {
        /// <summary>
        /// Each collection starts empty so navigation can be enumerated or added to at once; the
        /// setters stay public, so assigning null later brings the null case back.
        /// </summary>
        public spoPagServEmissoesDetalhes()
        {
            this.spohorarios_detalhe = new HashSet<spohorarios_detalhe>();
            this.spoPagServEmissoesDetalhes1 = new HashSet<spoPagServEmissoesDetalhes>();
            this.spoPagServEmissoesJustificacoes = new HashSet<spoPagServEmissoesJustificacoes>();
            this.spoPagServDetalhesDocumentos = new HashSet<spoPagServDetalhesDocumentos>();
            this.portalcarrinhocompras_master = new HashSet<portalcarrinhocompras_master>();
        }
    
        public System.Guid psd_id { get; set; }
        /// <summary>
        /// psd_nemissao is an int, not nullable, so an unset value reads as 0 rather than missing.
        /// </summary>
        public int psd_nemissao { get; set; }
        public Nullable<int> psd_nlinha { get; set; }
        public Nullable<int> psd_entidade { get; set; }
        public Nullable<int> psd_referencia { get; set; }
        public Nullable<System.Guid> psd_indid { get; set; }
        public Nullable<System.Guid> psd_entid { get; set; }
        public Nullable<bool> psd_status { get; set; }
        public System.DateTime psd_dataprocessamento { get; set; }
        public Nullable<System.DateTime> psd_datalimite { get; set; }
        /// <summary>
        /// psd_valormin and psd_valormax are separate nullable values; either may be null, and
        /// nothing here keeps min at or below max.
        /// </summary>
        public Nullable<decimal> psd_valormin { get; set; }
        public Nullable<decimal> psd_valormax { get; set; }
        public Nullable<int> psd_codmoeda { get; set; }
        public string psd_coderro { get; set; }
        public string psd_descerro { get; set; }
        public Nullable<System.Guid> psd_idref { get; set; }
        public Nullable<int> psd_empid { get; set; }
        public string psd_centro { get; set; }
        public string psd_codtd { get; set; }
        public Nullable<int> psd_numero { get; set; }
        /// <summary>
        /// The tarifa parts are stored one by one; this class does not compute psd_tarifa from the
        /// other four.
        /// </summary>
        public Nullable<decimal> psd_tarifa { get; set; }
        public Nullable<decimal> psd_tarifafixed { get; set; }
        public Nullable<decimal> psd_tarifavar { get; set; }
        public Nullable<decimal> psd_tarifatax { get; set; }
        public Nullable<decimal> psd_tarifatransfer { get; set; }
        public Nullable<int> psd_idlogSIBS { get; set; }
        public Nullable<int> psd_numlogSIBS { get; set; }
        public string psd_tipoterminal { get; set; }
        public Nullable<int> psd_idterminal { get; set; }
        public Nullable<int> psd_idtransacao { get; set; }
        public string psd_localterminal { get; set; }
        /// <summary>
        /// psd_concluido is an int? here, unlike the bool? pse_concluida on the header, so it can
        /// carry more than two values besides null.
        /// </summary>
        public Nullable<int> psd_concluido { get; set; }
        public Nullable<bool> psd_UL { get; set; }
        public string psd_MBWayPhone { get; set; }
        public Nullable<System.Guid> psd_MBWayToken { get; set; }
        public string psd_sibsid { get; set; }
        public Nullable<System.Guid> psd_mailgroup { get; set; }
        public Nullable<int> psd_mpoid { get; set; }
        public Nullable<int> psd_mpid { get; set; }
        public Nullable<int> psd_mbsid { get; set; }
    
        public virtual spodocumentos_master spodocumentos_master { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual ICollection<spohorarios_detalhe> spohorarios_detalhe { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spomeiospagamento spomeiospagamento { get; set; }
        public virtual spomeiospagamento_online spomeiospagamento_online { get; set; }
        public virtual spoPagServEmissoes spoPagServEmissoes { get; set; }
        /// <summary>
        /// spoPagServEmissoesDetalhes1 and spoPagServEmissoesDetalhes2 form a relation between
        /// detail rows: a row may hold many related rows and point to at most one.
        /// </summary>
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes1 { get; set; }
        public virtual spoPagServEmissoesDetalhes spoPagServEmissoesDetalhes2 { get; set; }
        public virtual ICollection<spoPagServEmissoesJustificacoes> spoPagServEmissoesJustificacoes { get; set; }
        public virtual ICollection<spoPagServDetalhesDocumentos> spoPagServDetalhesDocumentos { get; set; }
        public virtual ICollection<portalcarrinhocompras_master> portalcarrinhocompras_master { get; set; }
        public virtual spoPagServErrosAvisos spoPagServErrosAvisos { get; set; }
        public virtual spoMBWAYSubcriptions spoMBWAYSubcriptions { get; set; }
    }
}
