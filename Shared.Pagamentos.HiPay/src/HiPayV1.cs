/*
 * Creates Multibanco reference and MB WAY payment orders through a provider's REST endpoint, and
 * verifies and parses the payment notifications the provider sends back. The instance methods
 * adapt the payment interfaces' request and notification objects to static worker methods that
 * take plain strings and return their outputs through ref parameters. Multibanco and MB WAY orders
 * both go through the static GetMBReference and differ only in the payment method string. Both
 * notification handlers go through the static HandleNotification, each with its own expected
 * payment type. All logging goes to one static LogWriter, set up once in the static constructor
 * and gated by a debug flag. Deletion, status checks, mandates and recurring payments throw
 * NotSupportedException, and the object-based GetDetails overloads return empty lists.
 */
using RestSharp;
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Shared.Pagamentos.HiPay
{
    /// <summary>
    /// Serves both payment families. Which group of Base properties gets filled depends on the
    /// constructor used, and the other group stays null.
    /// </summary>
    public class HiPayV1 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest
    {
        /**
        * HiPayV1 Debug
        * 
        * Os ficheiros correspondentes podem ser encontrados na pasta Log da aplicação no respetivo servidor, sendo:
        * -> HiPayV1.log -> todos os logs da classe são escritos para este ficheiro.
        * 
        * NotA: HiPayV1_debug -> determina se é para escrever no ficheiro ou não os logs,
        * ao alterar a respetiva key no App.config o efeito pode não ser imediato, pode ser necessário reiniciar o processo (IIS Reset) ou apenas esperar alguns minutos.
        * True para escrever, e False para nào escrever no ficheiro.
        * */

        public MBPaymentProvider MBPaymentProvider => MBPaymentProvider.HIPAY_MB_V1;
        public MBWayPaymentProvider MBWayPaymentProvider => MBWayPaymentProvider.HIPAY_MB_WAY_V1;

        /// <summary>
        /// The MB* properties are assigned only by the Multibanco constructor.
        /// </summary>
        public MBReferenceRequestObject MBBaseRequest { get; private set; }

        public MBReferenceDeleteObject MBBaseDelete { get; private set; }

        public MBNotificationObject MBBaseNotification { get; private set; }

        public MBCheckNotificationObject MBBaseCheckNotification { get; private set; }

        public MBNotificationFinishObject MBBaseNotificationFinish { get; private set; }
        
        public MBListRequestObject MBBaseListRequest { get; private set; }
        
        /// <summary>
        /// The MBWay* properties are assigned only by the MB WAY constructor.
        /// </summary>
        public MBWayReferenceRequestObject MBWayBaseRequest { get; private set; }

        public MBWayReferenceDeleteObject MBWayBaseDelete { get; private set; }

        public MBWayNotificationObject MBWayBaseNotification { get; private set; }

        public MBWayNotificationFinishObject MBWayBaseNotificationFinish { get; private set; }

        public MBWayListRequestObject MBWayBaseListRequest { get; private set; }
        

        public MBWayCheckNotificationObject MBWayBaseCheckNotification { get; private set; }

        /// <summary>
        /// These static fields are shared by every instance in the process. Their setters are
        /// public, so replacing Logger or IsDebug changes logging for all instances at once.
        /// </summary>
        private static string filePath;
        public static string FilePath { get => filePath; set => filePath = value; }

        private static LogWriter logger;
        public static LogWriter Logger { get => logger; set => logger = value; }

        private static bool isDebug;
        public static bool IsDebug { get => isDebug; set => isDebug = value; }

        /// <summary>
        /// Runs once per AppDomain, before the first use of the class, so the debug flag is read a
        /// single time here and not per call.
        /// </summary>
        static HiPayV1()
        {
            FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "HiPayV1.log");
            // Logger must be assigned before the IsDebug check below, because LogEntry writes
            // through it.
            Logger = new LogWriter(FilePath, 5);
            IsDebug = AppSettings.Get<bool>($"HiPayV1_debug", false);
            if (IsDebug) { LogEntry("HiPayV1_debug ligado."); }
        }
        /// <summary>
        /// Multibanco constructor. A null BaseRequest throws NullReferenceException on the
        /// AllowsHours assignment.
        /// </summary>
        public HiPayV1(MBReferenceRequestObject BaseRequest, MBReferenceDeleteObject BaseDelete, MBNotificationObject BaseNotification, MBNotificationFinishObject BaseNotificationFinish, MBListRequestObject BaseListRequest) 
        {

            MBBaseRequest = BaseRequest;
            MBBaseDelete = BaseDelete;
            MBBaseNotification = BaseNotification;
            MBBaseNotificationFinish = BaseNotificationFinish;
            MBBaseListRequest = BaseListRequest;
            // Sets AllowsHours on the caller's own request object, so the caller sees the change
            // after construction.
            MBBaseRequest.AllowsHours = false;
        }

        /// <summary>
        /// MB WAY constructor. It stores its arguments as given and leaves AllowsHours untouched.
        /// </summary>
        public HiPayV1(MBWayReferenceRequestObject BaseRequest, MBWayReferenceDeleteObject BaseDelete, MBWayNotificationObject BaseNotification, MBWayNotificationFinishObject BaseNotificationFinish, MBWayListRequestObject BaseListRequest)
        {
            MBWayBaseRequest = BaseRequest;
            MBWayBaseDelete = BaseDelete;
            MBWayBaseNotification = BaseNotification;
            MBWayBaseNotificationFinish = BaseNotificationFinish;
            MBWayBaseListRequest = BaseListRequest;
        }

        /// <summary>
        /// Posts a JSON order with Basic authentication. It returns true only when the response
        /// parses as JSON, its status reads "142" and transactionReference is non-blank. strID,
        /// entity, reference, errMSG and result are written only on the paths that reach them, so
        /// callers should start them at known values.
        /// </summary>
        public static bool GetMBReference(string url, string UserId, string Password, string orderID, string orderDescription, string currency, string email, string phone, decimal value, string paymentMethod, int nOfDaysForReferencePayment, ref string strID, ref string entity, ref string reference, ref string errMSG, ref Dictionary<string, object> result)
        {
            // The caller passes the endpoint root, and "/order" is appended to it.
            url = $"{url}/order";
            // These ServicePointManager settings are process-wide and apply to every later HTTP
            // connection, not only this request.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            // The JSON is built by hand, and every string value goes through JsonString for
            // quoting and escaping. Amounts use "F" with the invariant culture, so 12.5m becomes
            // 12.50 with a dot in any locale. expiration_limit is added only for "multibanco", and
            // 0 days becomes "3" while 5 stays "5". phone is added only for "mbway". A null
            // currency is sent as "EUR".
            string body = "{ " +
                $"\"payment_product\": {JsonString(paymentMethod)}, " +
                $"\"currency\": {JsonString(currency ?? "EUR")}, " +
                $"\"description\": {JsonString(orderDescription)}, " +
                $"\"orderid\": {JsonString(orderID)}, " +
                $"\"amount\": {value.ToString("F", CultureInfo.InvariantCulture)}, " +
                $"{ (paymentMethod.Equals("multibanco") ? $"\"expiration_limit\": \"{(nOfDaysForReferencePayment == 0 ? 3 : nOfDaysForReferencePayment)}\", " : "")}" +
                $"{ (paymentMethod.Equals("mbway") ? "\"phone\": " + JsonString(phone) + ", " : "")}" +
                $"\"email\": {JsonString(email)}}}";
            // With debug on, the full body is logged, including email and phone.
            if (IsDebug) { LogEntry("GetMBReference Request => ID: " + orderID + " URL: " + url + ", Body: " + body); }
            var client = new RestClient(url);
            // RestSharp passes -1 through as an infinite timeout, so a stalled endpoint blocks the
            // calling thread.
            client.Timeout = -1;
            var request = new RestRequest(Method.POST);
            // The credentials are encoded as ASCII before Base64, so characters outside ASCII are
            // sent as '?'.
            request.AddHeader("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(UserId + ":" + Password)));
            request.AddHeader("Content-Type", "application/json");

            request.AddHeader("Accept", "application/json");
            request.AddParameter("application/json", body, ParameterType.RequestBody);

            // Execute does not throw on transport failures. It reports them through ErrorMessage
            // and leaves Content empty, which the parse below turns into a failure.
            var response = client.Execute(request);

            // If the response has no content or is not JSON, the request is reported as failed.
            Dictionary<string, object> parsed = null;
            try
            {
                // Empty content deserializes to null and non-JSON content throws. Both end up with
                // parsed set to null.
                parsed = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(response.Content);
            }
            catch (Exception)
            {
                parsed = null;
            }
            if (parsed == null)
            {
                // For a non-JSON HTTP error body, ErrorMessage can be null, so errMSG may stay
                // empty even though the call failed.
                errMSG = response.ErrorMessage;
                if (IsDebug) LogEntry(String.Format("GetMBReference Request => ID: {0} Error: {1}", orderID, response.ErrorMessage));
                return false;
            }
            // The caller's dictionary is replaced only after a successful parse. On failure it
            // keeps whatever was passed in.
            result = parsed;

            // The status is compared as text, so a numeric 142 and a string "142" both match.
            result.TryGetValue("status", out dynamic status);
            if (status != null && status.ToString() == "142")
            {
                if (paymentMethod.Equals("multibanco"))
                {
                    // referenceToPay is read as a nested JSON object through dynamic. Spaces are
                    // stripped from the reference, so "123 456 789" becomes "123456789".
                    entity = ((dynamic)result["referenceToPay"])["entity"]?.ToString(); // passe do variavel referenceToPay em JSON no response
                    reference = ((dynamic)result["referenceToPay"])["reference"]?.ToString().Replace(" ", ""); //  remover whitespaces caso existam
                }
                strID = (dynamic)result["transactionReference"];

                return !string.IsNullOrWhiteSpace(strID);
            }
            else
            {
                // In this branch the provider message is only logged. errMSG is not assigned, so
                // the caller keeps its prior value.
                result.TryGetValue("message", out dynamic errorMessage);
                if (IsDebug) LogEntry(String.Format("GetMBReference Request => ID: {0} Error: {1}", orderID, errorMessage));
                return false;
            }
        }

        /// <summary>
        /// A null value becomes an empty quoted string, so every field is always present.
        /// JsonConvert.ToString adds the quotes and escapes inner characters, so He said "hi"
        /// becomes "He said \"hi\"".
        /// </summary>
        private static string JsonString(string value)
        {
            return Newtonsoft.Json.JsonConvert.ToString(value ?? "");
        }

        /// <summary>
        /// Adapts the Multibanco interface call to the static worker, with the payment method fixed
        /// to "multibanco".
        /// </summary>
        public MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request)
        {
            string providerOrderID = null, entity = null, reference = null, errorMessage = null;
            Dictionary<string, object> result = new Dictionary<string, object>();
            return new MBReferenceRequestResultObject
            {
                Success = GetMBReference(request.RequestUrl, request.UserID, request.Password, request.OrderID,
                    request.OrderDescription, request.Currency, request.Email, request.Phone, request.Value,"multibanco",
                    request.NOfDaysForReferencePayment, ref providerOrderID, ref entity, ref reference, ref errorMessage, ref result),
                ProviderOrderID = providerOrderID,
                Entity = entity,
                Reference = reference,
                ErrorMessage = errorMessage,
                JSONResult = result
            };
        }

        /// <summary>
        /// Behaves exactly like GetMBReference and uses the same endpoint passed in the request.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request)
        {
            return GetMBReference(request);
        }

        public static bool DeleteMBReference(string url, string providerID, string userId, string password, string orderId, ref string errMSG, ref Dictionary<string, object> result)
        {
            // Não suportado
            throw new NotSupportedException();
        }

        public MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request)
        {
            // Não suportado
            throw new NotSupportedException();
        }

        /// <summary>
        /// Uses the same worker with "mbway". The -1 day count has no effect, because
        /// expiration_limit is written only for "multibanco".
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReference(MBWayReferenceRequestObject request)
        {
            string providerOrderID = null, entity = null, reference = null, errorMessage = null;
            Dictionary<string, object> result = new Dictionary<string, object>();
            return new MBWayReferenceRequestResultObject
            {
                Success = GetMBReference(request.RequestUrl, request.UserID, request.Password, request.OrderID,
                    request.OrderDescription, request.Currency, request.Email, request.Phone, request.Value, "mbway", -1,ref providerOrderID, ref entity, ref reference,
                    ref errorMessage, ref result),
                ProviderOrderID = providerOrderID,
                Entity = request.Entity,
                Reference = new Random().Next(100000000,999999999).ToString(),
                ErrorMessage = errorMessage,
                JSONResult = result
            };
        }

        /// <summary>
        /// Behaves exactly like GetMBWayReference.
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReferenceTest(MBWayReferenceRequestObject request)
        {
            return GetMBWayReference(request);
        }

        public MBWayReferenceDeleteResultObject DeleteMBWayReference(MBWayReferenceDeleteObject request)
        {
            throw new NotSupportedException();
        }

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

        /// <summary>
        /// Parses an ampersand-separated key=value body and checks that its payment_product equals
        /// paymentType. It then verifies the signature header and accepts only completed
        /// transactions. Any exception is caught and returned through the exception parameter with
        /// a false result.
        /// </summary>
        public static bool HandleNotification(string body, string HeaderCode, string ApiKey, ref string strID, ref string errMSG, ref string paymentType, ref Dictionary<string, object> result, ref Exception exception)
        {
            try
            {
                var bodyToDictionary = body.Split('&');
                // Turns pairs into JSON by text substitution. "a=1&b=2" splits to ["a=1","b=2"],
                // the brackets become braces giving {"a=1","b=2"}, and "=" becomes ":" giving
                // {"a":"1","b":"2"}. Every value is a string and is not URL-decoded.
                var bodyJson = Newtonsoft.Json.JsonConvert.SerializeObject(bodyToDictionary).Replace('[', '{').Replace(']', '}').Replace("=", "\":\"");
                result = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(bodyJson);
                result.TryGetValue("payment_product", out dynamic productPayment);

                // A different product returns false with no error message, so each overload
                // ignores notifications meant for the other payment type.
                if (productPayment?.ToString().Equals(paymentType))
                {
                    // The header string is parsed with the same substitution and must carry an
                    // X-Allopass-Signature pair.
                    var headerToDictionary = HeaderCode.Split('&');
                    var headerJson = Newtonsoft.Json.JsonConvert.SerializeObject(headerToDictionary).Replace('[', '{').Replace(']', '}').Replace("=", "\":\"");
                    var headerAll = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(headerJson);
                    headerAll.TryGetValue("X-Allopass-Signature", out dynamic headerResult);

                    // The signature is computed over the raw, unparsed body text, so the body must
                    // reach this method exactly as received.
                    if (!CorrectSignature(body, headerResult, ApiKey))
                    {
                        errMSG = "Incorret header signature";
                        return false;
                    }
                    result.TryGetValue("state", out dynamic status);
                    result.TryGetValue("status", out dynamic code);
                    result.TryGetValue("message", out dynamic message);
                    result.TryGetValue("transaction_reference", out dynamic transactionReference);

                    // Success needs a transaction_reference, the state "completed" and a status of
                    // "118" or "119". All three are compared as strings.
                    if (transactionReference == null || !(status?.ToString().Equals("completed")) || (!(code?.ToString().Equals("118")) && !(code?.ToString().Equals("119"))))
                    {
                        errMSG = message.ToString();
                        return false;
                    }
                    strID = transactionReference;
                    return true;
                }
                else{ return false; }
            }
            catch (Exception e)
            {
                exception = e;
            }
            return false;
        }

        /// <summary>
        /// Hex-encodes the SHA-256 of the UTF-8 bytes of body followed by passPhrase in lowercase,
        /// giving 64 characters for the 32-byte hash. It then compares that text exactly,
        /// case-sensitive, with the given signature. A null signature never matches.
        /// </summary>
        private static bool CorrectSignature(string body, string signature, string passPhrase)
        {
            var hashedValue = new StringBuilder();
            using (var hash = SHA256.Create())
            {
                var bodyHashed = hash.ComputeHash(Encoding.UTF8.GetBytes(body + passPhrase));
                foreach (byte b in bodyHashed)
                {
                    hashedValue.Append(b.ToString("x2"));
                }
            }

            return hashedValue.ToString() == signature;
        }

        /// <summary>
        /// Wraps the static handler for Multibanco. When no exception was captured but an error
        /// message was set, the message is wrapped in a new Exception so callers check a single
        /// field.
        /// </summary>
        public MBNotificationResultObject HandleNotification(MBNotificationObject request)
        {
            var ret = new MBNotificationResultObject();
            var jsonResult = new Dictionary<string, object>();
            Exception exception = null;
            string providerOrderID = null, errorMsg = null, paymentType = "multibanco";

            ret.Success = HandleNotification(request.Body, request.Header, request.ApiKey, ref providerOrderID, ref errorMsg, ref paymentType, ref jsonResult, ref exception);
            ret.exception = exception == null && !String.IsNullOrWhiteSpace(errorMsg) ? new Exception(errorMsg) : exception;
            ret.JSONResult = jsonResult;
            ret.PaymentType = paymentType;
            ret.ProviderOrderID = providerOrderID;
            ret.PaymentType = paymentType;

            // date_authorized is parsed with the current culture. A missing or unparsable value
            // leaves Timestamp at its default.
            if (jsonResult.TryGetValue("date_authorized", out dynamic timestamp) &&
                DateTime.TryParse((string)timestamp, out DateTime ts))
                ret.Timestamp = ts;
            return ret;
        }

        /// <summary>
        /// Same wrapping as the Multibanco overload, but it expects payment_product "mbway".
        /// </summary>
        public MBWayNotificationResultObject HandleNotification(MBWayNotificationObject request)
        {
            var ret = new MBWayNotificationResultObject();
            var jsonResult = new Dictionary<string, object>();
            Exception exception = null;
            string providerOrderID = null, errorMsg = null, paymentType = "mbway";

            ret.Success = HandleNotification(request.Body, request.Header, request.ApiKey, ref providerOrderID, ref errorMsg, ref paymentType, ref jsonResult, ref exception);
            ret.exception = exception == null && !String.IsNullOrWhiteSpace(errorMsg) ? new Exception(errorMsg) : exception;
            ret.JSONResult = jsonResult;
            ret.PaymentType = paymentType;
            ret.ProviderOrderID = providerOrderID;
            ret.PaymentType = paymentType;

            if (jsonResult.TryGetValue("date_authorized", out dynamic timestamp) &&
                DateTime.TryParse((string)timestamp, out DateTime ts))
                ret.Timestamp = ts;
            return ret;
        }

        public static void FinishNotification(bool success)
        {
            //Nothing here, just an instance handler in necessary methods
        }

        public MBNotificationResultObject CheckNotification(MBCheckNotificationObject request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Calls the static no-op first, then the request's CloseNotification callback with the
        /// same flag. A null callback is skipped.
        /// </summary>
        public void FinishNotification(MBNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }

        /// <summary>
        /// Same sequence as the Multibanco overload, for MB WAY notifications.
        /// </summary>
        public void FinishNotification(MBWayNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }

        public List<object> GetDetails(string url, string AccountId, string ApiKey, DateTime ini, DateTime fim)
        {
            //Not supported
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns an empty list instead of throwing, so listing callers see no entries and not an
        /// error.
        /// </summary>
        public List<MBListRequestResultObject> GetDetails(MBListRequestObject request)
        {
            //Not supported
            return new List<MBListRequestResultObject>();
        }

        public List<MBWayListRequestResultObject> GetDetails(MBWayListRequestObject request)
        {
            //Not supported
            return new List<MBWayListRequestResultObject>();
        }

        /// <summary>
        /// Sends a GET with AccountId and ApiKey headers and returns the gzip-decompressed body. On
        /// a WebException it reads and discards any error body and returns null. Other exceptions
        /// propagate to the caller.
        /// </summary>
        private static string Request(string uri, string AccountId, string ApiKey)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.AutomaticDecompression = DecompressionMethods.GZip;

            request.Headers["AccountId"] = AccountId;
            request.Headers["ApiKey"] = ApiKey;

            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var stream = response.GetResponseStream())
                using (var sr = new StreamReader(stream))
                {
                    return sr.ReadToEnd();
                }
            }
            catch (WebException we)
            {
                if (we.Response != null)
                {
                    using (var stream = we.Response.GetResponseStream())
                    using (var sr = new StreamReader(stream))
                    {
                        sr.ReadToEnd();
                    }
                }
            }
            return null;
        }

        public MBWayNotificationResultObject CheckNotification(MBWayCheckNotificationObject request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// LogEntry and LogException forward to the shared Logger and do not check IsDebug
        /// themselves. Callers test the flag before logging.
        /// </summary>
        public static void LogEntry(string entry)
        {
            Logger.LogEntry(entry);
        }
        public static void LogException(Exception ex)
        {
            Logger.LogException(ex);
        }
    }
}
