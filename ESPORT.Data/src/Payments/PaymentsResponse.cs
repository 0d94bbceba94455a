using ESPORT.Contracts;
using ESPORT.Enums;

namespace ESPORT.Data.Payments
{
    /// <summary>
    /// Represents a response to the Payments Post
    /// </summary>
    public class PaymentsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// Payment information.
        /// </summary>
        public Payment Payment { get; set; }
        #endregion
    }
}
