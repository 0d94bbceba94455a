/*
 * Holds one stored answer to a form question. It is tied to its answer set by resp_rmaid, to the
 * question by resp_perid, and optionally to a selectable option by resp_prpid.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class frmrespostas
    {
        /// <summary>
        /// Starts the file set empty so it can be enumerated at once.
        /// </summary>
        public frmrespostas()
        {
            this.frmrespostas_blobs = new HashSet<frmrespostas_blobs>();
        }
    
        public int resp_id { get; set; }
        public Nullable<int> resp_rmaid { get; set; }
        public Nullable<int> resp_perid { get; set; }
        public Nullable<int> resp_prpid { get; set; }
        /// <summary>
        /// Slots for several kinds of value: text, two each of dates, times (kept as strings),
        /// integers and decimals, and one boolean. Nothing in this class decides which slots are
        /// filled for a given question.
        /// </summary>
        public string resp_str { get; set; }
        public Nullable<System.DateTime> resp_data1 { get; set; }
        public Nullable<System.DateTime> resp_data2 { get; set; }
        public string resp_hora1 { get; set; }
        public string resp_hora2 { get; set; }
        public Nullable<int> resp_int1 { get; set; }
        public Nullable<int> resp_int2 { get; set; }
        public Nullable<decimal> resp_dec1 { get; set; }
        public Nullable<decimal> resp_dec2 { get; set; }
        public Nullable<bool> resp_bit { get; set; }
        public Nullable<int> resp_ordem { get; set; }
        public string resp_bdvalor { get; set; }
        public string resp_bdtexto { get; set; }
    
        public virtual frmformularios_perguntas_respostaspossiveis frmformularios_perguntas_respostaspossiveis { get; set; }
        public virtual ICollection<frmrespostas_blobs> frmrespostas_blobs { get; set; }
        public virtual frmrespostas_master frmrespostas_master { get; set; }
        public virtual frmformularios_perguntas frmformularios_perguntas { get; set; }
    }
}
