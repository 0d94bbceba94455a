using System.Collections.Generic;
using ESPORT.Contracts;

namespace ESPORT.Data.PaymentMethods
{
    /// <summary>
    /// Represents a response to the PaymentMethods
    /// </summary>
    public class PaymentMethodsResponse : BaseResponse
    {
        #region Public attributes

        /// <summary>
        /// The methods.
        /// </summary>
        public IEnumerable<PaymentMethod> PaymentMethods { get; set; }
        #endregion
    }
}
