/*
 * Holds one reporting row: an optional Guid, a center id and description, and two booleans,
 * HasInsurance and IsEnrolled, that start false.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ReportingRecord
    {
        [DataMember]
        public Nullable<Guid> IndId { get; set; } = null;
        [DataMember]
        public string CenId { get; set; } = null;
        [DataMember]
        public string CenDesc { get; set; } = null;
        [DataMember]
        public bool HasInsurance { get; set; } = false;
        [DataMember]
        public bool IsEnrolled { get; set; } = false;
    }
}
