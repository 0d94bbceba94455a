/*
 * A record keyed by an int, with a nullable version number and Guid, that refers to one
 * spoprojectos and holds a spoprograma_aulas collection the constructor starts empty, so items can
 * be added to a new instance without a null check.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoprograma_master
    {
        public spoprograma_master()
        {
            this.spoprograma_aulas = new HashSet<spoprograma_aulas>();
        }
    
        public int prm_id { get; set; }
        public string prm_obs { get; set; }
        public Nullable<bool> prm_status { get; set; }
        public Nullable<int> prm_versao { get; set; }
        public Nullable<System.Guid> prm_proid { get; set; }
        public Nullable<System.Guid> prm_opinsert { get; set; }
        public Nullable<System.DateTime> prm_dtinsert { get; set; }
        public Nullable<System.Guid> prm_opmodified { get; set; }
        public Nullable<System.DateTime> prm_dtmodified { get; set; }
    
        public virtual ICollection<spoprograma_aulas> spoprograma_aulas { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
