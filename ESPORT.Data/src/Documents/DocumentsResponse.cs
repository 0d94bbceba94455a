using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Documents
{
    /// <summary>
    /// Represents a response to the Documents
    /// </summary>
    public class DocumentsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of documents.
        /// </summary>
        public IEnumerable<Document> Documents { get; set; }
        #endregion
    }
}
