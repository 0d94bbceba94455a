/*
 * Read-only view of an issued financial document. It holds the four keys that identify it, the
 * client data copied onto it, an optional reference to another document, and the rendered PDF
 * bytes. It also holds its lines, tax summary and payments, typed by the sibling interfaces.
 */
namespace ESPORT.Interfaces.FinancialDocument
{
    using System;
    using System.Collections.Generic;

    public interface IFinanacialDocument
    {
        int? CompanyId { get; }
        string DelegationId { get; }
        string DocumentId { get; }
        int? DocumentNumber { get; }
        DateTime? IssueDate { get; }
        string IssueReason { get; }
        Guid? IndividualId { get; }
        Guid? EntityId { get; }
        string ClientName { get; }
        string ClientCountry { get; }
        string ClientVATNumber { get; }
        string ClientAddress { get; }
        string ClientZipCode { get; }
        int? ClientCardNumber { get; }
        string ClientCardLetter { get; }
        Guid? Seller { get; }
        string IssueObservations { get; }
        Guid? UserId { get; }
        /// <summary>
        /// These four Reversal properties repeat the shape of CompanyId, DelegationId, DocumentId
        /// and DocumentNumber above. They can therefore hold the full key of a second document.
        /// </summary>
        int? ReversalDocumentCompanyId { get; }
        string ReversalDocumentDelegationId { get; }
        string ReversalDocumentId { get; }
        int? ReversalDocumentNumber { get; }
        bool? CanIssue { get; }
        byte[] PDF { get; }
        List<IFinancialDocumentLine> Details { get; }
        List<IFinancialDocumentTax> TaxData { get; }
        /// <summary>
        /// PaymentData is the only member with a setter, so payments can be swapped after the
        /// document is built. Everything else stays read-only through this interface.
        /// </summary>
        List<IFinancialDocumentPayment> PaymentData { get; set; }
    }
}
