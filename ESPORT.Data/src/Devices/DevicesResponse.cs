using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Devices
{
    /// <summary>
    /// Represents a response to the Devices
    /// </summary>
    public class DevicesResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// List of devices.
        /// </summary>
        public IEnumerable<Device> Devices { get; set; }
        #endregion
    }
}
