using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.AccessControlDevice
{
    /// <summary>
    /// Represents a response to the Device
    /// </summary>
    public class AccessControlDeviceResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of device.
        /// </summary>
        public IEnumerable<ESPORT.Contracts.AccessControlDevice> Device { get; set; }
        #endregion
    }
}
