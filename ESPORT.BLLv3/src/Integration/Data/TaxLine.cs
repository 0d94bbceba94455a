/*
 * Holds one VAT summary row: taxable base, tax, rate, category and exemption reason.
 * PrepareInvoice makes one per stored VAT row.
 */
using ESPORT.Enums;
using Shared.Integration.Interfaces;

namespace ESPORT.BLLv3.Integration.Data
{
    public class TaxLine : ITaxLine
    {

        public decimal TaxableAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public string TaxCategory { get; set; }
        public decimal TaxPercent { get; set; }
        public string TaxExemptionReasonCode { get; set; }
        public string TaxExemptionReason { get; set; }

    }
}
