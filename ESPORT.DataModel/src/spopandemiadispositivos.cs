/*
 * Links one spopandemiacentros row to one spodispositivosgrupos row with a status flag and audit
 * stamps. Both link ids are nullable, so a row may exist with either side unset.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spopandemiadispositivos
    {
        public int pgd_id { get; set; }
        public Nullable<int> pgd_pceid { get; set; }
        public Nullable<int> pgd_dgrid { get; set; }
        public Nullable<bool> pgd_status { get; set; }
        public Nullable<System.Guid> pgd_opmodified { get; set; }
        public Nullable<System.DateTime> pgd_dtmodified { get; set; }
        public Nullable<System.Guid> pgd_opinserted { get; set; }
        public Nullable<System.DateTime> pgd_dtinserted { get; set; }
    
        public virtual spodispositivosgrupos spodispositivosgrupos { get; set; }
        public virtual spopandemiacentros spopandemiacentros { get; set; }
    }
}
