/*
 * A record keyed by an int that refers to one spoprograma_master and owns two collections,
 * spoprograma_exercicios and sposumarios, both created empty by the constructor so a new instance
 * can take items at once.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public class spoprograma_aulas
    {
        public spoprograma_aulas()
        {
            this.spoprograma_exercicios = new HashSet<spoprograma_exercicios>();
            this.sposumarios = new HashSet<sposumarios>();
        }
    
        public int pra_id { get; set; }
        public Nullable<int> pra_prmid { get; set; }
        public Nullable<bool> pra_status { get; set; }
        /// <summary>
        /// Ten int? values in pairs named ini and fim for 1x to 5x; from 2x on the fim member is
        /// declared before its ini, so code must match them by name, not by declaration order.
        /// </summary>
        public Nullable<int> pra_naulaini1x { get; set; }
        public Nullable<int> pra_naulafim1x { get; set; }
        public Nullable<int> pra_naulafim2x { get; set; }
        public Nullable<int> pra_naulaini2x { get; set; }
        public Nullable<int> pra_naulafim3x { get; set; }
        public Nullable<int> pra_naulaini3x { get; set; }
        public Nullable<int> pra_naulafim4x { get; set; }
        public Nullable<int> pra_naulaini4x { get; set; }
        public Nullable<int> pra_naulafim5x { get; set; }
        public Nullable<int> pra_naulaini5x { get; set; }
        public string pra_sumario { get; set; }
        public Nullable<int> pra_seq { get; set; }
        public Nullable<System.Guid> pra_opinsert { get; set; }
        public Nullable<System.DateTime> pra_dtinsert { get; set; }
        public Nullable<System.Guid> pra_opmodified { get; set; }
        public Nullable<System.DateTime> pra_dtmodified { get; set; }
    
        public virtual spoprograma_master spoprograma_master { get; set; }
        public virtual ICollection<spoprograma_exercicios> spoprograma_exercicios { get; set; }
        public virtual ICollection<sposumarios> sposumarios { get; set; }
    }
}
