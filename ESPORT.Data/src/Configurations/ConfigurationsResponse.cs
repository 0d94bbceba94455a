using System.Collections.Generic;
using ESPORT.Contracts;

namespace ESPORT.Data.Configurations
{
    /// <summary>
    /// Represents a response to the Configurations
    /// </summary>
    public class ConfigurationsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of configurations.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.Configuration> Configurations { get; set; }
        #endregion
    }
}
