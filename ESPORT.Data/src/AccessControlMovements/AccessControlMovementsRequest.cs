using Shared.Utils.Interfaces;
using System;
using ESPORT.Enums;

namespace ESPORT.Data.AccessControlMovements
{
    /// <summary>
    /// Request for access control movements over the FromDate to ToDate range; the id is an int
    /// here, unlike the string ids of the other requests.
    /// </summary>
    public class AccessControlMovementsRequest
    {
        /// <summary>
        /// Type.
        /// </summary>
        public AccessControlGraphType Type { get; set; }

        /// <summary>
        /// Id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// From date.
        /// </summary>
        public DateTime FromDate { get; set; }

        /// <summary>
        /// To date.
        /// </summary>
        public DateTime ToDate { get; set; }

        /// <summary>
        /// Movement Status.
        /// </summary>
        public string MovementStatus { get; set; }

        /// <summary>
        /// Movement Way.
        /// </summary>
        public string MovementWay { get; set; }

        /// <summary>
        /// Include Visitors.
        /// </summary>
        public bool GetVisitors { get; set; }
    }
}
