using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Nullable ids and flags mean "not given". RenewFrom is a real DateTime, while Date stays a
    /// string.
    /// </summary>
    [DataContract]
    public class EnrollmentInputParameters : GeneralInputParameters
    {
        [DataMember]
        public bool? Status { get; set; }

        [DataMember]
        public Guid? CprId { get; set; }

        [DataMember]
        public Guid? InsId { get; set; }

        [DataMember]
        public Guid? TaxId { get; set; }

        [DataMember]
        public DateTime? RenewFrom { get; set; }

        [DataMember]
        public string Date { get; set; }

        /// <summary>
        /// Used for minimum 'ins_dtinsinscricao' filter value.
        /// It's not taking into account with null value.
        /// </summary>
        [DataMember]
        public int? ThorMin { get; set; }

        /// <summary>
        /// Used for maximum 'ins_dtinsinscricao' filter value.
        /// It's taking into account with null value.
        /// </summary>
        [DataMember]
        public int? ThorMax { get; set; }

        /// <summary>
        /// These bools default to false when omitted.
        /// </summary>
        [DataMember]
        public bool CheckInscES { get; set; }

        [DataMember]
        public bool CheckSchedule { get; set; }

        [DataMember]
        public bool IncludeMandatoryTaxes { get; set; }
    }
}
