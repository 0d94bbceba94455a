/*
 * Holds one discount or surcharge on an invoice line. IsCharge is false for a discount and true
 * for a surcharge, and Amount is the value in money.
 */
using Shared.Integration.Interfaces;

namespace ESPORT.BLLv3.Integration.Data
{
    public class AllowanceCharge : IAllowanceCharge
    {
        public string ReasonCode { get; set; }
        public string Reason { get; set; }
        public decimal? Percent { get; set; }
        /// <summary>
        /// PrepareInvoice rounds discount amounts to 2 decimals before setting them here.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal? BaseAmount { get; set; }
        public string TaxCategoryId { get; set; }
        public decimal? TaxPercent { get; set; }
        public bool IsCharge { get; set; }

    }
}
