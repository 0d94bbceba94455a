/*
 * Payment state is read from the EasyPay gateway, and MB WAY mandates are fetched, listed and
 * cancelled there. Every read goes through GetJson. GetJson sets process-wide TLS 1.2, lets
 * ResolveUrl pick the action endpoint, then sends a GET with AccountId and ApiKey headers and
 * returns the JSON body as a dictionary. The mandate reads turn gateway objects into MBWayMandate
 * through ConvertToMBWayMandate, and cancellation goes through DeleteDDMandate. The payment check
 * stores any exception on its result. The mandate reads do not catch, so HTTP failures propagate
 * to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Shared.Pagamentos.Interfaces;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        /// <summary>
        /// Pede ao gateway o estado de um pagamento (single/{id}); Success só quando está pago
        /// </summary>
        public MBNotificationResultObject CheckNotification(MBCheckNotificationObject request)
        {
            // EntityID is sent as the AccountId header, and ProviderID becomes the id segment of
            // the URL.
            return CheckNotification<MBNotificationResultObject>(request.RequestUrl, request.EntityID, request.ApiKey, request.ProviderID);
        }

        public MBWayNotificationResultObject CheckNotification(MBWayCheckNotificationObject request)
        {
            return CheckNotification<MBWayNotificationResultObject>(request.RequestUrl, request.EntityID, request.ApiKey, request.ProviderID);
        }

        /// <summary>
        /// The payment's state into the MB or MB WAY notification result (same fields).
        /// </summary>
        private static TResult CheckNotification<TResult>(string url, string accountId, string apiKey, string providerID) where TResult : new()
        {
            // Dynamic lets one body fill both result types, which share the member names used
            // below; a missing member would fail only at run time.
            dynamic result = new TResult();
            try
            {
                var responseData = GetJson(url, accountId, apiKey, "single", providerID);
                result.JSONResult = responseData;
                result.ProviderOrderID = providerID;
                result.OrderID = responseData.TryGetValue("key", out var key) ? (string)key : null;
                string status = responseData.TryGetValue("payment_status", out var paymentStatus) ? (string)paymentStatus : null;
                result.Status = status;
                // Only the exact lowercase status "paid" counts as success; any other or absent
                // status leaves Success false while Status keeps what the gateway returned.
                result.Success = status == "paid";
            }
            catch (Exception ex)
            {
                // Failures such as an HTTP error from GetResponse are kept on the result instead
                // of rethrown, and Success is then never assigned.
                result.exception = ex;
            }
            return (TResult)result;
        }

        /// <summary>
        /// Consulta um mandato MBWay (frequent/{id})
        /// </summary>
        public MBWayMandateRequestResultObject InquiryMBWayMandate(MBWayMandateRequestObject requestParam)
        {
            var returnValue = new MBWayMandateRequestResultObject();
            // The transaction id wins over the mandate id when both are given, and the chosen id
            // becomes the last URL segment.
            var responseData = GetJson(requestParam.RequestUrl, requestParam.AccountId, requestParam.ApiKey, "frequent", requestParam.TransactionId ?? requestParam.MandateId);
            returnValue.JSONResult = responseData;
            // An "id" key marks a found mandate; otherwise the gateway's "message", if present,
            // becomes ErrorMessage.
            if (responseData.ContainsKey("id"))
            {
                returnValue.MandateId = (string)responseData["id"];
                returnValue.ProviderOrderID = returnValue.MandateId;
                // A one-item list lets callers read Mandates the same way as after
                // ListMBWayMandates.
                returnValue.Mandates = new List<MBWayMandate>() { ConvertToMBWayMandate(responseData) };
                returnValue.Success = true;
            }
            else
            {
                returnValue.ErrorMessage = responseData.TryGetValue("message", out var message) ? message?.ToString() : null;
            }
            return returnValue;
        }

        /// <summary>
        /// Lista os mandatos MBWay da conta (frequent)
        /// </summary>
        public MBWayMandateRequestResultObject ListMBWayMandates(MBWayMandateRequestObject requestParam)
        {
            var returnValue = new MBWayMandateRequestResultObject();
            // A null id omits the last segment, so the GET targets the whole collection.
            var responseData = GetJson(requestParam.RequestUrl, requestParam.AccountId, requestParam.ApiKey, "frequent", null);
            returnValue.JSONResult = responseData;
            if (responseData.TryGetValue("data", out var data) && data is JArray)
            {
                // Only object items whose method.type is "mbw" are kept, and the null-conditional
                // drops items without a method instead of throwing. For example, three items with
                // one card payment yield two mandates. Each kept item is converted to a
                // dictionary, the form ConvertToMBWayMandate takes.
                returnValue.Mandates = ((JArray)data).OfType<JObject>()
                    .Where(m => (string)m["method"]?["type"] == "mbw")
                    .Select(m => ConvertToMBWayMandate(m.ToObject<Dictionary<string, dynamic>>())).ToList();
                // True even when nothing matches, leaving an empty list.
                returnValue.Success = true;
            }
            else
            {
                returnValue.ErrorMessage = responseData.TryGetValue("message", out var message) ? message?.ToString() : null;
            }
            return returnValue;
        }

        /// <summary>
        /// Cancela um mandato MBWay (DELETE frequent/{id})
        /// </summary>
        public MBWayMandateRequestResultObject CancelMBWayMandate(MBWayMandateRequestObject requestParam)
        {
            var returnValue = new MBWayMandateRequestResultObject();
            string errMSG = null;
            // Starts empty so JSONResult is not null unless DeleteDDMandate replaces it.
            var responseData = new Dictionary<string, dynamic>();
            // The id is set before the delete, so it is reported even when deletion fails.
            returnValue.MandateId = requestParam.TransactionId ?? requestParam.MandateId;
            returnValue.Success = DeleteDDMandate(requestParam.RequestUrl, requestParam.AccountId, requestParam.ApiKey, returnValue.MandateId, ref errMSG, ref responseData);
            returnValue.ErrorMessage = errMSG;
            returnValue.JSONResult = responseData;
            return returnValue;
        }

        /// <summary>
        /// GET ao endpoint da ação, com o id como último segmento quando indicado
        /// </summary>
        private static Dictionary<string, dynamic> GetJson(string url, string accountId, string apiKey, string action, string id)
        {
            // These static settings apply to every later HttpWebRequest in the process, not just
            // this one.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // The url is passed by ref so ResolveUrl can swap in the action's endpoint before the
            // id is appended.
            ResolveUrl(ref url, action);
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url + (id == null ? "" : "/" + id));
            httpWebRequest.Headers["AccountId"] = accountId;
            httpWebRequest.Headers["ApiKey"] = apiKey;
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "application/json";
            // GetResponse throws WebException for non-success status codes, so error bodies never
            // reach the parsing below.
            using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            using (var reader = new StreamReader(httpResponse.GetResponseStream()))
            {
                // A JSON body of "null" deserializes to null and is replaced by an empty
                // dictionary, so callers' key lookups do not hit a null reference.
                return JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(reader.ReadToEnd()) ?? new Dictionary<string, dynamic>();
            }
        }
    }
}
