/*
 * Holds one record with a guid id, two int ids, an int type, two status flags, a timestamp, and
 * two free strings for parameters and result. It references spodispositivos and sposerversca.
 */
using System;

namespace ESPORT.DataModel
{
    public partial class sponotifications
    {
        public System.Guid ntf_id { get; set; }
        public Nullable<int> ntf_scaidentity { get; set; }
        public Nullable<int> ntf_disid { get; set; }
        public Nullable<int> ntf_type { get; set; }
        public Nullable<bool> ntf_scastatus { get; set; }
        public Nullable<bool> ntf_disstatus { get; set; }
        public Nullable<System.DateTime> ntf_date { get; set; }
        /// <summary>
        /// Plain strings, so nothing here parses or checks their contents.
        /// </summary>
        public string ntf_params { get; set; }
        public string ntf_result { get; set; }

        public virtual spodispositivos spodispositivos { get; set; }
        public virtual sposerversca sposerversca { get; set; }
    }
}
