using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// ShoppingCartActivityItem data
    /// </summary>
    [DataContract]
    public class ShoppingCartActivityItem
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
        /// Package ExclusionGroup extra detail (avoid changing web-api nuget)
        /// </summary>
        [DataMember]
        public string PackageExclusionGroup { get; set; } // Inscrição

        /// <summary>
        /// Title of the cart item
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// Subtitle of the class
        /// </summary>
        [DataMember]
        public string Subtitle { get; set; }

        /// <summary>
        /// Footer text of the cart item
        /// </summary>
        [DataMember]
        public string Footer { get; set; }

        /// <summary>
        /// Text of the cart item
        /// </summary>
        [DataMember]
        public string Text { get; set; }

        /// <summary>
        /// Popup text of the cart item
        /// </summary>
        [DataMember]
        public string Popup { get; set; }

        /// <summary>
        /// Mobile text of the cart item
        /// </summary>
        [DataMember]
        public string Mobile { get; set; }

        /// <summary>
        /// Start date of the Cart Item
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Minimum Bill date of the Cart Item
        /// </summary>
        [DataMember]
        public DateTime? MinDate { get; set; }

        /// <summary>
        /// Max Bill date of the Cart Item
        /// </summary>
        [DataMember]
        public DateTime? MaxDate { get; set; }

        /// <summary>
        /// Date of a bill for this cart item
        /// </summary>
        [DataMember]
        public DateTime? BillDate { get; set; }

        /// <summary>
        /// Max Date of a bill for this cart item
        /// </summary>
        [DataMember]
        public DateTime? MaxBillDate { get; set; }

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
        /// EnrollmentPersonId (for fast search on the enrollment)
        /// </summary>
        [DataMember]
        public Guid EnrollmentPersonId { get; set; } // Inscrição

        /// <summary>
        /// True if enrollment has contract to be signed
        /// </summary>
        [DataMember]
        public bool HasContract { get; set; }
        
        /// <summary>
        /// True if enrollment contract was signed
        /// </summary>
        [DataMember]
        public bool ContractSigned { get; set; }
        
        /// <summary>
        /// Flag to indicate the date the enrollment will start
        /// </summary>
        [DataMember]
        public bool ChooseDate { get; set; }
        
        /// <summary>
        /// Flag to indicate the enrollment is canceled
        /// </summary>
        [DataMember]
        public bool EnrollmentCanceled { get; set; }
        
        /// <summary>
        /// Flag to show the date of cancelation
        /// </summary>
        [DataMember]
        public DateTime? EnrollmentCanceledDate { get; set; }
        
        /// <summary>
        /// Flag to disable cancellation button
        /// </summary>
        [DataMember]
        public bool NotAllowedToCancel { get; set; }

        /// <summary>
        /// Value with recurrents text
        /// </summary>
        [DataMember]
        public string RecurrentValueText { get; set; }

        /// <summary>
        /// The center of the cart item
        /// </summary>
        [DataMember]
        public Center Center { get; set; }
        
        /// <summary>
        /// The service
        /// </summary>
        [DataMember]
        public Activity Family { get; set; }
        
        /// <summary>
        /// The tax of the cart item
        /// </summary>
        [DataMember]
        public Tax Tax { get; set; }

        /// <summary>
        /// The translations for the activity
        /// </summary>
        [DataMember]
        public List<ActivityTranslation> Translations { get; set; }

        /// <summary>
        /// The images of the activity
        /// </summary>
        [DataMember]
        public List<ActivityImage> Images { get; set; }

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
        public string EnrollmentCanceledReason { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public bool IsActivity { get; set; }

        [DataMember]
        public string MarkAs { get; set; }

        [DataMember]
        public DateTime? ValidationDate { get; set; }
    }
}
