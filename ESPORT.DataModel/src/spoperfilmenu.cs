/*
 * Links one spoperfis row to one spomenu row, keyed on the menu side by the string pfm_menid, and
 * stores the string pfm_permissao for that pair; nothing here limits which text it may hold.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoperfilmenu
    {
        public int pfm_id { get; set; }
        public Nullable<int> pfm_prfid { get; set; }
        public string pfm_menid { get; set; }
        public string pfm_permissao { get; set; }
        public Nullable<System.Guid> pfm_opinsert { get; set; }
        public Nullable<System.DateTime> pfm_dtinsert { get; set; }
        public Nullable<System.Guid> pfm_opmodified { get; set; }
        public Nullable<System.DateTime> pfm_dtmodified { get; set; }
    
        public virtual spomenu spomenu { get; set; }
        public virtual spoperfis spoperfis { get; set; }
    }
}
