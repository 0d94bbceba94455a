/*
 * A record keyed by an int with two nullable dates, a text field, five numbered int? values, a
 * short count and op and dt fields; it refers to one spoprojectos and holds a
 * spocompetencias_master collection started empty.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoprograma_peravaliacao
    {
        public spoprograma_peravaliacao()
        {
            this.spocompetencias_master = new HashSet<spocompetencias_master>();
        }
    
        public int pava_id { get; set; }
        public Nullable<bool> pava_status { get; set; }
        public Nullable<System.Guid> pava_proid { get; set; }
        public Nullable<System.DateTime> pava_inicio { get; set; }
        public Nullable<System.DateTime> pava_termino { get; set; }
        public string pava_epoespecial { get; set; }
        /// <summary>
        /// The five pava_antxNsemana values share one pattern numbered 1 to 5; each can be null on
        /// its own, so code reading all five must handle a gap at any position.
        /// </summary>
        public Nullable<int> pava_antx1semana { get; set; }
        public Nullable<int> pava_antx2semana { get; set; }
        public Nullable<int> pava_antx3semana { get; set; }
        public Nullable<int> pava_antx4semana { get; set; }
        public Nullable<int> pava_antx5semana { get; set; }
        public Nullable<short> pava_navaliacao { get; set; }
        public Nullable<System.Guid> pava_opinsert { get; set; }
        public Nullable<System.DateTime> pava_dtinsert { get; set; }
        public Nullable<System.Guid> pava_opmodified { get; set; }
        public Nullable<System.DateTime> pava_dtmodified { get; set; }
    
        public virtual ICollection<spocompetencias_master> spocompetencias_master { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
    }
}
