using System.Collections.Generic;
using ESPORT.Contracts;

namespace ESPORT.Data.Financial
{
    /// <summary>
    /// Represents a response to the Financial
    /// </summary>
    public class FinancialResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The financial.
        /// </summary>
        public ESPORT.Contracts.Financial Financial { get; set; }

        /// <summary>
        /// Free-use movements returned alongside the financial data.
        /// </summary>
        public IEnumerable<FreeUseMovement> FreeUseMovements { get; set; }
        #endregion
    }
}
