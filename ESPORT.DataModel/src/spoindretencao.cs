/*
 * Holds one record as plain settable properties: a required Guid key, nullable Guid references,
 * free-text notes, a date, a nullable status flag and insert and modify audit fields, with virtual
 * references to related classes.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spoindretencao
    {

        public System.Guid iret_id { get; set; }
        public Nullable<System.Guid> iret_indid { get; set; }
        public Nullable<System.Guid> iret_retid { get; set; }
        public string iret_notas { get; set; }
        public Nullable<System.DateTime> iret_data { get; set; }
        public Nullable<bool> iret_status { get; set; }
        public Nullable<System.Guid> iret_opinsert { get; set; }
        public Nullable<System.DateTime> iret_dtinsert { get; set; }
        public Nullable<System.Guid> iret_opmodified { get; set; }
        public Nullable<System.DateTime> iret_dtmodified { get; set; }
        

        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        /// <summary>
        /// Two properties share the spoindusers type, so each needs its own name; this class does
        /// not tie either one to a particular Guid field.
        /// </summary>
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual sporetencao sporetencao { get; set; }
    }
}
