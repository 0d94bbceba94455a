using System.Collections.Generic;
using ESPORT.Contracts;

namespace ESPORT.Data.Companies
{
    /// <summary>
    /// Represents a response to the Companies
    /// </summary>
    public class CompaniesResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of companies.
        /// </summary>
        public List<Company> Companies { get; set; }
        #endregion
    }
}
