/*
 * Contract for one line of an invoice or receipt: product, description, quantity, unit price, VAT
 * rate or exemption, discount, totals and allowances. The order number, service code, product id,
 * discount id and det_somaval are get-only, so callers cannot set them through this interface.
 * Most amounts are nullable decimals, so an absent amount stays distinct from zero.
 */
using System.Collections.Generic;

namespace Shared.Integration.Interfaces
{
    public interface IDocumentLine
    {
        #region Properties

        string ID { get; set; }
        int? det_nordem { get; }
        string ser_cntcodigo { get; }
        int det_prodid { get; }
        string det_descricao { get; set; }
        string det_observacao { get; set; }
        decimal? det_quant { get; set; }
        decimal? valunit { get; set; }
        decimal? det_perciva { get; set; }
        string det_ivacategory { get; set; }
        string TaxExemptionReasonCode { get; set; }
        string TaxExemptionReason { get; set; }
        int det_iddesc { get; }
        decimal? det_taxadesc { get; set; }
        decimal? det_total { get; set; }
        decimal? det_destotal { get; set; }
        int det_somaval { get; }
        string det_idexterno { get; set; }
        string det_ivaexterno { get; set; }
        bool isReceipt { get; set; }
        IEnumerable<IAllowanceCharge> Allowances { get; set; }

        #endregion
    }
}
