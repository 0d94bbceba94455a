/*
 * One interest line of a receipt, with start and end dates held as strings, plus day count, rate
 * and amount.
 */
namespace Shared.Integration.Interfaces
{
    public interface IPenaltyLine
    {
        string TpJuros { get; set; }
        string DtIniJuros { get; set; }
        string DtFimJuros { get; set; }
        decimal? TaxaDeJuro { get; set; }
        int NumDias { get; set; }
        decimal? ValorJuros { get; set; }
    }
}
