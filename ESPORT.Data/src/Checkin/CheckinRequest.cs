using ESPORT.Contracts;
using Shared.Utils.Interfaces;
using System;

namespace ESPORT.Data.Checkin
{
    /// <summary>
    /// Represents a request to the Check_in
    /// </summary>
    public class CheckinRequest
    {
        #region Public attributes

        /// <summary>
        /// User Identification.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Configuration value passed in with the check-in request.
        /// </summary>
        public string Conf3070 { get; set; }

        /// <summary>
        /// Configuration value passed in with the check-in request.
        /// </summary>
        public string Conf4300 { get; set; }

        /// <summary>
        /// Non-nullable Guid, so it is Guid.Empty when not set.
        /// </summary>
        public Guid FirstUser { get; set; }

        /// <summary>
        /// Logger.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public CheckinInputParameters Parameters { get; set; }
        #endregion
    }
}
