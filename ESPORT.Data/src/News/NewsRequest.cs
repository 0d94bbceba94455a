using ESPORT.Contracts;

namespace ESPORT.Data.News
{
    /// <summary>
    /// Represents a request to the News Methods
    /// </summary>
    public class NewsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// True to check if news exists only.
        /// </summary>
        public bool CheckAvailabilityOnly { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public GeneralInputParameters Parameters { get; set; }
        #endregion
    }
}
