using ESPORT.Contracts;

namespace ESPORT.Data.AccessControlDevice
{
    /// <summary>
    /// Represents a request to the Devices asset function.
    /// </summary>
    public class AccessControlDeviceRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public GeneralInputParameters Parameters { get; set; }
        #endregion
    }
}
