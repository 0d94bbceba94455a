using ESPORT.Interfaces;
using System;

namespace ESPORT.BLL
{
    /// <summary>
    /// Defines a consent for a system user.
    /// </summary>
    public class EsportConsent : IConsent
    {
        /// <summary>
        /// Nullable, so a consent may exist here without an individual identifier.
        /// </summary>
        public Guid? IndConsentID { get; set; }

        /// <summary>
        /// Unique Consent ID identifier.
        /// </summary>
        public int ConsentID { get; set; }
        public bool IsImplicit { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Data, Expires and the other fields are stored as given; Expires is not worked out from
        /// Data and ValidDays in this class.
        /// </summary>
        public DateTime? Data { get; set; }
        public int ValidDays { get; set; }
        public DateTime? Expires { get; set; }
        public string Operator { get; set; }
        public bool Required { get; set; }
        public bool Value { get; set; }

    }
}
