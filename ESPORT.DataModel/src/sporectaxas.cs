/*
 * Data class for one row with an int key, seven nullable day flags, two time strings, a status
 * flag and a nullable Guid, linked to one sporecintos and one spotaxas object.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class sporectaxas
    {
        public int rtax_id { get; set; }
        /// <summary>
        /// Each of the seven day flags is separate and nullable, so any mix of days, including
        /// none, can be stored.
        /// </summary>
        public Nullable<bool> rtax_dom { get; set; }
        /// <summary>
        /// Times are kept as strings; this class does not parse them or check that rtax_hinicio
        /// comes before rtax_htermino.
        /// </summary>
        public string rtax_hinicio { get; set; }
        public string rtax_htermino { get; set; }
        public Nullable<bool> rtax_qua { get; set; }
        public Nullable<bool> rtax_qui { get; set; }
        public Nullable<bool> rtax_sab { get; set; }
        public Nullable<bool> rtax_seg { get; set; }
        public Nullable<bool> rtax_sex { get; set; }
        public Nullable<bool> rtax_status { get; set; }
        /// <summary>
        /// A nullable Guid held beside the spotaxas reference, and either may be null.
        /// </summary>
        public Nullable<System.Guid> rtax_taxid { get; set; }
        public Nullable<bool> rtax_ter { get; set; }
    
        public virtual sporecintos sporecintos { get; set; }
        public virtual spotaxas spotaxas { get; set; }
    }
}
