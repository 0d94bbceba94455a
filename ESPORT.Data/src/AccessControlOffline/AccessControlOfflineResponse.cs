using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.AccessControlOffline
{
    /// <summary>
    /// Response to the offline access control query, holding the list as JSON text, a record count
    /// and the records.
    /// </summary>
    public class AccessControlOfflineResponse : BaseResponse
    {
        #region Public attributes
        /// <summary>
        /// Json infomation.
        /// </summary>
        public string AccessControlOfflineList { get; set; }

        /// <summary>
        /// Numer of records.
        /// </summary>
        public int NumberOfRecords { get; set; }

        /// <summary>
        /// Offline records.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.AccessControlOffline> OfflineRecords { get; set; }

        #endregion
    }
}
