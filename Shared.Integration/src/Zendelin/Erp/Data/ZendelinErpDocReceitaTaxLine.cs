/*
 * Tax summary line with a description and exemption code; base value, rate and tax value are all
 * nullable decimals.
 */
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    public class ZendelinErpDocReceitaTaxLine
    {
        public string Description { get; set; }

        public string ExcemptionCode { get; set; }

        public decimal? TaxPercentage { get; set; }

        public decimal? BaseValue { get; set; }

        public decimal? TaxValue { get; set; }
    }
}
