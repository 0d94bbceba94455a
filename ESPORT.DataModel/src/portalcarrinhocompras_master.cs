/*
 * Holds one row keyed by ccm_id, with scalar fields that include a user id string, a nullable
 * Guid, session and email strings, several nullable timestamps and a nullable decimal total. It
 * links to a set of portalcarrinhocompras child rows, a set of spodocumentos_master rows, one
 * spoPagServEmissoesDetalhes and one Users object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class portalcarrinhocompras_master
    {
        /// <summary>
        /// Creates both collections as empty HashSets, so callers can add child rows at once
        /// without a null check.
        /// </summary>
        public portalcarrinhocompras_master()
        {
            this.portalcarrinhocompras = new HashSet<portalcarrinhocompras>();
            this.spodocumentos_master = new HashSet<spodocumentos_master>();
        }
    
        public int ccm_id { get; set; }
        public bool ccm_status { get; set; }
        public string ccm_userid { get; set; }
        public Nullable<System.Guid> ccm_psdid { get; set; }
        public string ccm_sessionid { get; set; }
        public Nullable<short> ccm_estado { get; set; }
        public Nullable<System.DateTime> ccm_dtinsert { get; set; }
        public Nullable<System.DateTime> ccm_dtcheckout { get; set; }
        public bool ccm_consumidorfinal { get; set; }
        public string ccm_email { get; set; }
        public Nullable<decimal> ccm_valortotal { get; set; }
        public Nullable<System.DateTime> ccm_validade { get; set; }
        public string ccm_sibsid { get; set; }
        public Nullable<System.DateTime> ccm_sibsdtinsert { get; set; }
        public bool ccm_newenroll { get; set; }
    
        public virtual ICollection<portalcarrinhocompras> portalcarrinhocompras { get; set; }
        public virtual spoPagServEmissoesDetalhes spoPagServEmissoesDetalhes { get; set; }
        public virtual ICollection<spodocumentos_master> spodocumentos_master { get; set; }
        public virtual Users Users { get; set; }
    }
}
