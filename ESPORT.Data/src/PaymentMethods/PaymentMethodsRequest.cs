using ESPORT.Contracts;

namespace ESPORT.Data.PaymentMethods
{
    /// <summary>
    /// Represents a request to the PaymentMethods asset function.
    /// </summary>
    public class PaymentMethodsRequest
    {
        #region Public attributes

        /// <summary>
        /// The request id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// The request parameters.
        /// </summary>
        public PaymentMethodsInputParameters Parameters { get; set; }
        #endregion
    }
}
