/*
 * Carries one payment of a revenue document: its date, amount, payment means, bank and cheque data
 * and guide numbers. Its payment and penalty lines are typed by interface, so any IPaymentLine or
 * IPenaltyLine can be stored.
 */
using System.Collections.Generic;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;

namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaDocReceitaPayment : IReceipt
  {
    public int IdReceipt { get; set; }
    public int IdInvoice { get; set; }
    public string DataPag { get; set; }
    /// <summary>
    /// Nullable, so an unset amount stays distinct from zero.
    /// </summary>
    public decimal? ValorPago { get; set; }
    public MeioPagamento MeioPag { get; set; }
    public string DesigMeioPag { get; set; }
    public string IdBanco { get; set; }
    public string DesigBanco { get; set; }
    public string NumCheque { get; set; }
    public string DtCheque { get; set; }
    public int AnoGuia { get; set; }
    public int IdGuia { get; set; }
    public string ServEmiGuia { get; set; }
    public int NumGuia { get; set; }

    public string MsgErr { get; set; }
    
    public List<IPaymentLine> PaymentLines { get; set; }
    public List<IPenaltyLine> PenaltyLines { get; set; }
  }
}
