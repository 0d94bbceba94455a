/*
 * Request contract for family calls over the shared GeneralInputParameters members, with a nested
 * RegisterForm object.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FamilyInputParameters : GeneralInputParameters
    {
        [DataMember]
        public Guid? PersonId { get; set; }

        [DataMember]
        public string CountryId { get; set; }

        [DataMember]
        public string VAT { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Relationship is a nullable int and stays null when omitted, whereas UserFamily is a
        /// plain bool that defaults to false.
        /// </summary>
        [DataMember]
        public int? Relationship { get; set; }

        [DataMember]
        public RegisterForm RegisterForm { get; set; }

        [DataMember]
        public bool UserFamily { get; set; }
    }
}
