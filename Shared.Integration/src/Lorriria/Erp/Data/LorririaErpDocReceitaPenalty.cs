/*
 * An interest penalty line implementing IPenaltyLine, with start and end dates as strings, a
 * nullable rate, a day count and a nullable amount.
 */
using Shared.Integration.Interfaces;

namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaErpDocReceitaPenalty : IPenaltyLine
  {
    public string TpJuros { get; set; }
    public string DtIniJuros { get; set; }
    public string DtFimJuros { get; set; }
    public decimal? TaxaDeJuro { get; set; }
    public int NumDias { get; set; }
    public decimal? ValorJuros { get; set; }
  }
}
