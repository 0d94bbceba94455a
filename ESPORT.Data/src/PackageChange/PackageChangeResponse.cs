using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.PackageChange
{
    /// <summary>
    /// Represents the response to the package change
    /// </summary>
    public class PackageChangeResponse : BaseResponse
    {
        #region Public attributes
        /// <summary>
        /// List of packages
        /// </summary>
        public IEnumerable<ESPORT.Contracts.ShoppingCartActivityItem> Packages { get; set; }
        #endregion
    }
}
