/*
 * Holds one record under rcp_ names: two int ids starting at 0, a Guid and two strings.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ReportingSharedCard
    {
        [DataMember]
        public int rcp_id { get; set; } = 0;
        [DataMember]
        public int rcp_rcdid{ get; set; } = 0;
        /// <summary>
        /// rcp_indid is a non-nullable Guid with no initializer, so an unset value serializes as
        /// Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid rcp_indid { get; set; } 
        [DataMember]
        public string rcp_sharedby { get; set; } = null;
        [DataMember]
        public string ind_nomecartao { get; set; } = null;
    }
}
