/*
 * Creates and cancels direct-debit mandates through a JSON web service. CreateDDMandate hands its
 * request fields to GetDDMandate. GetDDMandate builds a JSON body, POSTs it to the URL after
 * ResolveUrl rewrites it with "frequent", and returns the id, entity, reference and ADC reference
 * through ref parameters. CancelDDMandate calls DeleteDDMandate, which sends DELETE to the same
 * kind of URL with the provider id appended. Both public methods put the parsed response into
 * JSONResult whether the call succeeded or not.
 */
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        #region DD Mandate

        /// <summary>
        /// Returns true only when the response "status" is exactly "ok" and the returned id is not
        /// blank. The four reference outputs are set only on that path, and errMSG only on the
        /// other. An HTTP error status makes GetResponse throw a WebException, so such failures
        /// leave by exception rather than by returning false.
        /// </summary>
        private static bool GetDDMandate(string url, string accountId, string apiKey, string orderID, string name, string email, string phone, decimal? min_value, decimal? max_value, string IBAN, string account_holder, ref string strID, ref string reference_adc, ref string entity, ref string reference, ref string errMSG, ref Dictionary<string, dynamic> result)
        {
            // ServicePointManager settings are process-wide, so these lines also affect every
            // later request in the application. Assigning Tls12 replaces any other enabled
            // protocols.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Every string value goes through JsonConvert.ToString, which quotes and escapes it.
            // The decimals are formatted with InvariantCulture, so 12.5m is written as 12.5 and
            // not as 12,5 under a comma-decimal culture. Each optional field is left out when null
            // and carries its own trailing ", ", which is valid because "method" always follows.
            var body = "{\"currency\": \"EUR\"," +
                                "\"customer\": {" +
                                    "\"name\": " + JsonConvert.ToString(name) + ", " +
                                    "\"email\": " + JsonConvert.ToString(email) + ", " +
                                    "\"phone\": " + JsonConvert.ToString(phone) +
                                "}," +
                                "\"key\": " + JsonConvert.ToString(orderID) + ", " +
                                (max_value != null ? string.Format(CultureInfo.InvariantCulture, "\"max_value\": {0}, ", max_value) : "") +
                                (min_value != null ? string.Format(CultureInfo.InvariantCulture, "\"min_value\": {0}, ", min_value) : "") +
                                "\"method\": \"dd\", " +
                                "\"sdd_mandate\": {" +
                                    "\"iban\": " + JsonConvert.ToString(IBAN) + ", " +
                                    "\"name\": " + JsonConvert.ToString(name) + ", " +
                                    "\"email\": " + JsonConvert.ToString(email) + ", " +
                                    "\"phone\": " + JsonConvert.ToString(phone) + ", " +
                                    "\"account_holder\": " + JsonConvert.ToString(account_holder) +
                                "}}";

            if (IsDebug)
                LogEntry("GetDDMandate Request => ID: " + orderID + " URL: " + url + ", Body: " + body);

            // The url is rewritten in place here, so the debug log above shows the value as passed
            // in, while the failure log below shows the resolved one.
            ResolveUrl(ref url, "frequent");
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Headers["AccountId"] = accountId;
            httpWebRequest.Headers["ApiKey"] = apiKey;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";

            // Disposing the writer flushes and closes the request stream, and this must finish
            // before GetResponse sends the request.
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {

                streamWriter.Write(body);
            }
            using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                var httpStream = httpResponse.GetResponseStream();          //get the response stream from EasyPay web-service

                var reader = new StreamReader(httpStream);
                // Nested values are Json.NET tokens reached through dynamic. Because of this, a
                // missing key or an unexpected shape in the lookups below only fails at run time.
                result = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(reader.ReadToEnd());
                reader.Close();
                httpStream.Close();
            }
            object _pStatus;

            result.TryGetValue("status", out _pStatus);

            // The comparison is ordinal and case-sensitive, so "OK" counts as failure.
            if (_pStatus != null && _pStatus.ToString().Equals("ok") == true)
            {
                strID = result["id"];
                reference_adc = result["method"]["sdd_mandate"]["reference_adc"];
                entity = result["method"]["entity"];
                reference = result["method"]["reference"];

                // A response with status "ok" but an empty id yields false with errMSG still null.
                return !string.IsNullOrWhiteSpace(strID);
            }
            else
            {
                // errMSG stays null when the response has no "message" key.
                errMSG = result != null && result.ContainsKey("message") ? result["message"] : null;
                if (IsDebug)
                    LogEntry("GetDDMandate Request => ID: " + orderID + " URL: " + url + ", Body: " + body);
                return false;
            }
        }

        /// <summary>
        /// Object-initializer assignments run in textual order. GetDDMandate therefore fills the
        /// ref locals before ProviderId and the following properties read them.
        /// </summary>
        public DDMandateRequestResultObject CreateDDMandate(DDMandateRequestObject request)
        {
            string strID = null;
            string entity = null;
            string reference = null;
            string errMSG = null;
            string reference_adc = null;
            var postRes = new Dictionary<string, dynamic>();

            return new DDMandateRequestResultObject
            {
                Success = GetDDMandate(request.RequestUrl, request.AccountId, request.ApiKey, request.OrderID, request.Name, request.Email, request.Phone, request.Min_Value, request.Max_Value, request.IBAN, request.AccountHolder, ref strID, ref reference_adc, ref entity, ref reference, ref errMSG, ref postRes),
                ProviderId = strID,
                ReferenceADC = reference_adc,
                MBReferenceEntity = entity,
                MBReference = reference,
                ErrorMessage = errMSG,
                JSONResult = postRes
            };
        }

        /// <summary>
        /// Success means the response has no non-null "message". An empty or "null" body
        /// deserializes to null, which also counts as success.
        /// </summary>
        private static bool DeleteDDMandate(string url, string accountId, string apiKey, string providerID, ref string errMSG, ref Dictionary<string, dynamic> result)
        {
            ResolveUrl(ref url, "frequent");

            // Joins providerID with exactly one slash: a url ending in "x/" becomes "x/" + id, and
            // one ending in "x" becomes "x/" + id.
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url + (url.EndsWith("/") ? "" : "/") + providerID);
            httpWebRequest.Headers["AccountId"] = accountId;
            httpWebRequest.Headers["ApiKey"] = apiKey;
            httpWebRequest.Method = "DELETE";
            httpWebRequest.ContentType = "application/json";

            using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())

            {
                var httpStream = httpResponse.GetResponseStream();
                var reader = new StreamReader(httpStream);
                var responseText = reader.ReadToEnd();
                result = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(responseText);
                reader.Close();
                httpStream.Close();
            }

            if (result != null && result.ContainsKey("message") && result["message"] != null)
            {
                return false;
            }
            return true;
        }

        public DDMandateCancelResultObject CancelDDMandate(DDMandateCancelRequestObject request)
        {
            DDMandateCancelResultObject res = new DDMandateCancelResultObject();
            string errMSG = null;
            var postRes = new Dictionary<string, dynamic>();

            res.Success = DeleteDDMandate(request.RequestUrl, request.AccountId, request.ApiKey, request.ProviderID, ref errMSG, ref postRes);
            // JSONResult holds the parsed response, including any "message", for both outcomes.
            res.JSONResult = postRes;
            res.ErrorMessage = errMSG;
            return res;
        }

        #endregion
    }
}
