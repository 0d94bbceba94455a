/*
 * Forwards payment-method reads and initialization to a payment-methods manager, creating and
 * disposing a new manager on each call.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public class PaymentMethodsCore
    {
        public List<PaymentMethod> Read(string id, PaymentMethodsInputParameters request)
        {
            List<PaymentMethod> ret = null;
            using (ESPORT.BLLv3.PaymentMethods.PaymentMethods _paymentMethods = new ESPORT.BLLv3.PaymentMethods.PaymentMethods())
            {
                ret = _paymentMethods.GetPaymentMethods(id, request);
            }
            return ret;
        }
        
        /// <summary>
        /// Returns nothing, so any problem in the manager's Init reaches the caller only as an
        /// exception.
        /// </summary>
        public void Init()
        {
            using (ESPORT.BLLv3.PaymentMethods.PaymentMethods _paymentMethods = new ESPORT.BLLv3.PaymentMethods.PaymentMethods())
            {
                _paymentMethods.Init();
            }
        }
    }
}
