using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.AccessControlMovements
{

    /// <summary>
    /// Represents a response to the AccessControl.
    /// </summary>
    public class AccessControlMovementsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of AccessControlMovements.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.AccessControlMovements> Movements { get; set; }
        #endregion
    }
}
