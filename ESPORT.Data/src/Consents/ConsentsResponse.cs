using System.Collections.Generic;
using ESPORT.Contracts;

namespace ESPORT.Data.Consents
{
    /// <summary>
    /// Represents a response to the Consents.
    /// </summary>
    public class ConsentsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of consents.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.ConsentField> Consents { get; set; }
        #endregion
    }
}
