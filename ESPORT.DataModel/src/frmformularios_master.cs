/*
 * Entity keyed by an int, with a title, a status flag and its date, a description and audit
 * columns. It holds collections of portalpacotes and frmformularios_perguntas, both started empty
 * in the constructor, and two references to spoindividuos.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class frmformularios_master
    {
        public frmformularios_master()
        {
            this.portalpacotes = new HashSet<portalpacotes>();
            this.frmformularios_perguntas = new HashSet<frmformularios_perguntas>();
        }
    
        public int frm_id { get; set; }
        public string frm_titulo { get; set; }
        /// <summary>
        /// Unlike most flags in this model, frm_status is a plain bool, so a new instance starts as
        /// false and it can never hold null.
        /// </summary>
        public bool frm_status { get; set; }
        public Nullable<System.DateTime> frm_statusdata { get; set; }
        public string frm_descricao { get; set; }
        public Nullable<System.DateTime> frm_dtinsert { get; set; }
        public Nullable<System.Guid> frm_opinsert { get; set; }
        public Nullable<System.DateTime> frm_dtmodified { get; set; }
        public Nullable<System.Guid> frm_opmodified { get; set; }
    
        /// <summary>
        /// The two spoindividuos references are separate relationships; the mapping, not the
        /// numeric suffix, sets which column each one uses.
        /// </summary>
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual ICollection<portalpacotes> portalpacotes { get; set; }
        public virtual ICollection<frmformularios_perguntas> frmformularios_perguntas { get; set; }
    }
}
