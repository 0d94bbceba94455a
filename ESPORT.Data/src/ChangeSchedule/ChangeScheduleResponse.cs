using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.ChangeSchedule
{
    /// <summary>
    /// Represents a response to the ChangeSchedule
    /// </summary>
    public class ChangeScheduleResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of schedules.
        /// </summary>
        public IEnumerable<Schedule> Schedules { get; set; }
        #endregion
    }
}
