/*
 * Represents one spomeiospagamento record with many configuration fields: display text and
 * ordering, usage flags, account strings, commission values, bank and reference settings, and SDD
 * and SEPA options. It is the parent side of several one-to-many navigations, which the
 * constructor creates empty, and it points to a spoSEPAMotivosCobranca and two spoindusers.
 * Related spomeiospagamentocnt rows, which carry their own conta, contareg and codigoexterno
 * strings, are kept in the spomeiospagamentocnt collection.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spomeiospagamento
    {
        public spomeiospagamento()
        {
            // All seven collections begin as empty HashSets, so code can add linked records to a
            // fresh instance without null checks.
            this.spoinscricoes = new HashSet<spoinscricoes>();
            this.spotaxas = new HashSet<spotaxas>();
            this.spodocumentos_mpag = new HashSet<spodocumentos_mpag>();
            this.spoPagServEmissoesDetalhes = new HashSet<spoPagServEmissoesDetalhes>();
            this.spoinscricoestemporarias = new HashSet<spoinscricoestemporarias>();
            this.spomeiospagamentocnt = new HashSet<spomeiospagamentocnt>();
            this.spopagamentos_online = new HashSet<spopagamentos_online>();
        }
    
        public int mp_id { get; set; }
        public string mp_descricao { get; set; }
        public string mp_sigla { get; set; }
        public Nullable<int> mp_ordem { get; set; }
        /// <summary>
        /// The usage flags are Nullable&lt;bool&gt;, so a filter such as mp_utiliza == true
        /// excludes rows where the flag is null as well as those where it is false.
        /// </summary>
        public Nullable<bool> mp_utiliza { get; set; }
        public Nullable<bool> mp_utilizains { get; set; }
        public Nullable<bool> mp_ndocumento { get; set; }
        public Nullable<bool> mp_entidade { get; set; }
        public Nullable<bool> mp_data { get; set; }
        public string mp_conta { get; set; }
        public string mp_contareg { get; set; }
        public string mp_codigoexterno { get; set; }
        public string mp_icone { get; set; }
        /// <summary>
        /// mp_comissaop and mp_comissaov are two separate nullable decimals; this class only stores
        /// them and applies neither.
        /// </summary>
        public Nullable<decimal> mp_comissaop { get; set; }
        public Nullable<decimal> mp_comissaov { get; set; }
        public string mp_nib { get; set; }
        public string mp_sibsIDCred { get; set; }
        public string mp_sibsA004 { get; set; }
        public string mp_sibsA007 { get; set; }
        public string mp_sibsA033 { get; set; }
        public string mp_mbprefixo { get; set; }
        public string mp_mbulprefixo { get; set; }
        public Nullable<short> mp_nemissoes { get; set; }
        /// <summary>
        /// mp_ultreferencia and mp_ultulreferencia are plain stored ints that nothing here
        /// increments, so code issuing a new value must read, change and save them itself.
        /// </summary>
        public Nullable<int> mp_ultreferencia { get; set; }
        public Nullable<int> mp_ultulreferencia { get; set; }
        public string mp_sddlayout { get; set; }
        public string mp_sddtipooperacao { get; set; }
        public Nullable<bool> mp_sddapenas1periodo { get; set; }
        public Nullable<bool> mp_sddapenas1ficheiro { get; set; }
        public string mp_formavalidacao { get; set; }
        public Nullable<bool> mp_selfservice { get; set; }
        public Nullable<bool> mp_portal { get; set; }
        public string mp_BIC { get; set; }
        public string mp_SEPATipoOperacao { get; set; }
        public Nullable<System.Guid> mp_opinsert { get; set; }
        public Nullable<System.DateTime> mp_dtinsert { get; set; }
        public Nullable<System.Guid> mp_opmodified { get; set; }
        public Nullable<System.DateTime> mp_dtmodified { get; set; }
    
        public virtual ICollection<spoinscricoes> spoinscricoes { get; set; }
        public virtual ICollection<spotaxas> spotaxas { get; set; }
        public virtual ICollection<spodocumentos_mpag> spodocumentos_mpag { get; set; }
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
        /// <summary>
        /// spoindusers and spoindusers1 are two distinct references of the same type and may point
        /// to different objects.
        /// </summary>
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spoinscricoestemporarias> spoinscricoestemporarias { get; set; }
        public virtual spoSEPAMotivosCobranca spoSEPAMotivosCobranca { get; set; }
        public virtual ICollection<spomeiospagamentocnt> spomeiospagamentocnt { get; set; }
        public virtual ICollection<spopagamentos_online> spopagamentos_online { get; set; }
    }
}
