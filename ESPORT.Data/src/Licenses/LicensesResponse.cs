using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Licenses
{
    /// <summary>
    /// Represents a response to the Licenses
    /// </summary>
    public class LicensesResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of licenses.
        /// </summary>
        public IEnumerable<License> Licenses { get; set; }
        #endregion
    }
}
