using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.AccessControl
{
    /// <summary>
    /// Represents a request to the AccessControl Methods
    /// </summary>
    public class AccessControlRequest
    {
        #region Public attributes

        /// <summary>
        /// The request parameters.
        /// </summary>
        public AccessControlInputParameters Parameters { get; set; }
        #endregion
    }
}
