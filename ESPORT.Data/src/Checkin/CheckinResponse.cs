using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Checkin
{
    /// <summary>
    /// Represents a response to the Checkin API call.
    /// </summary>
    public class CheckinResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of Checkin.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.Checkin> Schedules { get; set; }
        #endregion
    }
}
