/*
 * Entity keyed by an int, with text and number fields, a short state code and audit columns. It
 * has one child collection of bilidentificadores, started empty in the constructor, and single
 * references to bilrectipologias_master, bilsetores and two spoindusers, all virtual so related
 * data can be loaded lazily.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class bilrectipologias_detalhe
    {
        public bilrectipologias_detalhe()
        {
            this.bilidentificadores = new HashSet<bilidentificadores>();
        }
    
        public int tde_id { get; set; }
        public Nullable<int> tde_tmaid { get; set; }
        public Nullable<bool> tde_status { get; set; }
        public Nullable<int> tde_setid { get; set; }
        public string tde_setor { get; set; }
        public string tde_fila { get; set; }
        /// <summary>
        /// tde_numero is a nullable int, so an unset number is null rather than 0.
        /// </summary>
        public Nullable<int> tde_numero { get; set; }
        /// <summary>
        /// tde_estado is a nullable short; null means no state has been set, which is distinct from
        /// 0.
        /// </summary>
        public Nullable<short> tde_estado { get; set; }
        public Nullable<System.Guid> tde_opinsert { get; set; }
        public Nullable<System.DateTime> tde_dtinsert { get; set; }
        public Nullable<System.Guid> tde_opmodified { get; set; }
        public Nullable<System.DateTime> tde_dtmodified { get; set; }
    
        public virtual ICollection<bilidentificadores> bilidentificadores { get; set; }
        public virtual bilrectipologias_master bilrectipologias_master { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual bilsetores bilsetores { get; set; }
    }
}
