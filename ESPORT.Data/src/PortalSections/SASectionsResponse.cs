using System.Collections.Generic;
using ESPORT.Contracts;

namespace ESPORT.Data.PortalSections
{
    /// <summary>
    /// Represents a response to the SASections asset function.
    /// </summary>
    public class SASectionsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The dynamic sections.
        /// </summary>
        public IEnumerable<SASections> Sections { get; set; }
        #endregion
    }
}
