using ESPORT.Contracts;

namespace ESPORT.Data.ManageProspect
{
    /// <summary>
    /// Response carrying the prospect form that was created or modified.
    /// </summary>
    public class ProspectResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The User created or modified.
        /// </summary>
        public ProspectForm Form { get; set; }
        #endregion
    }
}
