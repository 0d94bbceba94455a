/*
 * Describes one spointcnt_tiposlinha entry: a nullable short cntl_ordem and several text fields.
 * It belongs to a spointcnt_drivers and owns a collection of spointcnt_camposdriver entries.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spointcnt_tiposlinha
    {
        public spointcnt_tiposlinha()
        {
            // The child collection starts as an empty HashSet, so a new instance can take
            // spointcnt_camposdriver entries straight away.
            this.spointcnt_camposdriver = new HashSet<spointcnt_camposdriver>();
        }
    
        public int cntl_id { get; set; }
        public Nullable<int> cntl_cntdid { get; set; }
        public Nullable<short> cntl_ordem { get; set; }
        public string cntl_tipolinha { get; set; }
        public string cntl_posficheiro { get; set; }
        public string cntl_documentos { get; set; }
        public Nullable<System.Guid> cntl_opinsert { get; set; }
        public Nullable<System.DateTime> cntl_dtinsert { get; set; }
        public Nullable<System.Guid> cntl_opmodified { get; set; }
        public Nullable<System.DateTime> cntl_dtmodified { get; set; }
    
        public virtual ICollection<spointcnt_camposdriver> spointcnt_camposdriver { get; set; }
        public virtual spointcnt_drivers spointcnt_drivers { get; set; }
    }
}
