using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Center data
    /// </summary>
    [DataContract]
    public class Center
    {
        /// <summary>
        /// ID of the center
        /// </summary>
        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// Center description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Initials of the center
        /// </summary>
        [DataMember]
        public string Initials { get; set; }

        /// <summary>
        /// Latitude - XxYxZ format
        /// </summary>
        [DataMember]
        public decimal? Latitude { get; set; }

        /// <summary>
        /// Longitude - XxYxZ format
        /// </summary>
        [DataMember]
        public decimal? Longitude { get; set; }

        /// <summary>
        /// First line of the address of the center
        /// </summary>
        [DataMember]
        public string FirstAddress { get; set; }

        /// <summary>
        /// Second line of the address of the center
        /// </summary>
        [DataMember]
        public string SecondAddress { get; set; }

        /// <summary>
        /// Zip Code - XXXX-XXX format
        /// </summary>
        [DataMember]
        public string ZipCode { get; set; }

        /// <summary>
        /// First email contact
        /// </summary>
        [DataMember]
        public string FirstEmail { get; set; }

        /// <summary>
        /// Second email contact
        /// </summary>
        [DataMember]
        public string SecondEmail { get; set; }

        /// <summary>
        /// First phone contact
        /// </summary>
        [DataMember]
        public string FirstPhone { get; set; }

        /// <summary>
        /// Second phone contact
        /// </summary>
        [DataMember]
        public string SecondPhone { get; set; }

        /// <summary>
        /// Website of the center
        /// </summary>
        [DataMember]
        public string WebSite { get; set; }

        /// <summary>
        /// Remarks of the center
        /// </summary>
        [DataMember]
        public string Remarks { get; set; }

        /// <summary>
        /// Maximum Enrollments allowed on the center
        /// </summary>
        [DataMember]
        public int MaximumEnrollments { get; set; }

        /// <summary>
        /// Spots available
        /// </summary>
        [DataMember]
        public int? Vacancy { get; set; }

        /// <summary>
        /// Number of people currently enrolled
        /// </summary>
        [DataMember]
        public int CurrentlyEnrolled { get; set; }

        /// <summary>
        /// If the customer can be enrolled
        /// </summary>
        [DataMember]
        public bool CanEnroll { get; set; }

        /// <summary>
        /// Center image
        /// </summary>
        [DataMember]
        public string Image { get; set; }

        /// <summary>
        /// Check-in tolerance start
        /// </summary>
        [DataMember]
        public int CheckinToleranceStart { get; set; }

        /// <summary>
        /// Check-in tolerance end
        /// </summary>
        [DataMember]
        public int CheckinToleranceEnd { get; set; }

        /// <summary>
        /// Company name
        /// </summary>
        [DataMember]
        public string CompanyName { get; set; }

        /// <summary>
        /// Opening hour
        /// </summary>
        [DataMember]
        public int OpeningHour { get; set; }

        /// <summary>
        /// Closing hour
        /// </summary>
        [DataMember]
        public int ClosingHour { get; set; }

        [DataMember]
        public DateTime StartDate { get; set; }

        [DataMember]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// This has no DataMember, so the logo is never serialized and arrives as null on the
        /// receiving side.
        /// </summary>
        public byte[] Logo { get; set; }

        [DataMember]
        public Project Project { get; set; }
    }
}
