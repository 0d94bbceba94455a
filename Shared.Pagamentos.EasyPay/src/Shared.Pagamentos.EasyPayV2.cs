/*
 * Sends direct-debit capture and refund requests to a payment provider's REST API over HTTPS and
 * turns each JSON answer into a result object. Each public method copies fields from a request
 * object into a private static worker and maps the worker's ref outputs onto the result. The
 * worker sets process-wide TLS options, resolves the endpoint through ResolveUrl, appends the
 * provider ID to the path, posts a small JSON body with AccountId and ApiKey headers, and reads
 * the answer into a dictionary. Success means the answer's "status" equals "ok".
 */
using Shared.Pagamentos.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Shared.Pagamentos.EasyPay
{
    /// <summary>
    /// V2
    /// </summary>
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, Shared.Pagamentos.Interfaces.IDDPaymentsRequest
        {
        /// <summary>
        /// Returns true with returnId set from the answer's "id" when the status is "ok". Otherwise
        /// it returns false with errMSG set from "message". Network and HTTP failures from
        /// GetResponse are not caught here, so they reach the caller as exceptions.
        /// </summary>
        private static bool CaptureDD(string url, string accountId, string apiKey, string orderID, string providerID, string description, decimal value, string requestDate, ref string returnId, ref string errMSG, ref Dictionary<string, object> result)
        {
            // These ServicePointManager settings are static, so they change every later
            // HttpWebRequest in the process, not just this one.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            Dictionary<string, object> jsonResult;

            // The body is built by string concatenation, with orderID, requestDate and description
            // written as escaped JSON strings.
            string json = "{\"transaction_key\": " + JsonConvert.ToString(orderID ?? "") + ", \"capture_date\": " + JsonConvert.ToString(requestDate ?? "") + ", \"descriptive\": " + JsonConvert.ToString(description ?? "") + ", \"value\": " + value.ToString("F", System.Globalization.CultureInfo.InvariantCulture) + "}";

            // The logged URL is the one passed in, before ResolveUrl rewrites it.
            if (IsDebug) LogEntry("CaptureDD Request => ID: " + orderID + " URL: " + url + ", Body: " + json);

            // ResolveUrl may change url through ref, so the request is built from its output. A
            // slash is added only when the resolved base lacks one, and providerID then becomes
            // the last path segment.
            ResolveUrl(ref url, "capture");
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url + (url.EndsWith("/") ? "" : "/") + providerID);
            httpWebRequest.Headers["AccountId"] = accountId;
            httpWebRequest.Headers["ApiKey"] = apiKey;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            // The body must be written and the writer closed before GetResponse is called.
            using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(json);
            }
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (Stream stream = httpWebResponse.GetResponseStream())
                {
                    StreamReader sr = new StreamReader(stream);
                    jsonResult = JsonConvert.DeserializeObject<Dictionary<string, object>>(sr.ReadToEnd());
                    sr.Close();
                    stream.Close();
                }
            }
            // The raw answer is copied to the ref parameter before the status check, so callers
            // get it even when the capture fails.
            result = jsonResult;
            result.TryGetValue("status", out dynamic statusCode);

            // The status check compares against "ok" exactly and is case-sensitive.
            if (statusCode?.ToString().Equals("ok"))
            {
                returnId = (dynamic)result["id"];
                return true;
            }

            // errMSG stays null when a non-ok answer carries no message.
            errMSG = result != null && result.ContainsKey("message") ? (dynamic)result["message"] : null;

            if (IsDebug) LogEntry("GetDDMandate Request => ID: " + orderID + " URL: " + url + ", Body: " + json);
            return false;
        }

        /// <summary>
        /// ProviderID stays null unless the capture succeeds. ErrorMessage stays null when it
        /// succeeds.
        /// </summary>
        public Shared.Pagamentos.Interfaces.DDCaptureResultObject CaptureDD(Shared.Pagamentos.Interfaces.DDCaptureRequestObject request)
        {
            Shared.Pagamentos.Interfaces.DDCaptureResultObject result = new Shared.Pagamentos.Interfaces.DDCaptureResultObject();

            string errMSG = null;
            string providerID = null;
            var jsonResult = new Dictionary<string, object>();

            result.Success = CaptureDD(request.RequestUrl, request.AccountId, request.ApiKey, request.OrderID, request.ProviderID, request.Description, request.Value, request.Date, ref providerID, ref errMSG, ref jsonResult);
            result.ProviderID = providerID;
            result.JSONResult = jsonResult;
            result.ErrorMessage = errMSG;

            return result;
        }

        
        
        /// <summary>
        /// Only the amount goes in the body. The transaction to refund is named by providerID in
        /// the URL path.
        /// </summary>
        private static bool RefundDD(string url, string accountId, string apiKey, string providerID, decimal value, ref string returnId, ref string errMSG, ref Dictionary<string, object> result)
        {            
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            Dictionary<string, object> jsonResult;

            string json = "{\"value\": " + value.ToString("F", System.Globalization.CultureInfo.InvariantCulture) + "}";

            // The GUID is used only in the debug log entries and is never sent to the provider.
            Guid guid = Guid.NewGuid();

            if (IsDebug) LogEntry($"RefundDD Request => ID: {guid} URL: {url}, Body: {json}");

            ResolveUrl(ref url, "refund");
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url + (url.EndsWith("/") ? "" : "/") + providerID);
            httpWebRequest.Headers["AccountId"] = accountId;
            httpWebRequest.Headers["ApiKey"] = apiKey;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(json);
            }

            // Only reading the response is guarded. Failures while opening the request stream
            // escape unchanged.
            try {
            
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    using (Stream stream = httpWebResponse.GetResponseStream())
                    {
                        StreamReader sr = new StreamReader(stream);
                        jsonResult = JsonConvert.DeserializeObject<Dictionary<string, object>>(sr.ReadToEnd());
                        sr.Close();
                        stream.Close();
                    }
                }
            }
            catch (Exception ex) {
                // The new message joins the exception text, any inner exception text, the full
                // request URL and the body. The new exception carries this message but not the
                // original exception type or inner exception.
                errMSG = ex.Message + ex.InnerException?.Message + Environment.NewLine + url + (url.EndsWith("/") ? "" : "/") + providerID + Environment.NewLine + json;

                throw new Exception(errMSG);
            }
            result = jsonResult;
            result.TryGetValue("status", out dynamic statusCode);
            result.TryGetValue("message", out dynamic statusName);

            if (statusCode?.ToString().Equals("ok"))
            {
                // For a refund the returned ID is read from the nested "method" object, not from a
                // top-level "id" as in a capture.
                returnId = ((dynamic)result["method"])["id"];
                return true;
            }

            // When the answer has no "message", errMSG is set to null.
            errMSG = statusName?.ToString();

            if (IsDebug) LogEntry($"RefundDD Request => ID: {guid} URL: {url}, Body: {json}");
            return false;
        }

        /// <summary>
        /// Wraps the worker the same way as the capture wrapper. Exceptions thrown by the worker
        /// propagate, and no result object is returned in that case.
        /// </summary>
        public Shared.Pagamentos.Interfaces.DDRefundResultObject RefundDD(Shared.Pagamentos.Interfaces.DDRefundRequestObject request)
        {
            Shared.Pagamentos.Interfaces.DDRefundResultObject result = new Shared.Pagamentos.Interfaces.DDRefundResultObject();

            string errMSG = null;
            string providerID = null;
            var jsonResult = new Dictionary<string, object>();

            result.Success = RefundDD(request.RequestUrl, request.AccountId, request.ApiKey, request.ProviderID, request.Value, ref providerID, ref errMSG, ref jsonResult);
            result.ProviderID = providerID;
            result.JSONResult = jsonResult;
            result.ErrorMessage = errMSG;

            return result;
        }
    }
}
