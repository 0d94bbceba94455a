using ESPORT.Contracts;

namespace ESPORT.Data.AccessControlMessages
{
    /// <summary>
    /// Represents the request to get the AccessControlMessages.
    /// </summary>
    public class AccessControlMessagesRequest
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
