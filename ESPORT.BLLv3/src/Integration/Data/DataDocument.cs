using Shared.Integration.Enums;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;

namespace ESPORT.BLLv3.Integration.Data
{
    /// <summary>
    /// Data holder for a document (contract, mandate, questionnaire or consents declaration) sent
    /// to the data integrator; each property holds what the caller assigns.
    /// </summary>
    public class DataDocument : IDataDocument
    {
        public string ID { get; set; }
        public DocumentClass DocumentType { get; set; }
        public string Number { get; set; }
        public string Description { get; set; }
        public DateTime? Date { get; set; }
        public DateTime? ExternalDate { get; set; }
        public string ExternalID { get; set; }
        public string EntityID { get; set; }
        public string ContentID { get; set; }
        public string ContentName { get; set; }
        public string ContentMimeType { get; set; }
        public string ContentBase64 { get; set; }
        public byte[] ContentBytes { get; set; }
        public IEnumerable<IDataConsent> ConsentValues { get; set; }
    }
}
