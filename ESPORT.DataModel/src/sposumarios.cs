/*
 * Holds one summary text for a schedule, a user and an optional programme class, with a date, a
 * sequence number and audit stamps, and owns the sposumarios_exercicios lines that detail it. The
 * constructor creates that list empty, and the three single references start null.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sposumarios
    {
        public sposumarios()
        {
            this.sposumarios_exercicios = new HashSet<sposumarios_exercicios>();
        }
    
        public int sum_id { get; set; }
        public Nullable<System.Guid> sum_horid { get; set; }
        public Nullable<System.Guid> sum_indid { get; set; }
        public Nullable<int> sum_praid { get; set; }
        public string sum_sumario { get; set; }
        public Nullable<System.DateTime> sum_data { get; set; }
        /// <summary>
        /// sum_seq is nullable, so any ordering by it has to decide where rows with no sequence go.
        /// </summary>
        public Nullable<int> sum_seq { get; set; }
        public Nullable<System.Guid> sum_opinsert { get; set; }
        public Nullable<System.DateTime> sum_dtinsert { get; set; }
        public Nullable<System.Guid> sum_opmodified { get; set; }
        public Nullable<System.DateTime> sum_dtmodified { get; set; }
    
        public virtual spohorarios_master spohorarios_master { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoprograma_aulas spoprograma_aulas { get; set; }
        public virtual ICollection<sposumarios_exercicios> sposumarios_exercicios { get; set; }
    }
}
