/*
 * Stores a query with its typeahead field list, and collects the questions that refer to it.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class frmformularios_queries
    {
        /// <summary>
        /// Starts the question set empty so it can be enumerated at once.
        /// </summary>
        public frmformularios_queries()
        {
            this.frmformularios_perguntas = new HashSet<frmformularios_perguntas>();
        }
    
        /// <summary>
        /// A string key, the same type as per_qryid on frmformularios_perguntas, which refers to
        /// it.
        /// </summary>
        public string qry_id { get; set; }
        public bool qry_status { get; set; }
        public string qry_query { get; set; }
        public string qry_typeaheadfields { get; set; }
        public string qry_qryfk_esport { get; set; }
        public Nullable<System.Guid> qry_opinsert { get; set; }
        public Nullable<System.DateTime> qry_dtinsert { get; set; }
        public Nullable<System.Guid> qry_opmodified { get; set; }
        public Nullable<System.DateTime> qry_dtmodified { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual ICollection<frmformularios_perguntas> frmformularios_perguntas { get; set; }
    }
}
