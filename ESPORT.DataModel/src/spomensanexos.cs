/*
 * Holds one attachment record: an id, a guid reference, the file bytes, the file name and audit
 * fields, with two navigation references to related records.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spomensanexos
    {
        public System.Guid max_id { get; set; }
        public Nullable<System.Guid> max_msgid { get; set; }
        /// <summary>
        /// The whole file content sits in this array, so any instance that holds it keeps every
        /// byte in memory.
        /// </summary>
        public byte[] max_anexo { get; set; }
        public string max_nomeficheirocomextensao { get; set; }
        public Nullable<System.Guid> max_opinsert { get; set; }
        public Nullable<System.DateTime> max_dtinsert { get; set; }
        public Nullable<bool> max_optimized { get; set; }

        public virtual spoindusers spoindusers { get; set; }
        public virtual spocontactos spocontactos { get; set; }
    }
}
