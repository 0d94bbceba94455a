/*
 * Contract for one line of a financial document. It holds quantity, unit price, tax and four
 * discount kinds, each as a code and percentage pair, plus debt dates, an optional reversal key
 * and a list of IFinancialDocumentJustification entries. All members are read-write.
 */
namespace ESPORT.Interfaces.FinancialDocument
{
    using System;
    using System.Collections.Generic;

    public interface IFinancialDocumentLine
    {
        Guid Id { get; set; }
        /// <summary>
        /// OriginalDetailId is nullable while Id is a required Guid, so every line has its own
        /// identity whether or not it refers back to another detail.
        /// </summary>
        Guid? OriginalDetailId { get; set; }
        Guid? InscriptionId { get; set; }
        bool? Is13Month { get; set; }
        bool? PartialCharge { get; set; }
        string Description { get; set; }
        string DescriptionExtended { get; set; }
        /// <summary>
        /// Quantity, UnitaryPrice and TaxValue are non-nullable here, unlike the nullable Quantity
        /// and UnitariPrice on justifications. A line therefore always has them, and they default
        /// to 0.
        /// </summary>
        decimal Quantity { get; set; }
        decimal UnitaryPrice { get; set; }
        int? DiscountCode { get; set; }
        decimal? DiscountPercentage { get; set; }
        int? FamilyDiscountCode { get; set; }
        decimal? FamilyDiscountPercentage { get; set; }
        int? PromotionDiscountCode { get; set; }
        decimal? PromotionDiscountPercentage { get; set; }
        int? QuantityDiscountCode { get; set; }
        decimal? QuantityDiscountPercentage { get; set; }
        decimal? FineValue { get; set; }
        int? TaxId { get; set; }
        decimal TaxValue { get; set; }
        int? NumberOfSessions { get; set; }
        string Observations { get; set; }
        DateTime? DebtStart { get; set; }
        DateTime? DebtEnd { get; set; }
        string InscriptionType { get; set; }
        string Document { get; set; }
        /// <summary>
        /// These four fields have the same shape as the document-level reversal key, so each line
        /// can carry its own.
        /// </summary>
        int? ReversalDocumentCompanyId { get; set; }
        string ReversalDocumentDelegationId { get; set; }
        string ReversalDocumentId { get; set; }
        int? ReversalDocumentNumber { get; set; }
        decimal? DiscountTotal { get; set; }
        decimal? Total { get; set; }

        /// <summary>
        /// Justifications is settable and may be null until assigned.
        /// </summary>
        List<IFinancialDocumentJustification> Justifications { get; set; }
    }
}
