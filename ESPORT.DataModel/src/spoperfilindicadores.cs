/*
 * Links one spoperfis row to one spoindicadordef row through the nullable pfi_prfid and pfi_idcid,
 * with audit stamps; either id may be null, so either reference may be absent.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoperfilindicadores
    {
        public int pfi_id { get; set; }
        public Nullable<int> pfi_prfid { get; set; }
        public Nullable<int> pfi_idcid { get; set; }
        public Nullable<System.Guid> pfi_opinsert { get; set; }
        public Nullable<System.DateTime> pfi_dtinsert { get; set; }
        public Nullable<System.Guid> pfi_opmodified { get; set; }
        public Nullable<System.DateTime> pfi_dtmodified { get; set; }
    
        public virtual spoindicadordef spoindicadordef { get; set; }
        public virtual spoperfis spoperfis { get; set; }
    }
}
