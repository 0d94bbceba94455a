/*
 * Entity keyed by an int, with text fields, a nullable status flag, audit columns and one
 * collection of bileventos. The constructor starts that collection empty so children can be added
 * to a new instance at once.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class bilicam
    {
        public bilicam()
        {
            this.bileventos = new HashSet<bileventos>();
        }
    
        public int ica_id { get; set; }
        public Nullable<bool> ica_status { get; set; }
        public string ica_nomefilmeIGAC { get; set; }
        public string ica_codigofilmeIGAC { get; set; }
        public string ica_classificacao { get; set; }
        public string ica_origem { get; set; }
        public string ica_realizador { get; set; }
        public string ica_produtor { get; set; }
        public string ica_distribuidor { get; set; }
        public Nullable<System.Guid> ica_opinsert { get; set; }
        public Nullable<System.DateTime> ica_dtinsert { get; set; }
        public Nullable<System.Guid> ica_opmodified { get; set; }
        public Nullable<System.DateTime> ica_dtmodified { get; set; }
    
        /// <summary>
        /// HashSet keeps one entry per instance, so adding the same bileventos object twice leaves
        /// a single child.
        /// </summary>
        public virtual ICollection<bileventos> bileventos { get; set; }
    }
}
