/*
 * Asks the MEO gateway for one operation's state and maps the reply into the shared MB and MB WAY
 * notification results. The static CheckNotification makes the request and reads the fields into
 * its ref parameters. The private generic one creates the result type, collects those values and
 * copies them onto it by member name. The two public overloads only pick which result type to
 * build. Recurring payments and mandates are not offered by this class.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.Pagamentos.Interfaces;

namespace Shared.Pagamentos.MEO
{
    public partial class Shared_Pagamentos_MEO : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest
    {
        /// <summary>
        /// Reads the operation (operations/{id}); Success only when it is COMPLETED.
        /// </summary>
        public static bool CheckNotification(string url, string ApiKey, string ID, ref Dictionary<string, dynamic> result, ref string paymentMethod, ref string resultCode, ref string orderID, ref decimal value, ref Exception exception)
        {
            try
            {
                // The reply is parsed into a flat dictionary. If the request or the parse throws,
                // the call ends with false and the exception set.
                result = JsonConvert.DeserializeObject<Dictionary<string, object>>(Request(url + "operations/" + ID, ApiKey));
                // Each field has its own try, so a missing key or a value of another type affects
                // only that field. That ref value stays as the caller passed it, and the other
                // fields are still read.
                try { paymentMethod = result["method"]; } catch { }
                try { resultCode = result["status"]; } catch { }
                try { orderID = result["ext_invoiceid"]; } catch { }
                try { value = Convert.ToDecimal(result["amount"], CultureInfo.InvariantCulture); } catch { }

                // The status is upper-cased before comparing, so "completed" counts too. A status
                // that was never read stays null and gives false.
                return resultCode?.ToUpper() == "COMPLETED";
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        public MBNotificationResultObject CheckNotification(MBCheckNotificationObject request)
        {
            return CheckNotification<MBNotificationResultObject>(request.RequestUrl, request.ApiKey, request.ProviderID);
        }

        public MBWayNotificationResultObject CheckNotification(MBWayCheckNotificationObject request)
        {
            return CheckNotification<MBWayNotificationResultObject>(request.RequestUrl, request.ApiKey, request.ProviderID);
        }

        /// <summary>
        /// The operation into the MB or MB WAY notification result (same fields).
        /// </summary>
        private static TResult CheckNotification<TResult>(string url, string ApiKey, string ID) where TResult : new()
        {
            // The properties are set through dynamic, so every TResult used must have each member
            // assigned below. Otherwise a runtime binder error is thrown here, outside the static
            // method's try.
            dynamic res = new TResult();
            Dictionary<string, object> json = new Dictionary<string, object>();
            Exception exception = null;
            string paymentMethod = null, resultCode = null, orderID = null;
            decimal value = 0;
            res.Success = CheckNotification(url, ApiKey, ID, ref json, ref paymentMethod, ref resultCode, ref orderID, ref value, ref exception);
            res.exception = exception;
            res.JSONResult = json;
            res.PaymentMethod = paymentMethod;
            res.Code = resultCode;
            // The provider order id is the ID that was asked about, not a value taken from the
            // reply.
            res.ProviderOrderID = ID;
            res.OrderID = orderID;
            res.Value = value;
            return (TResult)res;
        }

        /// <summary>
        /// This gateway class offers no recurring payments or mandates: this member and the four
        /// after it throw NotSupportedException.
        /// </summary>
        public MBWayRecurringRequestResultObject CreateMBWayRecurringPayment(MBWayRecurringRequestObject request)
        {
            throw new NotSupportedException();
        }

        public MBWayMandateRequestResultObject CreateMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotSupportedException();
        }

        public MBWayMandateRequestResultObject InquiryMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotSupportedException();
        }

        public MBWayMandateRequestResultObject ListMBWayMandates(MBWayMandateRequestObject request)
        {
            throw new NotSupportedException();
        }

        public MBWayMandateRequestResultObject CancelMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotSupportedException();
        }
    }
}
