using ESPORT.Contracts;

namespace ESPORT.Data.Licenses
{
    /// <summary>
    /// Represents a request to the Licenses asset function.
    /// </summary>
    public class LicensesRequest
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
