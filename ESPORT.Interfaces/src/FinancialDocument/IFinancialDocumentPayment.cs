/*
 * Payment entry of a financial document, with an integer Id and nullable date and value.
 */
namespace ESPORT.Interfaces.FinancialDocument
{
    using System;

    public interface IFinancialDocumentPayment
    {
        int Id { get; set; }
        string Initials { get; set; }
        string Number { get; set; }
        string Entity { get; set; }
        int? SDDIssueNumber { get; set; }
        DateTime? Date { get; set; }
        decimal? Value { get; set; }
    }
}
