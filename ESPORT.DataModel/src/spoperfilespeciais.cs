/*
 * Links one spoperfis row to one spoespeciais row through the nullable pfe_prfid and pfe_pespid,
 * with audit stamps; a row may exist with either id null.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoperfilespeciais
    {
        public int pfe_id { get; set; }
        public Nullable<int> pfe_prfid { get; set; }
        public Nullable<int> pfe_pespid { get; set; }
        public Nullable<System.Guid> pfe_opinsert { get; set; }
        public Nullable<System.DateTime> pfe_dtinsert { get; set; }
        public Nullable<System.Guid> pfe_opmodified { get; set; }
        public Nullable<System.DateTime> pfe_dtmodified { get; set; }
    
        public virtual spoespeciais spoespeciais { get; set; }
        public virtual spoperfis spoperfis { get; set; }
    }
}
