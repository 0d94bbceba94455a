using ESPORT.Contracts;

namespace ESPORT.Data.PoliticsAndTerms
{
    /// <summary>
    /// Represents a request to the PoliticsAndTerms asset function.
    /// </summary>
    public class PoliticsAndTermsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public GeneralInputParameters Parameters { get; set; }
        #endregion
    }
}
