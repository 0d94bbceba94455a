/*
 * Holds one document header: an int cma_id, an int cma_numero, a required cma_empid and
 * cma_vendedor, and many nullable amounts, dates and text. It links through eight single
 * references, including two to spoindividuos. Its nine collections, including two of
 * spodocumentos_detalhe, are pre-filled by the constructor. Every amount is stored on its own, so
 * cma_total is not recomputed when the tax or discount fields change. Three properties,
 * MainInvoice, doc_documento and doc_dtdoc, lack the cma_ prefix that the other scalars share.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spodocumentos_master
    {
        /// <summary>
        /// All nine collections get empty HashSets, so lines, tax rows or payments can be added to
        /// a new header without null checks. Unless Equals is overridden in another part, items
        /// compare by reference.
        /// </summary>
        public spodocumentos_master()
        {
            this.spoPagServDetalhesDocumentos = new HashSet<spoPagServDetalhesDocumentos>();
            this.spoPagServEmissoesDetalhes = new HashSet<spoPagServEmissoesDetalhes>();
            this.spodocumentos_detalhe = new HashSet<spodocumentos_detalhe>();
            this.spodocumentos_detalhe1 = new HashSet<spodocumentos_detalhe>();
            this.spodocumentos_iva = new HashSet<spodocumentos_iva>();
            this.spodocumentos_mpag = new HashSet<spodocumentos_mpag>();
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spointcnt_detalhe = new HashSet<spointcnt_detalhe>();
        }
    
        /// <summary>
        /// cma_id, cma_empid and cma_numero are plain ints, so they read zero rather than null
        /// until assigned.
        /// </summary>
        public int cma_id { get; set; }
        public string MainInvoice { get; set; }
        public Nullable<int> cma_ccmid { get; set; }
        public string cma_centro { get; set; }
        public Nullable<int> cma_cntmid { get; set; }
        /// <summary>
        /// Two nullable bools. Each has three states, so a check like cma_cntprocessado == true
        /// treats null as false.
        /// </summary>
        public Nullable<bool> cma_cntmpprocessado { get; set; }
        public Nullable<bool> cma_cntprocessado { get; set; }
        public string cma_codpostal { get; set; }
        public string cma_codtd { get; set; }
        public string cma_codvalidacaoserieAT { get; set; }
        public string cma_cripta { get; set; }
        public Nullable<System.DateTime> cma_dataemi { get; set; }
        public Nullable<System.DateTime> cma_dataven { get; set; }
        public Nullable<decimal> cma_desconto { get; set; }
        public string cma_docexterno { get; set; }
        /// <summary>
        /// cma_empid is a non-nullable int, unlike cen_empid on spocentros, so it can never hold
        /// null.
        /// </summary>
        public int cma_empid { get; set; }
        public Nullable<System.Guid> cma_entid { get; set; }
        public string cma_idexterno { get; set; }
        /// <summary>
        /// The amount fields are separate nullable decimals. Summing them needs null handling, for
        /// example with GetValueOrDefault, which returns zero for null.
        /// </summary>
        public Nullable<decimal> cma_iliquido { get; set; }
        /// <summary>
        /// cma_indid is a nullable Guid. It is stored apart from the two spoindividuos references
        /// below and is not synced with either.
        /// </summary>
        public Nullable<System.Guid> cma_indid { get; set; }
        public string cma_ivacodregiao { get; set; }
        public Nullable<decimal> cma_ivaintermedio { get; set; }
        public Nullable<decimal> cma_ivaisento { get; set; }
        public Nullable<decimal> cma_ivanormal { get; set; }
        public Nullable<decimal> cma_ivaoutros { get; set; }
        public Nullable<decimal> cma_ivareduzido { get; set; }
        public Nullable<int> cma_keyversion { get; set; }
        public string cma_markas { get; set; }
        public string cma_morada { get; set; }
        public string cma_motivo { get; set; }
        public string cma_nif { get; set; }
        public string cma_nome { get; set; }
        public int cma_numero { get; set; }
        public string cma_obs { get; set; }
        public string cma_oldnum { get; set; }
        public Nullable<System.Guid> cma_opinsert { get; set; }
        public Nullable<System.Guid> cma_opmodified { get; set; }
        public string cma_pais { get; set; }
        public Nullable<int> cma_situacao { get; set; }
        public Nullable<System.DateTime> cma_situacaodata { get; set; }
        public string cma_softwarecertificatenumber { get; set; }
        public Nullable<bool> cma_status { get; set; }
        public Nullable<decimal> cma_total { get; set; }
        public Nullable<System.DateTime> cma_validationdate { get; set; }
        /// <summary>
        /// cma_vendedor is a non-nullable Guid, so a new instance holds the default value until one
        /// is assigned.
        /// </summary>
        public System.Guid cma_vendedor { get; set; }
        /// <summary>
        /// cma_via is a nullable short. Its range is whatever short allows, since the class sets no
        /// limit.
        /// </summary>
        public Nullable<short> cma_via { get; set; }
        public Nullable<int> cma_visnum { get; set; }
        public string cma_visstr { get; set; }
        public string doc_documento { get; set; }
        public Nullable<System.DateTime> doc_dtdoc { get; set; }
    
        /// <summary>
        /// The eight single references start null because the constructor fills only the
        /// collections.
        /// </summary>
        public virtual portalcarrinhocompras_master portalcarrinhocompras_master { get; set; }
        public virtual spoDocumentosSeries spoDocumentosSeries { get; set; }
        public virtual ICollection<spoPagServDetalhesDocumentos> spoPagServDetalhesDocumentos { get; set; }
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
        /// <summary>
        /// Two separate collections of spodocumentos_detalhe. spodocumentos_detalhe has two
        /// references of this type, spodocumentos_master and spodocumentos_master1, and these
        /// auto-properties do not keep either side in step.
        /// </summary>
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe { get; set; }
        public virtual ICollection<spodocumentos_detalhe> spodocumentos_detalhe1 { get; set; }
        public virtual ICollection<spodocumentos_iva> spodocumentos_iva { get; set; }
        public virtual ICollection<spodocumentos_mpag> spodocumentos_mpag { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        /// <summary>
        /// spoindividuos and spoindividuos1 are two relationships to the same type. They may
        /// reference different objects or the same one.
        /// </summary>
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual ICollection<spointcnt_detalhe> spointcnt_detalhe { get; set; }
        public virtual spointcnt_master spointcnt_master { get; set; }
        public virtual spointfc_master spointfc_master { get; set; }
        public virtual spotdocumentos spotdocumentos { get; set; }
    }
}
