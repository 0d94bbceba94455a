using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Activities
{
    /// <summary>
    /// Represents a response to the Activities
    /// </summary>
    public class ActivitiesResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of activities.
        /// </summary>
        public IEnumerable<Activity> Activities { get; set; }
        #endregion
    }
}
