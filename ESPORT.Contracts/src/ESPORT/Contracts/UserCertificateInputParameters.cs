/*
 * User-certificate request. Every member is a string, including IssuedDate and the From and To
 * range, so no dates are parsed here.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts {
    [DataContract]
    public class UserCertificateInputParameters : GeneralInputParameters {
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
    }
}
