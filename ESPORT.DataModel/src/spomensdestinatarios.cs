/*
 * Holds one recipient entry: its own id, two guid references, a read flag with a read date, and
 * audit fields, plus three navigation references to two types.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spomensdestinatarios
    {
        public System.Guid mdst_id { get; set; }
        public Nullable<System.Guid> mdst_msgid { get; set; }
        public Nullable<System.Guid> mdst_destinatario { get; set; }
        /// <summary>
        /// Null, false and true are distinct values here, so any code that tests this flag must
        /// decide how null is read.
        /// </summary>
        public Nullable<bool> mdst_leu { get; set; }
        public Nullable<System.DateTime> mdst_dataleitura { get; set; }
        public Nullable<System.Guid> max_opinsert { get; set; }
        public Nullable<System.DateTime> max_dtinsert { get; set; }

        public virtual spocontactos spocontactos { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        /// <summary>
        /// A second spoindusers reference, kept as a distinct relationship from spoindusers.
        /// </summary>
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
