using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// ShoppingCartDebtItem data
    /// </summary>
    [DataContract]
    public class ShoppingCartDebtItem
    {
        /// <summary>
        /// Date of a bill for this cart item
        /// </summary>
        [DataMember]
        public DateTime? BillDate { get; set; }

        /// <summary>
        /// Max date of a bill for this cart item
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
        /// Flag to indicate the date the enrollment will start
        /// </summary>
        [DataMember]
        public bool ChooseDate { get; set; } // Inscrição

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
        /// The center of the cart item
        /// </summary>
        [DataMember]
        public Center Center { get; set; }
        
        /// <summary>
        /// The project item
        /// </summary>
        [DataMember]
        public Project Project { get; set; }
        
        /// <summary>
        /// The tax of the cart item
        /// </summary>
        [DataMember]
        public Tax Tax { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public Guid? ItemId { get; set; }

        [DataMember]
        public int? CartRootId { get; set; }

        [DataMember]
        public int? ExecutionId { get; set; }

        [DataMember]
        public int? DebtId { get; set; }

        [DataMember]
        public int? PackageId { get; set; }

        [DataMember]
        public int? ProductId { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime? Date { get; set; }

        [DataMember]
        public string PeriodString { get; set; }

        [DataMember]
        public int? Semester { get; set; }

        [DataMember]
        public int? Year { get; set; }

        [DataMember]
        public Guid? TaxId { get; set; }

        [DataMember]
        public decimal? UnitPrice { get; set; }

        [DataMember]
        public decimal? Total { get; set; }

        [DataMember]
        public decimal Refund { get; set; }

        [DataMember]
        public decimal? VAT { get; set; }

        [DataMember]
        public bool? OneClick { get; set; }

        [DataMember]
        public string ReclectorId { get; set; }

        [DataMember]
        public string VisaCheckoutCallId { get; set; }
    }
}
