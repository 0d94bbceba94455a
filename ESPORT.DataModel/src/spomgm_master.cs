/*
 * Holds one master record with a status flag, a string reference, a date, a string period field
 * and audit fields. It owns a set of spomgm_detalhe rows, and each row carries a spomgm_master
 * reference of its own.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spomgm_master
    {
        public spomgm_master()
        {
            // The detail set starts empty, so rows can be added to a new master right away.
            // Because it is a set, adding the same instance twice keeps one entry.
            this.spomgm_detalhe = new HashSet<spomgm_detalhe>();
        }

        public System.Guid mgm_id { get; set; }
        public Nullable<bool> mgm_status { get; set; }
        public string mgm_cenid { get; set; }
        public Nullable<System.DateTime> mgm_data { get; set; }
        public string mgm_anomes { get; set; }
        public Nullable<System.Guid> mgm_opinsert { get; set; }
        public Nullable<System.DateTime> mgm_dtinsert { get; set; }
        public Nullable<System.Guid> mgm_opmodified { get; set; }
        public Nullable<System.DateTime> mgm_dtmodified { get; set; }

        public virtual spocentros spocentros { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual ICollection<spomgm_detalhe> spomgm_detalhe { get; set; }
    }
}
