using ESPORT.Contracts;

namespace ESPORT.Data.Configurations
{
    /// <summary>
    /// Represents a request to the Configurations asset function.
    /// </summary>
    public class ConfigurationsRequest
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
