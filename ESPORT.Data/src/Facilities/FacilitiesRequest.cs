using ESPORT.Contracts;

namespace ESPORT.Data.Facilities
{
    /// <summary>
    /// Represents a request to the Facilities asset function.
    /// </summary>
    public class FacilitiesRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public FacilityInputParameters Parameters { get; set; }
        #endregion
    }
    /// <summary>
    /// Request for reservation schedules, with its own id and input parameters.
    /// </summary>
    public class ReservationSchedulesRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public ReservationScheduleInputParameters Parameters { get; set; }
        #endregion
    }
}
