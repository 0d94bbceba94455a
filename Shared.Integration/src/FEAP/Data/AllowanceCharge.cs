/*
 * Describes one allowance or charge line, with reason, amount, optional percentage and base, and
 * tax category; IsCharge marks which kind it is.
 */
using Shared.Integration.Interfaces;


namespace Shared.Integration.FEAP.Data
{
    public class AllowanceCharge : IAllowanceCharge
    {
        public string ReasonCode { get; set; }

        public string Reason { get; set; }

        /// <summary>
        /// Percent, BaseAmount and TaxPercent may be absent (null), while Amount always holds a
        /// value.
        /// </summary>
        public decimal? Percent { get; set; }

        public decimal Amount { get; set; }

        public decimal? BaseAmount { get; set; }

        public string TaxCategoryId { get; set; }

        public decimal? TaxPercent { get; set; }
        
        public bool IsCharge { get; set; }
    }
}
