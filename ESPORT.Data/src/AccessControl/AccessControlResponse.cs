using ESPORT.Contracts;

namespace ESPORT.Data.AccessControl
{
    /// <summary>
    /// Represents a response to the AccessControl.
    /// </summary>
    public class AccessControlResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The access control information.
        /// </summary>
        public ESPORT.Contracts.AccessControl Info { get; set; }
        #endregion
    }
}
