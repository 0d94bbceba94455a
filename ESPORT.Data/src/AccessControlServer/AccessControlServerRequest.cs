using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.AccessControlServer
{
    /// <summary>
    /// Represents a request to the Access Control Server
    /// </summary>
    public class AccessControlServerRequest
    {
        #region Public attributes

        /// <summary>
        /// User Identification.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Identity.
        /// </summary>
        public int Identity { get; set; }

        /// <summary>
        /// user IPV4.
        /// </summary>
        public string IPV4 { get; set; }

        /// <summary>
        /// user IPV6.
        /// </summary>
        public string IPV6 { get; set; }

        /// <summary>
        /// User Windows used.
        /// </summary>
        public string WindowsUser { get; set; }

        /// <summary>
        /// Available Centers.
        /// </summary>
        public string AvailableCenters { get; set; }
        #endregion
    }
}
