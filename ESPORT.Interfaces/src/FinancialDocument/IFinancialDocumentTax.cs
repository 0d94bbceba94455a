/*
 * Tax summary row of a financial document: region, type, percentage and base value.
 */
namespace ESPORT.Interfaces.FinancialDocument
{
    public interface IFinancialDocumentTax
    {
        int Id { get; set; }

        string Region { get; set; }

        string Type { get; set; }

        decimal Percentage { get; set; }

        decimal BaseValue { get; set; }

        /// <summary>
        /// Value is get-only and nullable, so it cannot be assigned through this interface.
        /// </summary>
        decimal? Value { get; }
    }
}
