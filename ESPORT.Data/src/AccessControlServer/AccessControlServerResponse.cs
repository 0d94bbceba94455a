using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.AccessControlServer
{
    /// <summary>
    /// Represents a response to the AccessControlServer.
    /// </summary>
    public class AccessControlServerResponse : BaseResponse
    {
        #region Public attributes
        /// <summary>
        /// Server.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.AccessControlServer> Server { get; set; }
        #endregion
    }
}
