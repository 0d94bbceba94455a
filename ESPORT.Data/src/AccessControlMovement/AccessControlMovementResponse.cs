/*
 * Response that can carry a single access control movement, a list of them, or both. The two
 * properties are independent, and neither is filled here.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.AccessControlMovement
{
    /// <summary>
    /// Callers should null-check each property before reading it.
    /// </summary>
    public class AccessControlMovementResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// AccessControlMovement
        /// </summary>
        public ESPORT.Contracts.AccessControlMovement AccessControlMovement { get; set; }

        /// <summary>
        /// AccessControlMovements
        /// </summary>
        public List<ESPORT.Contracts.AccessControlMovement> AccessControlMovements { get; set; }

        #endregion
    }
}
