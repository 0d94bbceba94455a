using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// ShoppingCartTicketItem data
    /// </summary>
    [DataContract]
    public class ShoppingCartTicketItem
    {
        /// <summary>
        /// Package ID
        /// </summary>
        [DataMember]
        public int PackageId { get; set; } // Inscrição

        /// <summary>
        /// Package segment ID
        /// </summary>
        [DataMember]
        public int? PackageSegmentId { get; set; } // Inscrição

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
        /// Popup text of the ticket
        /// </summary>
        [DataMember]
        public string Popup { get; set; }

        /// <summary>
        /// Start date of the Cart Item
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Minimum date
        /// </summary>
        [DataMember]
        public DateTime? MinDate { get; set; }

        /// <summary>
        /// Max date
        /// </summary>
        [DataMember]
        public DateTime? MaxDate { get; set; }

        /// <summary>
        /// Start hour of the Cart Item (using best dimension: HH:mm)
        /// </summary>
        [DataMember]
        public string StartHour { get; set; }

        /// <summary>
        /// End hour of the Cart Item (using best dimension: HH:mm)
        /// </summary>
        [DataMember]
        public string EndHour { get; set; }

        /// <summary>
        /// The quantity. 
        /// </summary>
        [DataMember]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// The value
        /// </summary>
        [DataMember]
        public decimal Value { get; set; }

        /// <summary>
        /// Debt description (for custom items)
        /// </summary>
        [DataMember]
        public string DebtDescription { get; set; }

        /// <summary>
        /// EnrollmentId (for fast search on the enrollment)
        /// </summary>
        [DataMember]
        public Guid EnrollmentId { get; set; } // Inscrição

        /// <summary>
        /// The service
        /// </summary>
        [DataMember]
        public Ticket Family { get; set; }

        /// <summary>
        /// The center of the cart item
        /// </summary>
        [DataMember]
        public Center Center { get; set; }

        /// <summary>
        /// The tax of the cart item
        /// </summary>
        [DataMember]
        public Tax Tax { get; set; }

        /// <summary>
        /// The event of the ticket
        /// </summary>
        [DataMember]
        public Event Event { get; set; }

        /// <summary>
        /// Unavailable dates for the ticket
        /// </summary>
        [DataMember]
        public List<DateTime?> UnavailableDates { get; set; }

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

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public Guid? ItemId { get; set; }

        [DataMember]
        public string ItemType { get; set; }

        [DataMember]
        public Guid? RootAssemblyId { get; set; }

        [DataMember]
        public FileDto Image { get; set; }

        [DataMember]
        public FileDto Thumb { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }

        [DataMember]
        public DateTime? FinishDate { get; set; }

        [DataMember]
        public string PlaceIdentification { get; set; }

        [DataMember]
        public int? EventId { get; set; }

        [DataMember]
        public int? SpoServiceId { get; set; }

        [DataMember]
        public decimal? UnitPrice { get; set; }

        [DataMember]
        public decimal? TotalPrice { get; set; }

        [DataMember]
        public decimal RefundPrice { get; set; }

        [DataMember]
        public decimal? VAT { get; set; }

        [DataMember]
        public int? ProductId { get; set; }

        [DataMember]
        public DateTime? BillDate { get; set; }

        [DataMember]
        public bool EnrollmentCanceled { get; set; }

        [DataMember]
        public DateTime? EnrollmentCanceledDate { get; set; }

        [DataMember]
        public DateTime? ActivityDate { get; set; }

        [DataMember]
        public DateTime? ActivityStartTime { get; set; }

        [DataMember]
        public DateTime? ActivityEndTime { get; set; }

        [DataMember]
        public int? ActivityId { get; set; }

        [DataMember]
        public string ActivityName { get; set; }

        [DataMember]
        public string ActivityUnitName { get; set; }

        [DataMember]
        public string RoomTitle { get; set; }

        [DataMember]
        public string TicketDescription { get; set; }

        [DataMember]
        public string TicketDescription2 { get; set; }

        [DataMember]
        public string SeatDescription { get; set; }

        [DataMember]
        public string BuyerCustomerTaxID { get; set; }

        [DataMember]
        public string NIF { get; set; }

        [DataMember]
        public string PersonDocumentId { get; set; }

        [DataMember]
        public string CustomerAddress { get; set; }

        [DataMember]
        public string CustomerCity { get; set; }

        [DataMember]
        public int? CustomerCountry { get; set; }

        [DataMember]
        public string CustomerPostCode { get; set; }

        [DataMember]
        public TicketFile TermsConditions { get; set; }
    }
}
