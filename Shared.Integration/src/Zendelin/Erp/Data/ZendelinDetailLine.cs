/*
 * Represents a document line for the IDocumentLine contract. Getter-only members fix det_nordem
 * and ser_cntcodigo to null and det_prodid, det_iddesc and det_somaval to 0, so those cannot be
 * set here. The remaining members are settable, with nullable decimals for quantity, price, rates
 * and totals.
 */
using System.Collections.Generic;
using Shared.Integration.Interfaces;

namespace Shared.Integration.Zendelin.Erp.Data
{
    public class ZendelinDetailLine : IDocumentLine
    {
        public string ID { get; set; }

        public int? det_nordem { get { return null; } }

        public string ser_cntcodigo { get { return null; } }

        public int det_prodid { get { return 0; } }

        public string det_descricao { get; set; }

        public string det_observacao { get; set; }

        public decimal? det_quant { get; set; }

        public decimal? valunit { get; set; }

        public decimal? det_perciva { get; set; }

        public string det_ivacategory { get; set; }

        public string TaxExemptionReasonCode { get; set; }

        public string TaxExemptionReason { get; set; }

        public int det_iddesc { get { return 0; } }

        public decimal? det_taxadesc { get; set; }

        public decimal? det_total { get; set; }

        public decimal? det_destotal { get; set; }

        public int det_somaval { get { return 0; } }

        public string det_idexterno { get; set; }

        public string det_ivaexterno { get; set; }

        public bool isReceipt { get; set; }

        /// <summary>
        /// Not initialised; null until assigned.
        /// </summary>
        public IEnumerable<IAllowanceCharge> Allowances { get; set; }
    }
}
