using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;

namespace ESPORT.Data.Family
{
    /// <summary>
    /// Represents a request to the Families Methods
    /// </summary>
    public class FamilyRequest
    {
        #region Public attributes

        /// <summary>
        /// User Identification.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// User oper identification.
        /// </summary>
        public Guid? OperId { get; set; }

        /// <summary>
        /// Logger.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public FamilyInputParameters Parameters { get; set; }
        #endregion
    }
}
