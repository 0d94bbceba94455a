/*
 * Breakdown entry attached to a financial document line. It records the period, tax code and
 * percentage, and each discount kind as a code and percentage pair, along with fines, quantity,
 * price and dates.
 */
namespace ESPORT.Interfaces.FinancialDocument
{
    using System;

    public interface IFinancialDocumentJustification
    {
        Guid? Id { get; set; }

        /// <summary>
        /// YearMonth and YearMonthDeferred are strings, so whatever format they carry is not
        /// checked here.
        /// </summary>
        string YearMonth { get; set; }
        string YearMonthDeferred { get; set; }
        Guid? DetailId { get; set; }
        int? TaxCode { get; set; }
        decimal? TaxPercentage { get; set; }
        int? DiscountCode { get; set; }
        decimal? DiscountPercentage { get; set; }
        int? FamilyDiscountCode { get; set; }
        decimal? FamilyDiscountPercentage { get; set; }
        int? PromotionalDiscountCode { get; set; }
        decimal? PromotionalDiscountPercentage { get; set; }
        int? QuantityDiscountCode { get; set; }
        decimal? QuantityDiscountPercentage { get; set; }
        /// <summary>
        /// DiscountValue and QuantityDiscountValue hold amounts, unlike the percentage fields
        /// above. Both forms can be present on the same entry.
        /// </summary>
        decimal? DiscountValue { get; set; }
        decimal? QuantityDiscountValue { get; set; }
        decimal? FineValue { get; set; }
        decimal? Quantity { get; set; }
        decimal? UnitariPrice { get; set; }
        DateTime? StartDate { get; set; }
        DateTime? EndDate { get; set; }
        DateTime? CollectIn { get; set; }
        string PosteriorDescription { get; set; }
        /// <summary>
        /// Total is get-only, unlike every other member, so callers cannot assign it through this
        /// interface.
        /// </summary>
        decimal? Total { get; }
    }
}
