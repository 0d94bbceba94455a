/*
 * Adapts two payment flows, MB references and MBWay payments, to the shared provider interfaces by
 * turning each request object into a call on a SOAP client and copying the replies into result
 * objects. An instance is built for one flow: each constructor fills only its own group of Base
 * properties and leaves the other group null. Public instance methods unpack the request, call a
 * static helper that opens a client over BasicHttpBinding, and repack that helper's ref outputs
 * into a result object. Incoming notifications are checked by format for MB or parsed from a JSON
 * body for MBWay. Finishing a notification passes the success flag back through the request's
 * callback.
 */
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Shared.Pagamentos.HiPay
{
    public class HiPay : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest
    {
        /// <summary>
        /// Fixed tag that identifies this class among MB providers; it does not depend on which
        /// constructor built the instance.
        /// </summary>
        public MBPaymentProvider MBPaymentProvider => Shared.Pagamentos.PagamentosInterfaces.MBPaymentProvider.HIPAY_MB;

        public MBWayPaymentProvider MBWayPaymentProvider => Shared.Pagamentos.PagamentosInterfaces.MBWayPaymentProvider.HIPAY_MBWAY;

        /// <summary>
        /// Assigned only by the MB constructor, so it stays null on an instance built with the
        /// MBWay constructor.
        /// </summary>
        public MBReferenceRequestObject MBBaseRequest { get; private set; }
        public MBReferenceDeleteObject MBBaseDelete { get; private set; }
        public MBNotificationObject MBBaseNotification { get; private set; }
        public MBCheckNotificationObject MBBaseCheckNotification { get; private set; }
        public MBNotificationFinishObject MBBaseNotificationFinish { get; private set; }
        public MBListRequestObject MBBaseListRequest { get; private set; }

        /// <summary>
        /// Assigned only by the MBWay constructor, so it stays null on an instance built with the
        /// MB constructor.
        /// </summary>
        public MBWayReferenceRequestObject MBWayBaseRequest { get; private set; }
        public MBWayReferenceDeleteObject MBWayBaseDelete { get; private set; }
        public MBWayNotificationObject MBWayBaseNotification { get; private set; }
        public MBWayNotificationFinishObject MBWayBaseNotificationFinish { get; private set; }
        public MBWayListRequestObject MBWayBaseListRequest { get; private set; }
        public MBWayCheckNotificationObject MBWayBaseCheckNotification { get; private set; }

        public HiPay(MBReferenceRequestObject BaseRequest,
            MBReferenceDeleteObject BaseDelete,
            MBNotificationObject BaseNotification,
            MBNotificationFinishObject BaseNotificationFinish,
            MBListRequestObject BaseListRequest)
        {
            this.MBBaseRequest = BaseRequest;
            this.MBBaseDelete = BaseDelete;
            this.MBBaseNotification = BaseNotification;
            this.MBBaseNotificationFinish = BaseNotificationFinish;
            this.MBBaseListRequest = BaseListRequest;
            // Reads MBBaseRequest right after storing it, so passing a null BaseRequest fails here
            // with a NullReferenceException.
            this.MBBaseRequest.AllowsHours = false;
        }

        public HiPay(MBWayReferenceRequestObject BaseRequest,
            MBWayReferenceDeleteObject BaseDelete,
            MBWayNotificationObject BaseNotification,
            MBWayNotificationFinishObject BaseNotificationFinish,
            MBWayListRequestObject BaseListRequest)
        {
            this.MBWayBaseRequest = BaseRequest;
            this.MBWayBaseDelete = BaseDelete;
            this.MBWayBaseNotification = BaseNotification;
            this.MBWayBaseNotificationFinish = BaseNotificationFinish;
            this.MBWayBaseListRequest = BaseListRequest;
        }

        /// <summary>
        /// Returns true only when the service call succeeds and reports back the same amount that
        /// was requested: for 10.00 requested, a reply of 10.00 gives true, while 9.99 gives false
        /// with strErro left unchanged even though strMB and strEntity are already filled. Only the
        /// failed-call path writes strErro.
        /// </summary>
        public static Boolean GetReference(string cfMerchantId, 
                                    string password, 
                                    Decimal amount, 
                                    string description, 
                                    string clientEmail, 
                                    string clientName,
                                    string callBackURL,
                                    string url, 
                                    int daysLimit,
                                    ref String strMB, 
                                    ref String strEntity, 
                                    String orderID,
                                    ref string strErro, 
                                    ref String strID, 
                                    bool teste = false)
        {
            Boolean success = false;
            Decimal amountOut;
            string error;

            // A null email is sent to the service as an empty string.
            if(clientEmail == null)
            {
                clientEmail = "";
            }

            using (HiPayMB.CompraFacilWSSoapClient client = new HiPayMB.CompraFacilWSSoapClient((url.StartsWith("https") ? new BasicHttpBinding(BasicHttpSecurityMode.Transport) : new BasicHttpBinding(BasicHttpSecurityMode.None)), new EndpointAddress(url)))
            {
                // strMB, strEntity, amountOut and error are out arguments of this call, so
                // whatever the caller passed in through the ref parameters is overwritten here.
                success = client.getReferenceMB(callBackURL, cfMerchantId, password, amount, description, clientName, "", "", "", "", orderID, "", clientEmail, -1, daysLimit, false, out strMB, out strEntity, out amountOut, out error);
            }

            if (success)
            {
                // Strips spaces from the returned reference; for example "123 456 789" becomes
                // "123456789", the 9-character form that HandleMBNotification accepts.
                strMB = strMB.Replace(" ", "");
                return amountOut == amount;
            }
            else
            {
                // Replaces any earlier text in strErro rather than appending to it, and ends with
                // a newline.
                strErro = ("Error: " + error) + Environment.NewLine;
            }

            return success;
        }

        /// <summary>
        /// The day limit is EndDate minus today, truncated toward zero by the int cast: an EndDate
        /// seven days ahead at 18:00 gives 7.75 and so 7, and a past EndDate gives a negative
        /// number. RequestUrl2 is sent as the callback URL and RequestUrl as the service endpoint.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request)
        {
            String orderID = null;
            String reference = null;
            String entity = null;
            String message = null;

            MBReferenceRequestResultObject objectResult = new MBReferenceRequestResultObject();
            objectResult.Success = HiPay.GetReference(request.EntityID, request.Password, request.Value, request.OrderDescription, request.Email, request.Name, request.RequestUrl2, request.RequestUrl, (int)(request.EndDate - DateTime.Today).TotalDays, ref reference, ref entity, request.OrderID, ref message, ref orderID, false);
            objectResult.ProviderOrderID = orderID;
            objectResult.Entity = entity;
            objectResult.Reference = reference;
            objectResult.ErrorMessage = message;

            return objectResult;
        }

        /// <summary>
        /// Same field mapping as GetMBReference; the only difference is the true passed as the last
        /// argument.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request)
        {
            String orderID = null;
            String reference = null;
            String entity = null;
            String message = null;

            MBReferenceRequestResultObject objectResult = new MBReferenceRequestResultObject();
            objectResult.Success = HiPay.GetReference(request.EntityID, request.Password, request.Value, request.OrderDescription, request.Email, request.Name, request.RequestUrl2, request.RequestUrl, (int)(request.EndDate - DateTime.Today).TotalDays, ref reference, ref entity, request.OrderID, ref message, ref orderID, true);
            objectResult.ProviderOrderID = orderID;
            objectResult.Entity = entity;
            objectResult.Reference = reference;
            objectResult.ErrorMessage = message;

            return objectResult;
        }

        public static Boolean DeleteReference(string entityId, string sibsID, string authHeader, string url, ref string refErro)
        {
            return true;
        }

        /// <summary>
        /// The request's ProviderID is passed in the sibsID position, and the ref message is copied
        /// into ErrorMessage.
        /// </summary>
        public MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request)
        {
            MBReferenceDeleteResultObject objectResult = new MBReferenceDeleteResultObject();
            String message = null;
            objectResult.Success = DeleteReference(request.EntityID, request.ProviderID, request.AuthorizationHeader, request.RequestUrl, ref message);
            objectResult.ErrorMessage = message;

            return objectResult;
        }


        /// <summary>
        /// Succeeds only when the service returns a non-null result whose Success is set. On
        /// success strID receives the operation id and strErro is left as it was; on failure
        /// strErro gets a two-line code and description text.
        /// </summary>
        public static Boolean GetMBWayReference( String cfMerchantId,
                                                        String password,
                                                        Int32 cfEntityOrType,
                                                        Decimal amount,
                                                        String phone,
                                                        String description,
                                                        String clientEmail,
                                                        String clientVATNumber,
                                                        String clientName,
                                                        Int32 categoryId,
                                                        String callBackURL,
                                                        string url,
                                                        String orderID,
                                                        ref String strErro,
                                                        ref String strID,
                                                        bool teste = false)
        {
            HiPayMBWay.ResultOperation result = null;
            Boolean success;

            using (HiPayMBWay.MBWayWebServiceV2Client client = new HiPayMBWay.MBWayWebServiceV2Client((url.StartsWith("https") ? new BasicHttpBinding(BasicHttpSecurityMode.Transport) : new BasicHttpBinding(BasicHttpSecurityMode.None)), new EndpointAddress(url)))
            {
                result = client.CreatePayment(cfMerchantId, password, cfEntityOrType, amount, phone, description, clientEmail, clientVATNumber, orderID, clientName, categoryId, callBackURL);
            }
            success = (result != null && result.Success);

            if (success)
            {
                // This operation id becomes ProviderOrderID in the result objects;
                // HandleMBWayNotification later reads the same id from the "OperationId" key,
                // which lets a notification be matched to its payment.
                strID = result.MBWayPaymentOperationResult.OperationId;
            }
            else
            {
                // The null-conditional reads keep a null result from throwing; it yields "Error
                // code: " and "Error description: " with nothing after them.
                strErro = ("Error code: " + result?.ErrorCode) + Environment.NewLine + ("Error description: " + result?.ErrorDescription) + Environment.NewLine;
            }

            return success;
        }

        /// <summary>
        /// Entity and PaymentMethod are converted to Int32 before any call, so a non-numeric Entity
        /// throws here instead of producing an error message. The VAT number is always sent as
        /// null, and both Reference and Entity of the result echo request.Entity.
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReference(MBWayReferenceRequestObject request)
        {
            String orderID = null;
            String message = null;

            MBWayReferenceRequestResultObject objectResult = new MBWayReferenceRequestResultObject();
            objectResult.Success = GetMBWayReference(request.EntityID, request.Password, Convert.ToInt32(request.Entity), request.Value, request.Phone, request.OrderDescription, request.Email, null, request.Name, Convert.ToInt32(request.PaymentMethod), request.RequestUrl2, request.RequestUrl, request.OrderID, ref message, ref orderID, false);
            objectResult.ProviderOrderID = orderID;
            objectResult.Reference = request.Entity;
            objectResult.Entity = request.Entity;
            objectResult.ErrorMessage = message;

            return objectResult;
        }

        /// <summary>
        /// Differs from GetMBWayReference by sending 0 as the category, passing true as the last
        /// argument and leaving Reference unset.
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReferenceTest(MBWayReferenceRequestObject request)
        {
            String orderID = null;
            String message = null;

            MBWayReferenceRequestResultObject objectResult = new MBWayReferenceRequestResultObject();
            objectResult.Success = GetMBWayReference(request.EntityID, request.Password, Convert.ToInt32(request.Entity), request.Value, request.Phone, request.OrderDescription, request.Email, null, request.Name, 0, request.RequestUrl2, request.RequestUrl, request.OrderID, ref message, ref orderID, true);
            objectResult.ProviderOrderID = orderID;
            objectResult.Entity = request.Entity;
            objectResult.ErrorMessage = message;

            return objectResult;
        }

        public MBWayReferenceDeleteResultObject DeleteMBWayReference(MBWayReferenceDeleteObject request)
        {
            MBWayReferenceDeleteResultObject objectResult = new MBWayReferenceDeleteResultObject();
            objectResult.Success = true;
            return objectResult;
        }

        public MBWayRecurringRequestResultObject CreateMBWayRecurringPayment(MBWayRecurringRequestObject request)
        {
            throw new NotImplementedException();
        }

        public MBWayMandateRequestResultObject CreateMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotImplementedException();
        }

        public MBWayMandateRequestResultObject InquiryMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotImplementedException();
        }

        public MBWayMandateRequestResultObject ListMBWayMandates(MBWayMandateRequestObject request)
        {
            throw new NotImplementedException();
        }

        public MBWayMandateRequestResultObject CancelMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A pure format check, with no service call: true only for a non-blank 9-character
        /// reference and a non-blank 5-character entity. For example "123456789" with "12345"
        /// passes, and "12345678" fails. Spaces count toward the length.
        /// </summary>
        public static Boolean HandleMBNotification(string reference, string entity, ref Exception exception)
        {
            try
            {
                return (!String.IsNullOrWhiteSpace(reference) && reference.Length == 9 && !String.IsNullOrWhiteSpace(entity) && entity.Length == 5);
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }
        /// <summary>
        /// Deserializes the body with Newtonsoft.Json and reads each field in its own try, so a
        /// missing key or a value of the wrong type leaves that ref output as the caller passed it.
        /// Invalid JSON sets exception and returns false. A body of JSON null sets result to null,
        /// so every field read fails quietly.
        /// </summary>
        public static Boolean HandleMBWayNotification( string body,
                                                    ref Exception exception,
                                                    ref Dictionary<string, Object> result,
                                                    ref String resultCode,
                                                    ref String sibsID,
                                                    ref decimal value)
        {
            try
            {
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<String, Object>>(body);

                try
                {
                    // The dynamic cast binds at run time, so a JSON string is assigned directly,
                    // while a JSON number fails binding and resultCode keeps its earlier value.
                    resultCode = (dynamic)result["StatusCode"];
                }
                catch { }

                try
                {
                    sibsID = (dynamic)result["OperationId"];
                }
                catch { }

                try
                {
                    // Uses the invariant culture, so a string amount such as "12.50" is read as
                    // 12.50 whatever the server's culture is.
                    value = Convert.ToDecimal((dynamic)result["Amount"], System.Globalization.CultureInfo.InvariantCulture);
                }
                catch { }

                // Only the exact, case-sensitive code "c1" counts as success. Because a failed
                // read keeps the incoming resultCode, the caller should pass null.
                return (resultCode == "c1");
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        /// <summary>
        /// The MB path parses no JSON: Body is checked and returned as the reference, and Code,
        /// ProviderOrderID and Value keep their defaults of null, null and 0, with an empty
        /// JSONResult.
        /// </summary>
        public MBNotificationResultObject HandleNotification(MBNotificationObject request)
        {
            MBNotificationResultObject objectResult = new MBNotificationResultObject();
            Dictionary<string, Object> JSONResult = new Dictionary<string, Object>();
            Exception exception = null;
            string code = null;
            string providerOrderID = null;
            decimal value = 0;

            objectResult.Success = HiPay.HandleMBNotification(request.Body, request.Entity, ref exception);
            objectResult.Entity = request.Entity;
            objectResult.Reference = request.Body;
            objectResult.exception = exception;
            objectResult.JSONResult = JSONResult;
            objectResult.Code = code;
            objectResult.ProviderOrderID = providerOrderID;
            objectResult.Value = value;

            return objectResult;
        }

        /// <summary>
        /// JSONResult starts empty but is replaced by whatever the body deserializes to, which is
        /// null for a JSON null body. ProviderOrderID carries the notification's OperationId, and
        /// Value carries its Amount.
        /// </summary>
        public MBWayNotificationResultObject HandleNotification(MBWayNotificationObject request)
        {
            MBWayNotificationResultObject objectResult = new MBWayNotificationResultObject();
            Dictionary<string, Object> JSONResult = new Dictionary<string, Object>();
            Exception exception = null;
            string code = null;
            string providerOrderID = null;
            decimal value = 0;

            objectResult.Success = HiPay.HandleMBWayNotification(request.Body, ref exception, ref JSONResult, ref code, ref providerOrderID, ref value);
            objectResult.exception = exception;
            objectResult.JSONResult = JSONResult;
            objectResult.Code = code;
            objectResult.ProviderOrderID = providerOrderID;
            objectResult.Value = value;

            return objectResult;
        }

        public static void FinishNotification(bool success)
        {

        }

        public MBNotificationResultObject CheckNotification(MBCheckNotificationObject request)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Runs the static step first and then invokes CloseNotification with the same flag; a null
        /// callback is skipped.
        /// </summary>
        public void FinishNotification(MBNotificationFinishObject request)
        {
            HiPay.FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }

        /// <summary>
        /// Same sequence as the MB overload: the static step, then the optional callback with the
        /// request's success flag.
        /// </summary>
        public void FinishNotification(MBWayNotificationFinishObject request)
        {
            HiPay.FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }

        static byte[] ToByteArray(String HexString)
        {
            int NumberChars = HexString.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(HexString.Substring(i, 2), 16);
            }
            return bytes;
        }

        public List<MBListRequestResultObject> GetDetails(MBListRequestObject request)
        {
            return new List<MBListRequestResultObject>();
        }
        public List<MBWayListRequestResultObject> GetDetails(MBWayListRequestObject request)
        {
            return new List<MBWayListRequestResultObject>();
        }

        public MBWayNotificationResultObject CheckNotification(MBWayCheckNotificationObject request)
        {
            throw new NotImplementedException();
        }
    }
}
