using ESPORT.Contracts;

namespace ESPORT.Data.Banks
{
    /// <summary>
    /// Represents a request to the Banks asset function.
    /// </summary>
    public class BanksRequest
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
