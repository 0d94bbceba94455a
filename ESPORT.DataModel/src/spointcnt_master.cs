/*
 * Represents one spointcnt_master header that gathers detail rows, error rows, linked
 * spodocumentos_master records and sposigma records. It points to a spocentros and a
 * spointcnt_drivers. The constructor creates the four child collections empty. cntm_ndocumentos,
 * cntm_tdebito and cntm_tcredito are stored values, not computed from the children.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spointcnt_master
    {
        public spointcnt_master()
        {
            // Empty HashSets let callers attach child rows immediately after construction without
            // checking for null.
            this.spodocumentos_master = new HashSet<spodocumentos_master>();
            this.spointcnt_detalhe = new HashSet<spointcnt_detalhe>();
            this.spointcnt_erros = new HashSet<spointcnt_erros>();
            this.sposigma = new HashSet<sposigma>();
        }
    
        public int cntm_id { get; set; }
        public Nullable<bool> cntm_empresa { get; set; }
        public string cntm_cenid { get; set; }
        public Nullable<System.DateTime> cntm_data { get; set; }
        public Nullable<int> cntm_cntid { get; set; }
        public Nullable<bool> cntm_status { get; set; }
        /// <summary>
        /// This property uses the prefix cnmt_ while its neighbours use cntm_, so code that finds
        /// members by prefix must refer to it by its exact name.
        /// </summary>
        public string cnmt_ficheiro { get; set; }
        public Nullable<System.DateTime> cntm_datainicial { get; set; }
        public Nullable<System.DateTime> cntm_datafinal { get; set; }
        public Nullable<int> cntm_ndocumentos { get; set; }
        public Nullable<decimal> cntm_tdebito { get; set; }
        public Nullable<decimal> cntm_tcredito { get; set; }
        public Nullable<System.Guid> cntm_opinsert { get; set; }
        public Nullable<System.DateTime> cntm_dtinsert { get; set; }
        public Nullable<System.Guid> cntm_opmodified { get; set; }
        public Nullable<System.DateTime> cntm_dtmodified { get; set; }
    
        public virtual spocentros spocentros { get; set; }
        public virtual ICollection<spodocumentos_master> spodocumentos_master { get; set; }
        public virtual ICollection<spointcnt_detalhe> spointcnt_detalhe { get; set; }
        public virtual spointcnt_drivers spointcnt_drivers { get; set; }
        public virtual ICollection<spointcnt_erros> spointcnt_erros { get; set; }
        public virtual ICollection<sposigma> sposigma { get; set; }
    }
}
