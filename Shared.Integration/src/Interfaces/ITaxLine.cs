/*
 * One tax summary line: taxable base, tax amount, category and rate, plus an exemption reason code
 * and text.
 */
namespace Shared.Integration.Interfaces
{
    public interface ITaxLine
    {
        decimal TaxableAmount { get; set; }
        decimal TaxAmount { get; set; }
        string TaxCategory { get; set; }
        decimal TaxPercent { get; set; }
        string TaxExemptionReasonCode { get; set; }
        string TaxExemptionReason { get; set; }
    }
}
