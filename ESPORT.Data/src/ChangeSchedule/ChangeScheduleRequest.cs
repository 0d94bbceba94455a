using ESPORT.Contracts;

namespace ESPORT.Data.ChangeSchedule
{
    /// <summary>
    /// Represents a request to the ChangeSchedule asset function.
    /// </summary>
    public class ChangeScheduleRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public ChangeScheduleInputParameters Parameters { get; set; }
        #endregion
    }
}
