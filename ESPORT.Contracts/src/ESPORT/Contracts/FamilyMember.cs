using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// FamilyMember Member
    /// </summary>
    [DataContract]
    public class FamilyMember
    {
        /// <summary>
        /// Id
        /// </summary>
        [DataMember]
        public Guid PersonId { get; set; }

        /// <summary>
        /// UserId
        /// </summary>
        [DataMember]
        public string UserId { get; set; }

        /// <summary>
        /// Segment of the member
        /// </summary>
        [DataMember]
        public Segment Segment { get; set; }

        /// <summary>
        /// Center
        /// </summary>
        [DataMember]
        public string CenterId { get; set; }

        /// <summary>
        /// Center title
        /// </summary>
        [DataMember]
        public string CenterTitle { get; set; }

        /// <summary>
        /// Status
        /// </summary>
        [DataMember]
        public Enums.FamilyMemberStatus Status { get; set; }

        /// <summary>
        /// If the member is the main holder of the family
        /// </summary>
        [DataMember]
        public bool IsFamilyHead { get; set; }

        /// <summary>
        /// Participant Name
        /// </summary>
        [DataMember]
        public string FullName { get; set; }

        /// <summary>
        /// Relationship
        /// </summary>
        [DataMember]
        public string Relationship { get; set; }

        /// <summary>
        /// Card name
        /// </summary>
        [DataMember]
        public string CardName { get; set; }

        /// <summary>
        /// CardNumber
        /// </summary>
        [DataMember]
        public string CardNumber { get; set; }

        /// <summary>
        /// Photo
        /// </summary>
        [DataMember]
        public string Photo { get; set; }

        /// <summary>
        /// VAT
        /// </summary>
        [DataMember]
        public Segment VAT { get; set; }

        /// <summary>
        /// IBAN
        /// </summary>
        [DataMember]
        public string IBAN { get; set; }

        /// <summary>
        /// Current balance of the participant
        /// </summary>
        [DataMember]
        public decimal? UlSaldo { get; set; }

        /// <summary>
        /// Date Of Birth (Required to participating in e-sport)
        /// </summary>
        [DataMember]
        public DateTime DateOfBirth { get; set; }

        /// <summary>
        /// The mail (Required to participating in e-sport)
        /// </summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Formated string with the email info of the participant
        /// </summary>
        [DataMember]
        public string EmailInfo { get; set; }

        /// <summary>
        /// Formated string with phone numbers of the participant
        /// </summary>
        [DataMember]
        public string PhoneInfo { get; set; }
    }
}
