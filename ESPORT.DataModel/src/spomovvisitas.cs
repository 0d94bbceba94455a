/*
 * Holds one record with an int id, two required guid references, a required timestamp, a status
 * flag, audit fields and two int ids, plus a reference to one spoindividuos.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class spomovvisitas
    {
        public int vis_id { get; set; }
        /// <summary>
        /// Unlike most fields in these classes, this guid, vis_prpid and vis_data are not nullable.
        /// Every instance therefore carries a value for them, even when they were never assigned.
        /// </summary>
        public System.Guid vis_indid { get; set; }
        public Nullable<System.Guid> vis_indidc { get; set; }
        public System.Guid vis_prpid { get; set; }
        public System.DateTime vis_data { get; set; }
        public Nullable<bool> vis_status { get; set; }
        public Nullable<System.Guid> vis_opinsert { get; set; }
        public Nullable<System.DateTime> vis_dtinsert { get; set; }
        public Nullable<System.Guid> vis_opmodified { get; set; }
        public Nullable<System.DateTime> vis_dtmodified { get; set; }
        public Nullable<int> vis_scaidentity { get; set; }
        public Nullable<int> vid_disid { get; set; }

        public virtual spoindividuos spoindividuos { get; set; }
    }
}
