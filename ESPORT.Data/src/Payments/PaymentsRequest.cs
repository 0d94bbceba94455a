using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.Payments
{
    /// <summary>
    /// Represents a request to the Payments asset function.
    /// </summary>
    public class PaymentsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id; unlike the other members it carries no XML summary of its own.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Logger.
        /// </summary>
        public ILogger Logger { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public PaymentInputParameters Parameters { get; set; }
        #endregion
    }

    /// <summary>
    /// Represents a request to the Mobile Payments asset function.
    /// </summary>
    public class MobilePaymentsRequest : PaymentsRequest
    {

    }

    /// <summary>
    /// Recurring payment request; keeps the base id, logger and parameters, and adds the finance
    /// manager id and recurring parameters alongside them.
    /// </summary>
    public class RecurringPaymentsRequest : PaymentsRequest
    {
        /// <summary>
        /// Finance Manager id
        /// </summary>
        public string IndId { get; set; }

        /// <summary>
        /// Recurring Payment params
        /// </summary>
        public RecurringPaymentsInputParameters RecurringParameters { get; set; }
    }
}
