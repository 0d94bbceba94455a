using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.ManageUser
{
    /// <summary>
    /// Represents a request to the Manage User
    /// </summary>
    public class ManageUserRequest
    {
        #region Public attributes

        /// <summary>
        /// User Identification.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Logger.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public AppUserParameters Parameters { get; set; }
        #endregion
    }
}
