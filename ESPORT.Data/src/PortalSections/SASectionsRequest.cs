using ESPORT.Contracts;

namespace ESPORT.Data.PortalSections
{
    /// <summary>
    /// Represents a request to the SASecctions asset function.
    /// </summary>
    public class SASectionsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public SASectionsInputParameters Parameters { get; set; }
        #endregion
    }
}
