using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.PackageChange
{
    /// <summary>
    /// Represents a request to the Package Change Methods
    /// </summary>
    public class PackageChangeRequest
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
        public PackageChangeInputParameters Parameters { get; set; }
        #endregion
    }
}
