/*
 * Interest penalty line for IPenaltyLine; its dates stay unparsed strings, while rate and amount
 * are nullable and NumDias defaults to 0.
 */
using Shared.Integration.Interfaces;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    public class ZendelinErpDocReceitaPenalty : IPenaltyLine
    {
        public string TpJuros { get; set; }

        public string DtIniJuros { get; set; }
        public string DtFimJuros { get; set; }
        public decimal? TaxaDeJuro { get; set; }
        public int NumDias { get; set; }
        public decimal? ValorJuros { get; set; }
    }
}
