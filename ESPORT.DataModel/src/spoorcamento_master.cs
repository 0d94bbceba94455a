/*
 * Holds one master record with a string reference, a string period, a decimal total and audit
 * fields. It links to one spocentros and owns a set of spoorcamento_detalhe lines, which the
 * constructor starts empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoorcamento_master
    {
        public spoorcamento_master()
        {
            // Starting empty lets lines be added to a new master at once.
            this.spoorcamento_detalhe = new HashSet<spoorcamento_detalhe>();
        }

        public int orm_id { get; set; }
        public string orm_cenid { get; set; }
        public string orm_anomes { get; set; }
        /// <summary>
        /// Stored on its own; nothing in this class recomputes it from the detail lines, so it
        /// changes only when set.
        /// </summary>
        public Nullable<decimal> orm_total { get; set; }
        public Nullable<System.Guid> orm_opinsert { get; set; }
        public Nullable<System.DateTime> orm_dtinsert { get; set; }
        public Nullable<System.Guid> orm_opmodified { get; set; }
        public Nullable<System.DateTime> orm_dtmodified { get; set; }

        public virtual spocentros spocentros { get; set; }
        public virtual ICollection<spoorcamento_detalhe> spoorcamento_detalhe { get; set; }
    }
}
