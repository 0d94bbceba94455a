using ESPORT.Contracts;

namespace ESPORT.Data.Activities
{
    /// <summary>
    /// Represents a request to the Activities asset function.
    /// </summary>
    public class ActivitiesRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public ActivityInputParameters Parameters { get; set; }
        #endregion

    }
}
