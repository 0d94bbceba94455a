/*
 * Describes one row with a name, notes, status and audit stamps, and is the shared side of the
 * link classes spoperfilespeciais, spoperfilindicadores, spoperfillistagens, spoperfilmenu and
 * spoperfilprojectos. Each of those holds a single spoperfis reference, and this class holds a
 * collection of each, plus a collection of spoindusers.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoperfis
    {
        /// <summary>
        /// All six collections start empty, so a new row can collect its links before saving. No
        /// Equals override exists, so duplicates are detected by object reference only.
        /// </summary>
        public spoperfis()
        {
            this.spoindusers = new HashSet<spoindusers>();
            this.spoperfilespeciais = new HashSet<spoperfilespeciais>();
            this.spoperfilindicadores = new HashSet<spoperfilindicadores>();
            this.spoperfillistagens = new HashSet<spoperfillistagens>();
            this.spoperfilmenu = new HashSet<spoperfilmenu>();
            this.spoperfilprojectos = new HashSet<spoperfilprojectos>();
        }
    
        public int prf_id { get; set; }
        public string prf_nome { get; set; }
        public string prf_obs { get; set; }
        public Nullable<bool> prf_status { get; set; }
        public Nullable<System.Guid> prf_opinsert { get; set; }
        public Nullable<System.DateTime> prf_dtinsert { get; set; }
        public Nullable<System.Guid> prf_opmodified { get; set; }
        public Nullable<System.DateTime> prf_dtmodified { get; set; }
    
        public virtual ICollection<spoindusers> spoindusers { get; set; }
        public virtual ICollection<spoperfilespeciais> spoperfilespeciais { get; set; }
        public virtual ICollection<spoperfilindicadores> spoperfilindicadores { get; set; }
        public virtual ICollection<spoperfillistagens> spoperfillistagens { get; set; }
        public virtual ICollection<spoperfilmenu> spoperfilmenu { get; set; }
        public virtual ICollection<spoperfilprojectos> spoperfilprojectos { get; set; }
    }
}
