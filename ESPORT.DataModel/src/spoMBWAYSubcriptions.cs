/*
 * Holds one row of subscription data as plain settable properties. It also has navigation
 * references to spocentros, spoentidades and spoindividuos, and a collection of
 * spoPagServEmissoesDetalhes. The constructor only prepares that collection; every other property
 * keeps its type's default until assigned.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoMBWAYSubcriptions
    {
        public spoMBWAYSubcriptions()
        {
            // Starting with an empty HashSet lets callers add related spoPagServEmissoesDetalhes
            // items, or enumerate them, right after construction without a null check.
            this.spoPagServEmissoesDetalhes = new HashSet<spoPagServEmissoesDetalhes>();
        }
    
        public int mbs_id { get; set; }
        public Nullable<short> mbs_status { get; set; }
        public string mbs_cenid { get; set; }
        public Nullable<System.Guid> mbs_indid { get; set; }
        public Nullable<System.Guid> mbs_entid { get; set; }
        public string mbs_alias { get; set; }
        public Nullable<System.DateTime> mbs_dtfrom { get; set; }
        public Nullable<System.DateTime> mbs_dtexpires { get; set; }
        public string mbs_terminalid { get; set; }
        public string mbs_transactionid { get; set; }
        public Nullable<System.DateTime> mbs_transactiontimestamp { get; set; }
        public string mbs_transactiondescription { get; set; }
        public string mbs_paymenttype { get; set; }
        public Nullable<decimal> mbs_amount { get; set; }
        public string mbs_paymentmethod { get; set; }
        public string mbs_mandatetype { get; set; }
        public string mbs_mandateid { get; set; }
        public string mbs_providertransactionid { get; set; }
        public string mbs_transactionsignature { get; set; }
        public string mbs_paymentmethodlist { get; set; }
        /// <summary>
        /// Unlike most properties here, the four insert and modified fields are non-nullable value
        /// types, so they always hold a value even if never assigned.
        /// </summary>
        public System.Guid mbs_opinsert { get; set; }
        public System.DateTime mbs_dtinsert { get; set; }
        public System.Guid mbs_opmodified { get; set; }
        public System.DateTime mbs_dtmodified { get; set; }
    
        public virtual spocentros spocentros { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual ICollection<spoPagServEmissoesDetalhes> spoPagServEmissoesDetalhes { get; set; }
    }
}
