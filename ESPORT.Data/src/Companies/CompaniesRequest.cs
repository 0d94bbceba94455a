using ESPORT.Contracts;

namespace ESPORT.Data.Companies
{
    /// <summary>
    /// Represents a request to the Companies asset function.
    /// </summary>
    public class CompaniesRequest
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
