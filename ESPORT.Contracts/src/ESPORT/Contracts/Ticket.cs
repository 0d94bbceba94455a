using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using static ESPORT.Enums.BusinessEnums;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Service
    /// </summary>
    [DataContract]
    public class Ticket
    {
        /// <summary>
        /// Id of the ticket
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Title of the ticket
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Subtitle of the ticket
        /// </summary>
        [DataMember]
        public string Subtitle { get; set; }

        /// <summary>
        /// Text of the ticket
        /// </summary>
        [DataMember]
        public string Text { get; set; }

        /// <summary>
        /// Footer text of the ticket
        /// </summary>
        [DataMember]
        public string Footer { get; set; }

        /// <summary>
        /// Order
        /// </summary>
        [DataMember]
        public int Order { get; set; }

        /// <summary>
        /// Size of ticket in cards
        /// </summary>
        [DataMember]
        public short CardSizePortal { get; set; }

        /// <summary>
        /// Size of ticket in cards
        /// </summary>
        [DataMember]
        public short CardSizeSA { get; set; }

        /// <summary>
        /// Popup text of the ticket
        /// </summary>
        [DataMember]
        public string Popup { get; set; }

        /// <summary>
        /// Filter
        /// </summary>
        [DataMember]
        public string Filter { get; set; }

        /// <summary>
        /// Start date of the ticket
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// End date of the ticket
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Unavailable dates for the ticket
        /// </summary>
        [DataMember]
        public List<DateTime?> UnavailableDates { get; set; }

        /// <summary>
        /// True if it's a favorite
        /// </summary>
        [DataMember]
        public bool? Favorite { get; set; }

        /// <summary>
        /// The center of the ticket
        /// </summary>
        [DataMember]
        public Center Center { get; set; }

        /// <summary>
        /// The facility of the ticket
        /// </summary>
        [DataMember]
        public Facility Facilitiy { get; set; }

        /// <summary>
        /// The tax of the ticket
        /// </summary>
        [DataMember]
        public Tax Tax { get; set; }

        /// <summary>
        /// The event of the service
        /// </summary>
        [DataMember]
        public Event Event { get; set; }

        /// <summary>
        /// The project of the service
        /// </summary>
        [DataMember]
        public Project Project { get; set; }

        /// <summary>
        /// Schedule assigned to this ticket
        /// </summary>
        [DataMember]
        public Schedule Schedule { get; set; }

        /// <summary>
        /// True if ticket is published
        /// </summary>
        [DataMember]
        public bool Published { get; set; }

        /// <summary>
        /// True if ticket is a copy of an original
        /// </summary>
        [DataMember]
        public bool HasCopy { get; set; }

        /// <summary>
        /// Ticket family
        /// </summary>
        [DataMember]
        public Ticket Family { get; set; }

        /// <summary>
        /// The translations for the ticket
        /// </summary>
        [DataMember]
        public List<TicketTranslation> Translations { get; set; }

        /// <summary>
        /// The images of the ticket
        /// </summary>
        [DataMember]
        public List<TicketImage> Images { get; set; }

        /// <summary>
        /// The existing capacities for the service, identified by date
        /// </summary>
        [DataMember]
        public Dictionary<DateTime, int> Capacities { get; set; }

        [DataMember]
        public TicketFile TermsConditions { get; set; }
    }
}
