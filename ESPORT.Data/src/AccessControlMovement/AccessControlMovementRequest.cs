using ESPORT.Contracts;

namespace ESPORT.Data.AccessControlMovement
{
    /// <summary>
    /// Represents a request to the AccessControl asset function.
    /// </summary>
    public class AccessControlMovementRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public AccessControlMovementInputParameters Parameters { get; set; }
        #endregion
    }
}
