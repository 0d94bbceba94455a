/*
 * A payment line implementing IPaymentLine: the amount paid against an original document, held as
 * a nullable decimal.
 */
using Shared.Integration.Interfaces;

namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaErpDocReceitaLinePayment : IPaymentLine
  {
    public int IdLinha { get; set; }
    public int IdDocOri { get; set; }
    public decimal? ValorPago { get; set; }
  }
}
