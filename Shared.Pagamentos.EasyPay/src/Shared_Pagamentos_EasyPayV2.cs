/*
 * Creates payment references through a JSON HTTP API and holds the settings objects used by the
 * MB, MBWay, Visa and direct-debit flows. Each constructor fills only one payment family's
 * settings properties and leaves the others null. The instance methods unpack a request object and
 * call a static method that sends the HTTP call with AccountId and ApiKey headers. They then wrap
 * the ref outputs and the parsed JSON dictionary in a result object. The log path, logger, debug
 * flag and AppDomain-wide TLS settings are set once by the static constructor and shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Pagamentos.Interfaces;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using Shared.Utils.Utilities;
using System.Xml.Serialization;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {

        /// <summary>
        /// Runs once, before the first use of the class, so the logger and debug flag are ready
        /// before any static or instance method logs.
        /// </summary>
        static Shared_Pagamentos_EasyPayV2()
        {
            // ServicePointManager settings apply to the whole AppDomain, so every HttpWebRequest
            // in the process is affected, not just this class's.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The log goes to a "Log" folder under the application base directory, for example
            // bin/Log/EasyPayV2.log.
            FilePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "EasyPayV2.log");
            Logger = new LogWriter(FilePath, 5);
            // Defaults to false when the setting is absent, which turns off all request and error
            // logging in GetMBReference.
            IsDebug = AppSettings.Get<bool>("EasyPayV2_debug", false);
            if (IsDebug)
                LogEntry("EasyPayV2_debug ligado.");

        }

        /// <summary>
        /// These static fields are shared by all instances and are assigned only in the static
        /// constructor.
        /// </summary>
        public static string FilePath;
        public static LogWriter Logger;
        public static bool IsDebug;

        // Implementation of IMBPaymentsReferenceRequest
        public MBPaymentProvider MBPaymentProvider { get { return Shared.Pagamentos.PagamentosInterfaces.MBPaymentProvider.EASYPAY_MB_V2; } }
        /// <summary>
        /// The MB properties are set only by the MB constructor and stay null when the object is
        /// built through the other constructors.
        /// </summary>
        public MBReferenceRequestObject MBBaseRequest { get; private set; }
        public MBReferenceDeleteObject MBBaseDelete { get; private set; }
        public MBNotificationObject MBBaseNotification { get; private set; }
        public MBCheckNotificationObject MBBaseCheckNotification { get; private set; }
        public MBNotificationFinishObject MBBaseNotificationFinish { get; private set; }
        public MBListRequestObject MBBaseListRequest { get; private set; }

        // Implementation of IMBWayPaymentsReferenceRequest
        public MBWayPaymentProvider MBWayPaymentProvider { get { return Shared.Pagamentos.PagamentosInterfaces.MBWayPaymentProvider.EASYPAY_MB_WAY_V2; } }
        /// <summary>
        /// The MBWay properties are set only by the MBWay constructor and stay null otherwise.
        /// </summary>
        public MBWayReferenceRequestObject MBWayBaseRequest { get; private set; }
        public MBWayReferenceDeleteObject MBWayBaseDelete { get; private set; }
        public MBWayNotificationObject MBWayBaseNotification { get; private set; }
        public MBWayNotificationFinishObject MBWayBaseNotificationFinish { get; private set; }
        public MBWayListRequestObject MBWayBaseListRequest { get; private set; }
        public MBWayCheckNotificationObject MBWayBaseCheckNotification { get; private set; }


        /// <summary>
        /// BaseRequest must not be null, because its URL, account and key are read to build the
        /// check-notification settings.
        /// </summary>
        public Shared_Pagamentos_EasyPayV2(MBReferenceRequestObject BaseRequest, MBReferenceDeleteObject BaseDelete, MBNotificationObject BaseNotification, MBNotificationFinishObject BaseNotificationFinish, MBListRequestObject BaseListRequest)
        {
            this.MBBaseRequest = BaseRequest;
            this.MBBaseDelete = BaseDelete;
            this.MBBaseNotification = BaseNotification;
            this.MBBaseNotificationFinish = BaseNotificationFinish;
            this.MBBaseListRequest = BaseListRequest;
            // The payment inquiry (CheckNotification) asks the same account as the reference request.
            this.MBBaseCheckNotification = new MBCheckNotificationObject { RequestUrl = BaseRequest.RequestUrl, EntityID = BaseRequest.AccountId, ApiKey = BaseRequest.ApiKey };
            // This writes to the caller's own request object, so the caller sees AllowsHours
            // turned off after construction.
            this.MBBaseRequest.AllowsHours = false;
        }

        /// <summary>
        /// Same as the MB constructor, except that the check-notification object is the MBWay type
        /// and AllowsHours is not touched.
        /// </summary>
        public Shared_Pagamentos_EasyPayV2(MBWayReferenceRequestObject BaseRequest, MBWayReferenceDeleteObject BaseDelete, MBWayNotificationObject BaseNotification, MBWayNotificationFinishObject BaseNotificationFinish, MBWayListRequestObject BaseListRequest)
        {
            this.MBWayBaseRequest = BaseRequest;
            this.MBWayBaseDelete = BaseDelete;
            this.MBWayBaseNotification = BaseNotification;
            this.MBWayBaseNotificationFinish = BaseNotificationFinish;
            this.MBWayBaseListRequest = BaseListRequest;
            this.MBWayBaseCheckNotification = new MBWayCheckNotificationObject { RequestUrl = BaseRequest.RequestUrl, EntityID = BaseRequest.AccountId, ApiKey = BaseRequest.ApiKey };
        }


        //Visa
        public VisaRequestObject VisaBaseRequest { get; private set; }
        public VisaOperationstatusObject VisaBaseOperationResult { get; private set; }
        /// <summary>
        /// Only the two Visa properties are set, and every MB, MBWay and DD property stays null.
        /// </summary>
        public Shared_Pagamentos_EasyPayV2(VisaRequestObject BaseRequest, VisaOperationstatusObject BaseOperationResult)
        {
            this.VisaBaseRequest = BaseRequest;
            this.VisaBaseOperationResult = BaseOperationResult;
        }


        //DD

        public DDPaymentProvider DDPaymentProvider { get; private set; }

        public DDMandateRequestObject DDBaseMandate { get; private set; }

        public DDMandateCancelRequestObject DDBaseCancel { get; private set; }

        public DDCaptureRequestObject DDBaseCapture { get; private set; }

        public DDRefundRequestObject DDBaseRefund { get; private set; }

        public DDCaptureDetailsRequestObject DDBaseCaptureDetails { get; private set; }

        public DDListRequestObject DDBaseList { get; private set; }

        public DDNotificationObject DDBaseNotification { get; private set; }

        public DDNotificationFinishObject DDBaseNotificationFinish { get; private set; }

        /// <summary>
        /// Copies each direct-debit settings object as given, and nothing is derived or checked
        /// here.
        /// </summary>
        public Shared_Pagamentos_EasyPayV2(DDMandateRequestObject BaseMandate, DDMandateCancelRequestObject BaseCancel, DDCaptureRequestObject BaseCapture, DDRefundRequestObject BaseRefund, DDCaptureDetailsRequestObject BaseCaptureDetails, DDNotificationObject BaseNotification, DDNotificationFinishObject BaseNotificationFinish, DDListRequestObject BaseListRequest)
        {
            this.DDBaseMandate = BaseMandate;
            this.DDBaseCancel = BaseCancel;
            this.DDBaseCapture = BaseCapture;
            this.DDBaseRefund = BaseRefund;
            this.DDBaseCaptureDetails = BaseCaptureDetails;
            this.DDBaseList = BaseListRequest;
            this.DDBaseNotification = BaseNotification;
            this.DDBaseNotificationFinish = BaseNotificationFinish;
        }


        /// <summary>
        /// Posts a JSON payment request and reports success only when the reply has status "ok" and
        /// a non-blank "id". Entity, reference and ID come back through the ref parameters, and
        /// result receives the whole parsed reply.
        /// </summary>
        public static bool GetMBReference(string url, string AccountId, string ApiKey, string operationType, string orderID, string orderDescription, DateTime? startDate, DateTime? endDate, string currency, string name, string email, string phone, string NIF_withCountryPrefix, string language, decimal value, string paymentMethod, ref string strID, ref string entity, ref string reference, ref string errMSG, ref Dictionary<string, object> result, string phoneIndicative = null)
        {

            // The TLS settings are applied again on each call, so a change made elsewhere in the
            // process since the static constructor ran is overridden here.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;


            // Every string goes through JsonConvert.ToString, which quotes and escapes it, and a
            // null becomes JSON null. orderID is sent as both transaction_key and key. The
            // description is URL-decoded first, so "a%20b" becomes "a b". expiration_time is left
            // out when endDate is null. A phoneIndicative of "44" is sent as "+44". The value 12.5
            // is written as 12.50 regardless of the machine culture.
            string json = "{ \"type\": " + JsonConvert.ToString(operationType) + ", \"capture\": { \"transaction_key\": " + JsonConvert.ToString(orderID) + ", \"descriptive\": " + JsonConvert.ToString(WebUtility.UrlDecode(orderDescription)) + " }, " +
            (endDate == null ? "" : "\"expiration_time\": " + JsonConvert.ToString(endDate.Value.ToString("yyyy-MM-dd HH:mm")) + ", ") +
            "\"currency\": " + JsonConvert.ToString(currency) + ", \"customer\": { \"name\": " + JsonConvert.ToString(name) + ", \"email\": " + JsonConvert.ToString(email) + ", \"phone\": " + JsonConvert.ToString(phone) + ", " +
            (string.IsNullOrWhiteSpace(phoneIndicative) ? "" : "\"phone_indicative\": " + JsonConvert.ToString((phoneIndicative.StartsWith("+") ? "" : "+") + phoneIndicative) + ", ") +
            "\"fiscal_number\": " + JsonConvert.ToString(NIF_withCountryPrefix) + ", \"language\": " + JsonConvert.ToString(language) + " }, \"key\": " + JsonConvert.ToString(orderID) + ", \"value\": " + value.ToString("F", System.Globalization.CultureInfo.InvariantCulture) + ", \"method\": " + JsonConvert.ToString(paymentMethod) + " }";

            // The GUID ties the request log line to any later error line for the same call.
            var GUID = Guid.NewGuid();
            if (IsDebug)
                LogEntry(string.Format("GetMBReference Request => ID: {0} URL: {1}, Body: {2}", GUID, url, json));

            // url is passed by ref, so the address used below may differ from the one logged
            // above.
            ResolveUrl(ref url, "single");

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Headers["AccountId"] = AccountId;
            request.Headers["ApiKey"] = ApiKey;
            request.Method = "POST";
            request.ContentType = "application/json";


            // Disposing the writer closes the request stream, and the body must be complete before
            // GetResponse is called.
            using (StreamWriter requestWriter = new StreamWriter(request.GetRequestStream()))
            {
                requestWriter.Write(json);
            }

            // A non-success HTTP status makes GetResponse throw WebException, which is not caught
            // here, so it reaches the caller instead of the else branch below.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                var responseStream = response.GetResponseStream();
                var reader = new StreamReader(responseStream);

                string reponseString = reader.ReadToEnd();
                // Nested objects such as "method" deserialize as JSON objects rather than
                // dictionaries, which is why they are indexed through dynamic.
                result = JsonConvert.DeserializeObject<Dictionary<string, object>>(reponseString);

                reader.Close();
                responseStream.Close();
            }

            if (result != null && (dynamic)result["status"] == "ok")
            {
                // Each field is read separately, so a missing "method" or "reference" leaves that
                // output unchanged without discarding the others.
                try { entity = ((dynamic)result["method"])["entity"]; } catch { }
                try { reference = ((dynamic)result["method"])["reference"]; } catch { }
                try { strID = (dynamic)result["id"]; } catch { }

                // A reply with status "ok" but no usable id still counts as a failure.
                return !string.IsNullOrWhiteSpace(strID);
            }
            else
            {
                // errMSG stays null when a failed response has no "message".
                errMSG = result != null && result.ContainsKey("message") ? (dynamic)result["message"] : null;
                if (IsDebug)
                    LogEntry(string.Format("GetMBReference Request => ID: {0} Error: {1}", GUID, errMSG));

                return false;
            }
        }
        /// <summary>
        /// The outputs start as null and an empty dictionary, so fields absent from the reply come
        /// back null in the result object.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request)
        {
            string RequestID = null;
            string Entity = null;
            string Reference = null;
            string ErrMSG = null;
            Dictionary<string, object> JSONResult = new Dictionary<string, object>();

            return new MBReferenceRequestResultObject() { Success = GetMBReference(request.RequestUrl, request.AccountId, request.ApiKey, request.OperationType, request.OrderID, request.OrderDescription, request.StartDate, request.EndDate, request.Currency, request.Name, request.Email, request.Phone, request.NIF_withCountryPrefix, request.Language, request.Value, request.PaymentMethod, ref RequestID, ref Entity, ref Reference, ref ErrMSG, ref JSONResult), ProviderOrderID = RequestID, Entity = Entity, Reference = Reference, ErrorMessage = ErrMSG, JSONResult = JSONResult };
        }
        /// <summary>
        /// Does no test-specific work and behaves exactly like GetMBReference.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request)
        {
            return GetMBReference(request);
        }

        /// <summary>
        /// Deletes a reference by appending providerID to the resolved URL, and counts the call as
        /// successful when the reply carries no non-null "message".
        /// </summary>
        public static bool DeleteMBReference(string url, string AccountId, string ApiKey, string providerID, ref string errMSG, ref Dictionary<string, object> result)
        {

            ResolveUrl(ref url, "single");

            // Adds a slash only when one is missing, so ".../single" and ".../single/" both become
            // ".../single/abc" for the ID "abc".
            var request = (HttpWebRequest)WebRequest.Create(url + (url.EndsWith("/") ? "" : "/") + providerID);
            request.Headers["AccountId"] = AccountId;
            request.Headers["ApiKey"] = ApiKey;
            request.Method = "DELETE";
            request.ContentType = "application/json";

            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                var responseStream = response.GetResponseStream();
                var reader = new StreamReader(responseStream);

                var reponseString = reader.ReadToEnd();
                result = JsonConvert.DeserializeObject<Dictionary<string, object>>(reponseString);

                reader.Close();
                responseStream.Close();
            }

            // An empty or null reply also counts as success, because only a non-null "message"
            // marks failure.
            if (result != null && result.ContainsKey("message") && (dynamic)result["message"] != null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// The static method never assigns errMSG, so ErrorMessage is always null here, and the
        /// error details have to be read from JSONResult.
        /// </summary>
        public MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request)
        {
            var ret = new MBReferenceDeleteResultObject();

            string errMSG = null;
            Dictionary<string, object> result = new Dictionary<string, object>();
            ret.Success = DeleteMBReference(request.RequestUrl, request.AccountId, request.ApiKey, request.ProviderID, ref errMSG, ref result);
            ret.JSONResult = result;
            ret.ErrorMessage = errMSG;

            return ret;
        }

        /// <summary>
        /// Reuses the MB request path with both dates passed as null, so no expiration_time is
        /// sent, and adds the phone indicative.
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReference(MBWayReferenceRequestObject request)
        {
            string RequestID = null;
            string Entity = null;
            string Reference = null;
            string ErrMSG = null;
            Dictionary<string, object> JSONResult = new Dictionary<string, object>();

            // Entity is copied from the request rather than the reply. Reference is a new random
            // number between 100000000 and 999999998, so it differs on every call.
            return new MBWayReferenceRequestResultObject() { Success = GetMBReference(request.RequestUrl, request.AccountId, request.ApiKey, request.OperationType, request.OrderID, request.OrderDescription, null, null, request.Currency, request.Name, request.Email, request.Phone, request.NIF_withCountryPrefix, request.Language, request.Value, request.PaymentMethod, ref RequestID, ref Entity, ref Reference, ref ErrMSG, ref JSONResult, request.PhoneIndicative), ProviderOrderID = RequestID, Entity = request.Entity, Reference = new Random().Next(100000000, 999999999).ToString(), ErrorMessage = ErrMSG, JSONResult = JSONResult };
        }

        /// <summary>
        /// Does no test-specific work and behaves exactly like GetMBWayReference.
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReferenceTest(MBWayReferenceRequestObject request)
        {
            return GetMBWayReference(request);
        }
    }
}
