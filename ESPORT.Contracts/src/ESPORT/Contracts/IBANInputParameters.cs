/*
 * IBAN request for an IndId. SDD and CreateIfNotExists are plain bools that arrive as false when
 * omitted, and the IBAN text is carried as given.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class IBANInputParameters : GeneralInputParameters
    {
        [DataMember]
        public Guid? IndId { get; set; }

        [DataMember]
        public string IBAN { get; set; }

        [DataMember]
        public bool SDD { get; set; }

        [DataMember]
        public bool CreateIfNotExists { get; set; }

        [DataMember]
        public string IndCenIdInsc { get; set; }
    }
}
