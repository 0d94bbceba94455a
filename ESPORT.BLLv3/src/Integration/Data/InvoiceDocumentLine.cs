/*
 * Holds one line of a document sent for signing: description, quantity, unit price, VAT rate and
 * category, exemption reason, totals and the line's discounts and surcharges. PrepareInvoice
 * builds one per stored detail row. It always sets det_taxadesc and det_destotal to null and
 * det_somaval to 1.
 */
using Shared.Integration.Interfaces;
using System.Collections.Generic;

namespace ESPORT.BLLv3.Integration.Data
{
    public class InvoiceDocumentLine : IDocumentLine
    {
        public string ID { get; set; }
        public int? det_nordem { get; set; }
        public string ser_cntcodigo { get; set; }
        public int det_prodid { get; set; }
        public string det_descricao { get; set; }
        public string det_observacao { get; set; }
        public decimal? det_quant { get; set; }
        public decimal? valunit { get; set; }
        public decimal? det_perciva { get; set; }
        public string det_ivacategory { get; set; }
        public string TaxExemptionReasonCode { get; set; }
        public string TaxExemptionReason { get; set; }
        public int det_iddesc { get; set; }
        public decimal? det_taxadesc { get; set; }
        /// <summary>
        /// Net line total with VAT removed, rounded to 2 decimals by PrepareInvoice.
        /// </summary>
        public decimal? det_total { get; set; }
        public decimal? det_destotal { get; set; }
        public int det_somaval { get; set; }
        public string det_idexterno { get; set; }
        public string det_ivaexterno { get; set; }
        /// <summary>
        /// True when the document type code starts with "RE".
        /// </summary>
        public bool isReceipt { get; set; }

        public IEnumerable<IAllowanceCharge> Allowances { get; set; }

    }
}
