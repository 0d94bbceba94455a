/*
 * Assembly header with date, description and notes, minutes and notice files stored as bytes with
 * their file names, member, attendance and representation counts with their vote totals, two
 * nullable flags and audit fields. Its detail collection starts empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoassembleias_master
    {
        public spoassembleias_master()
        {
            this.spoassembleias_detalhe = new HashSet<spoassembleias_detalhe>();
        }

        public int ass_id { get; set; }
        public Nullable<System.DateTime> ass_data { get; set; }
        public string ass_descricao { get; set; }
        public string ass_obs { get; set; }
        /// <summary>
        /// The file content is held in memory as a byte array; ass_ataficheiro stores its file name
        /// separately.
        /// </summary>
        public byte[] ass_ata { get; set; }
        public string ass_ataficheiro { get; set; }
        public byte[] ass_convocatoria { get; set; }
        public string ass_convocatoriaficheiro { get; set; }
        /// <summary>
        /// These are plain stored counts; nothing in this class keeps them in step with the
        /// spoassembleias_detalhe collection.
        /// </summary>
        public Nullable<int> ass_nsocios { get; set; }
        public Nullable<int> ass_npresentes { get; set; }
        public Nullable<int> ass_nrepresentados { get; set; }
        public Nullable<int> ass_nsociosvotos { get; set; }
        public Nullable<int> ass_npresentesvotos { get; set; }
        public Nullable<int> ass_nrepresentadosvotos { get; set; }
        /// <summary>
        /// ass_estado and ass_status are two separate nullable flags.
        /// </summary>
        public Nullable<bool> ass_estado { get; set; }
        public Nullable<bool> ass_status { get; set; }
        public Nullable<System.Guid> ass_opinsert { get; set; }
        public Nullable<System.DateTime> ass_dtinsert { get; set; }
        public Nullable<System.Guid> ass_opmodified { get; set; }
        public Nullable<System.DateTime> ass_dtmodified { get; set; }

        public virtual ICollection<spoassembleias_detalhe> spoassembleias_detalhe { get; set; }
    }
}
