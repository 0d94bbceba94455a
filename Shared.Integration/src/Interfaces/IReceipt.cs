/*
 * Contract for a receipt against an invoice: payment date as a string, amount, means of payment
 * and its label, bank and cheque details, guide identifiers, an error message, and payment and
 * penalty lines. MeioPag is a MeioPagamento, which has no zero member, so an unassigned receipt
 * holds a value that matches no named payment method.
 */
using Shared.Integration.Enums;
using System.Collections.Generic;

namespace Shared.Integration.Interfaces
{
    public interface IReceipt
    {
        int IdReceipt { get; set; }
        int IdInvoice { get; set; }
        string DataPag { get; set; }
        decimal? ValorPago { get; set; }
        MeioPagamento MeioPag { get; set; }
        string DesigMeioPag { get; set; }
        string IdBanco { get; set; }
        string DesigBanco { get; set; }
        string NumCheque { get; set; }
        string DtCheque { get; set; }
        int AnoGuia { get; set; }
        int IdGuia { get; set; }
        string ServEmiGuia { get; set; }
        int NumGuia { get; set; }
        string MsgErr { get; set; }
        List<IPaymentLine> PaymentLines { get; set; }
        List<IPenaltyLine> PenaltyLines { get; set; }
    }
}
