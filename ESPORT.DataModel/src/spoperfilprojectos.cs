/*
 * Links one spoperfis row to one spoprojectos row, the latter through the Guid? pfp_proid. It adds
 * a string pfp_perfil and a bool? pfp_indicadores for that pair, plus audit stamps.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public class spoperfilprojectos
    {
        public int pfp_id { get; set; }
        public Nullable<int> pfp_prfid { get; set; }
        public Nullable<System.Guid> pfp_proid { get; set; }
        public string pfp_perfil { get; set; }
        public Nullable<bool> pfp_indicadores { get; set; }
        public Nullable<System.Guid> pfp_opinsert { get; set; }
        public Nullable<System.DateTime> pfp_dtinsert { get; set; }
        public Nullable<System.Guid> pfp_opmodified { get; set; }
        public Nullable<System.DateTime> pfp_dtmodified { get; set; }
    
        public virtual spoperfis spoperfis { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
