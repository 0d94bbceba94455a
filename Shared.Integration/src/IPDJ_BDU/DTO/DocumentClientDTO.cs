/*
 * Document record with number, integer type id, an IPDJ_BDUDocumentState for actualState, and
 * userSubmission. emissionDate and validity are kept as strings rather than dates.
 */
using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.IPDJ_BDU.DTO
{
    public class DocumentClientDTO
    {
        public IPDJ_BDUDocumentState actualState { get; set; }
        public string documentNumber { get; set; }
        public int documentTypeId { get; set; }
        public string emissionDate { get; set; }
        public string userSubmission { get; set; }
        public string validity { get; set; }
    }
}
