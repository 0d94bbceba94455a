/*
 * Contract for a stored document such as a contract, direct-debit mandate, PAR-Q or consent
 * declaration, classified by DocumentClass. It is linked to an entity through EntityID and to its
 * file through the Content fields. The file can travel as Base64 or bytes, and ConsentValues
 * carries the consent answers.
 */
using Shared.Integration.Enums;
using System;
using System.Collections.Generic;

namespace Shared.Integration.Interfaces.Data
{
    public interface IDataDocument
    {
        string ID { get; set; }
        DocumentClass DocumentType { get; set; }
        string Number { get; set; }
        string Description { get; set; }
        DateTime? Date { get; set; }
        DateTime? ExternalDate { get; set; }
        string ExternalID { get; set; }
        string EntityID { get; set; }
        string ContentID { get; set; }
        string ContentName { get; set; }
        string ContentMimeType { get; set; }
        string ContentBase64 { get; set; }
        byte[] ContentBytes { get; set; }
        IEnumerable<IDataConsent> ConsentValues { get; set; }
    }
}
