using ESPORT.Contracts;

namespace ESPORT.Data.Enrollments
{
    /// <summary>
    /// Represents a request to the Enrollments asset function.
    /// </summary>
    public class EnrollmentsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public EnrollmentInputParameters Parameters { get; set; }
        #endregion
    }
}
