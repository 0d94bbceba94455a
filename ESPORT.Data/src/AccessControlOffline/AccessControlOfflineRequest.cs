using ESPORT.Contracts;

namespace ESPORT.Data.AccessControlOffline
{
    /// <summary>
    /// Request to the AccessControlOffline asset function.
    /// </summary>
    public class AccessControlOfflineRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public AccessControlOfflineInputParameters Parameters { get; set; }
        #endregion
    }
}
