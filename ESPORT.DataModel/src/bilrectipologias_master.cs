/*
 * Entity keyed by an int, with a description, a status flag, a config string and audit columns. It
 * holds two child collections, bilrectipologias_detalhe and bileventos, and one reference to
 * sporecintos.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class bilrectipologias_master
    {
        /// <summary>
        /// Both collections start empty so details and events can be attached to a new instance
        /// before it is saved; a HashSet holds each instance once.
        /// </summary>
        public bilrectipologias_master()
        {
            this.bilrectipologias_detalhe = new HashSet<bilrectipologias_detalhe>();
            this.bileventos = new HashSet<bileventos>();
        }
    
        public int tma_id { get; set; }
        public string tma_descricao { get; set; }
        public Nullable<System.Guid> tma_recid { get; set; }
        public Nullable<bool> tma_status { get; set; }
        public Nullable<System.Guid> tma_opinsert { get; set; }
        public Nullable<System.DateTime> tma_dtinsert { get; set; }
        public Nullable<System.Guid> tma_opmodified { get; set; }
        public Nullable<System.DateTime> tma_dtmodified { get; set; }
        /// <summary>
        /// tma_config is a plain string, and this class does not check any structure inside it.
        /// </summary>
        public string tma_config { get; set; }
    
        public virtual ICollection<bilrectipologias_detalhe> bilrectipologias_detalhe { get; set; }
        public virtual sporecintos sporecintos { get; set; }
        public virtual ICollection<bileventos> bileventos { get; set; }
    }
}
