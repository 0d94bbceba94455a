using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Centers
{
    /// <summary>
    /// Represents a response to the Centers
    /// </summary>
    public class CentersResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of centers.
        /// </summary>
        public IEnumerable<Center> Centers { get; set; }

        /// <summary>
        /// List of user centers.
        /// </summary>
        public IEnumerable<UserCenter> UserCenters { get; set; }

        /// <summary>
        /// List of centers centers projects.
        /// </summary>
        public IEnumerable<CenterProject> CenterProjects { get; set; }
        #endregion
    }
}
