/*
 * Links one spoperfis row to one spolistagens row through the nullable pfl_prfid and pfl_lisid,
 * with audit stamps; either id may be null, so either reference may be absent.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoperfillistagens
    {
        public int pfl_id { get; set; }
        public Nullable<int> pfl_prfid { get; set; }
        public Nullable<int> pfl_lisid { get; set; }
        public Nullable<System.Guid> pfl_opinsert { get; set; }
        public Nullable<System.DateTime> pfl_dtinsert { get; set; }
        public Nullable<System.Guid> pfl_opmodified { get; set; }
        public Nullable<System.DateTime> pfl_dtmodified { get; set; }
    
        public virtual spolistagens spolistagens { get; set; }
        public virtual spoperfis spoperfis { get; set; }
    }
}
