using ESPORT.Contracts;
using ESPORT.Enums;

namespace ESPORT.Data.Payments
{
    /// <summary>
    /// Represents a response to the Payments Post
    /// </summary>
    public class MobilePaymentsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// Payment information.
        /// </summary>
        public MobilePayment Payment { get; set; }

        #endregion
    }

    /// <summary>
    /// Represents a response to the Payment Post
    /// </summary>
    public class RecurringPaymtentsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// Payment information.
        /// </summary>
        public RecurringPaymentsResult RecurringResult { get; set; }

        #endregion
    }


}
