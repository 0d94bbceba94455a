using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.PoliticsAndTerms
{
    /// <summary>
    /// Represents a response to the PoliticsAndTerms asset function.
    /// </summary>
    public class PoliticsAndTermsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of PoliticsAndTerms.
        /// </summary>
        public IEnumerable<object> PoliticsAndTerms { get; set; }
        #endregion
    }
}
