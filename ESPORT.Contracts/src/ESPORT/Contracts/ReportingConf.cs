/*
 * Holds one record under rc_ names: an int id starting at 0, an optional Guid, an optional short
 * and a modified timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ReportingConf
    {
        [DataMember]
        public int rc_id { get; set; } = 0;
        [DataMember]
        public Nullable<Guid> rc_indid { get; set; } = null;
        [DataMember]
        public Nullable<short> rc_opcaobase { get; set; } = null;
        [DataMember]
        public Nullable<DateTime> rc_dtmodified { get; set; } = null;
    }
}
