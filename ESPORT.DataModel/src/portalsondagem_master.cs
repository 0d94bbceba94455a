/*
 * Master record of a poll question with optional start and end dates, audit GUIDs and times, and
 * two spoindusers navigations. It owns a collection of portalsondagem_detalhe rows, which the
 * constructor creates empty.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class portalsondagem_master
    {
        public portalsondagem_master()
        {
            // Starting with an empty set lets callers add detail rows before any are loaded.
            this.portalsondagem_detalhe = new HashSet<portalsondagem_detalhe>();
        }

        public int snm_id { get; set; }
        public string snm_pergunta { get; set; }
        /// <summary>
        /// Both bounds are nullable, so a poll may have no start, no end, or neither.
        /// </summary>
        public Nullable<System.DateTime> snm_inicio { get; set; }
        public Nullable<System.DateTime> snm_termino { get; set; }
        public Nullable<System.Guid> snm_opinsert { get; set; }
        public Nullable<System.DateTime> snm_dtinsert { get; set; }
        public Nullable<System.Guid> snm_opmodified { get; set; }
        public Nullable<System.DateTime> snm_dtmodified { get; set; }

        public virtual ICollection<portalsondagem_detalhe> portalsondagem_detalhe { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
