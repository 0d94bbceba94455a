/*
 * Data contract for a certificate with string Id and Type, IssuedDate, From and To kept as plain
 * strings rather than DateTime, so no date format is enforced here, and an IsConfigured flag.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class UserCertificate
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string IssuedDate { get; set; }
        [DataMember]
        public string From { get; set; }
        [DataMember]
        public string To { get; set; }
        [DataMember]
        public bool IsConfigured { get; set; }
    }
}
