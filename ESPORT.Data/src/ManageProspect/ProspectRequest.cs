using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;

namespace ESPORT.Data.ManageProspect
{
    /// <summary>
    /// Request to manage a prospect; the id is nullable, so it may be absent.
    /// </summary>
    public class ProspectRequest
    {
        #region Public attributes

        /// <summary>
        /// User Identification.
        /// </summary>
        public Guid? Id { get; set; }

        /// <summary>
        /// Logger.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public ProspectForm Parameters { get; set; }
        #endregion
    }
}
