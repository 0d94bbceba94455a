/*
 * Represents one spointfc_master header: status, file name, date range, document count and total.
 * It links to a spocentros and a spointcnt_drivers and owns spointfc_detalhe lines and related
 * spodocumentos_master rows. The constructor creates both child collections empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spointfc_master
    {
        public spointfc_master()
        {
            this.spodocumentos_master = new HashSet<spodocumentos_master>();
            this.spointfc_detalhe = new HashSet<spointfc_detalhe>();
        }
    
        public int ifc_id { get; set; }
        public Nullable<bool> ifc_status { get; set; }
        public string ifc_ficheiro { get; set; }
        public string ifc_empresa { get; set; }
        public string ifc_cenid { get; set; }
        public Nullable<System.DateTime> ifc_data { get; set; }
        public Nullable<int> ifc_cntdid { get; set; }
        public Nullable<System.DateTime> ifc_datainicial { get; set; }
        public Nullable<System.DateTime> ifc_datafinal { get; set; }
        public Nullable<int> ifc_ndocumentos { get; set; }
        /// <summary>
        /// ifc_total and ifc_ndocumentos are stored values that nothing in this class derives from
        /// the spointfc_detalhe lines, so code that changes the lines must keep them in step.
        /// </summary>
        public Nullable<decimal> ifc_total { get; set; }
        public Nullable<System.Guid> ifc_opinsert { get; set; }
        public Nullable<System.DateTime> ifc_dtinsert { get; set; }
        public Nullable<System.Guid> ifc_opmodified { get; set; }
        public Nullable<System.DateTime> ifc_dtmodified { get; set; }
    
        public virtual spocentros spocentros { get; set; }
        public virtual ICollection<spodocumentos_master> spodocumentos_master { get; set; }
        public virtual spointcnt_drivers spointcnt_drivers { get; set; }
        public virtual ICollection<spointfc_detalhe> spointfc_detalhe { get; set; }
    }
}
