using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Facilities
{
    /// <summary>
    /// Represents a response to the Facilities
    /// </summary>
    public class FacilitiesResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of facilities.
        /// </summary>
        public IEnumerable<Facility> Facilities { get; set; }
        #endregion
    }
}
