/*
 * Tax line for ITaxLine; unlike ZendelinErpDocReceitaTaxLine, its amounts and percent are
 * non-nullable, so an unset value reads as 0.
 */
using Shared.Integration.Interfaces;

namespace Shared.Integration.Zendelin.Erp.Data
{
    public class ZendelinTaxLine : ITaxLine
    {
        public decimal TaxableAmount { get; set; }

        public decimal TaxAmount { get; set; }

        public string TaxCategory { get; set; }

        public decimal TaxPercent { get; set; }

        public string TaxExemptionReasonCode { get; set; }

        public string TaxExemptionReason { get; set; }
    }
}
