using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Enrollments
{
    /// <summary>
    /// Represents a response to the Enrollments
    /// </summary>
    public class EnrollmentsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of enrollments.
        /// </summary>
        public IEnumerable<Enrollment> Enrollments { get; set; }
        #endregion
    }
}
