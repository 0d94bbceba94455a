using ESPORT.Contracts;

namespace ESPORT.Data.Consents
{
    /// <summary>
    /// Represents a request to the Consents asset function.
    /// </summary>
    public class ConsentsRequest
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
