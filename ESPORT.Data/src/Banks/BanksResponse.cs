using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Banks
{
    /// <summary>
    /// Represents a response to the Banks
    /// </summary>
    public class BanksResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of banks.
        /// </summary>
        public IEnumerable<Bank> Banks { get; set; }
        #endregion
    }
}
