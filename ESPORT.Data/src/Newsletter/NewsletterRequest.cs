using ESPORT.Contracts;

namespace ESPORT.Data.Newsletter
{
    /// <summary>
    /// Represents a request to the Newsletter Methods
    /// </summary>
    public class NewsletterRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public GeneralInputParameters Parameters { get; set; }
        #endregion
    }
}
