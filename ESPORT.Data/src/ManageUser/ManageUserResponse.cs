using ESPORT.Contracts;

namespace ESPORT.Data.ManageUser
{
    /// <summary>
    /// Represents a response to the ManageUser.
    /// </summary>
    public class ManageUserResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The User created or modified.
        /// </summary>
        public AppUser User { get; set; }
        #endregion
    }
}
