using ESPORT.Contracts;

namespace ESPORT.Data.Documents
{
    /// <summary>
    /// Represents a request to the Documents asset function.
    /// </summary>
    public class DocumentsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public DocumentInputParameters Parameters { get; set; }
        #endregion
    }
}
