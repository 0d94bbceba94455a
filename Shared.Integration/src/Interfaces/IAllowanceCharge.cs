/*
 * Contract for a discount or surcharge, where IsCharge tells which; Amount is required, while
 * percent, base amount and tax percent are optional.
 */
namespace Shared.Integration.Interfaces
{
    public interface IAllowanceCharge
    {
        string ReasonCode { get; set; }
        string Reason { get; set; }
        decimal? Percent { get; set; }
        decimal Amount { get; set; }
        decimal? BaseAmount { get; set; }
        string TaxCategoryId { get; set; }
        decimal? TaxPercent { get; set; }
        bool IsCharge { get; set; }
    }
}
