/*
 * Sends MBWay requests to the payment provider: it deletes a reference, creates a
 * recurring-payment mandate, and captures a recurring payment against an existing mandate.
 * Deletion hands its work to DeleteMBReference and copies that method's outputs into a result
 * object. Mandate creation and capture follow the same path. They build a JSON body by string
 * concatenation, with text values escaped through ToJsonStringLiteral, and pass the URL through
 * ResolveUrl with an endpoint name. They then POST with AccountId and ApiKey headers, deserialize
 * the reply into a dictionary, and judge success by its "status" field. A mandate created here
 * yields the provider "id" that a later capture appends to its URL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;

namespace Shared.Pagamentos.EasyPay
{
    /// <summary>
    /// Classe de integração do easypay versão 2
    /// </summary>
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        /// <summary>
        /// Apaga uma referência MBWay
        /// </summary>
        /// <param name="request">Objeto do request</param>
        /// <returns>Resultado da eliminação</returns>
        public MBWayReferenceDeleteResultObject DeleteMBWayReference(MBWayReferenceDeleteObject request)
        {
            // The result is assembled from the success flag and the two ref outputs filled by
            // DeleteMBReference.
            var returnValue = new MBWayReferenceDeleteResultObject();
            string errorMessage = null;
            var jsonResult = new Dictionary<string, object>();
            // DeleteMBReference reports success as its return value and fills errorMessage and
            // jsonResult through ref. If it leaves them untouched, the result keeps null and an
            // empty dictionary.
            returnValue.Success =
                DeleteMBReference(request.RequestUrl, request.AccountId, request.ApiKey, request.ProviderID,
                    ref errorMessage, ref jsonResult);
            returnValue.JSONResult = jsonResult;
            returnValue.ErrorMessage = errorMessage;
            return returnValue;
        }

        /// <summary>
        /// Executa um pagamento recorrente via MBWay
        /// </summary>
        /// <param name="requestParam">Parametros do request</param>
        /// <returns>Resultado do request</returns>
        public MBWayRecurringRequestResultObject CreateMBWayRecurringPayment(MBWayRecurringRequestObject requestParam)
        {
            // These ServicePointManager settings are process-wide, so they also apply to every
            // later HttpWebRequest in the process.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            Dictionary<string, dynamic> responseData = null;
            var requestUrl = requestParam.RequestUrl;
            // The "F" format with the invariant culture gives two decimals and a dot separator, so
            // 12.5 becomes 12.50. The capture date keeps only the day part, as in 2024-03-07.
            var parametersData =
                "{\"transaction_key\": " + ToJsonStringLiteral(requestParam.OrderID) + ", \"capture_date\": \"" + requestParam.CaptureDate.ToString("yyyy-MM-dd") + "\", \"descriptive\": " + ToJsonStringLiteral(requestParam.Description) + ", \"value\": " + requestParam.Value.ToString("F", CultureInfo.InvariantCulture) + "}";
                
            if (IsDebug)
            {
                LogEntry("CaptureDD Request => ID: " + requestParam.OrderID + " URL: " + requestUrl + ", Body: " +
                         parametersData);
            }

            // requestUrl is passed by ref with the "capture" endpoint name, so the debug log above
            // shows the URL before this step.
            ResolveUrl(ref requestUrl, "capture");


            // The mandate id becomes the last path segment, and a slash is added only when
            // missing. A URL ending in "capture" gets "capture/abc", and one ending in "capture/"
            // stays single-slashed.
            var httpWebRequest =
                (HttpWebRequest) WebRequest.Create(requestUrl + (requestUrl.EndsWith("/") ? "" : "/") + requestParam.MandateId);
            httpWebRequest.Headers["AccountId"] = requestParam.AccountId;
            httpWebRequest.Headers["ApiKey"] = requestParam.ApiKey;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            // Disposing the writer closes the request stream and sends the body, which has to
            // finish before GetResponse is called.
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(parametersData);
            }

            // HttpWebRequest throws WebException for error HTTP statuses. The else branch below
            // therefore only sees successful HTTP replies whose body status is not "ok".
            using (var httpResponse = (HttpWebResponse) httpWebRequest.GetResponse())
            {
                var responseStream = httpResponse.GetResponseStream(); //Stream object     
                var readingStream = new StreamReader(responseStream);
                responseData =
                    JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(readingStream.ReadToEnd());
                readingStream.Close();
                responseStream.Close();
            }

            var returnValue = new MBWayRecurringRequestResultObject();

            // Values are dynamic Newtonsoft tokens, so status is compared through ToString. A
            // missing key leaves status null and leads to the failure branch.
            responseData.TryGetValue("status", out var status);
            if (status != null && status.ToString() == "ok")
            {
                // The provider's id for this capture is returned as the Token.
                returnValue.Token = (string) responseData["id"];
                returnValue.Success = true;
            }
            else
            {
                // ErrorMessage is left null when the reply carries no "message" key.
                returnValue.ErrorMessage = responseData != null && responseData.ContainsKey("message") ? responseData["message"] : null;
                returnValue.Success = false;
                if (IsDebug)
                {
                    LogEntry("GetDDMandate Request => ID: " + requestParam.OrderID + " URL: " + requestUrl + ", Body: " + parametersData);
                }
            }

            return returnValue;
        }

        
        /// <summary>
        /// Cria um mandato para MBWay
        /// </summary>
        /// <param name="requestParam">Parametros do request</param>
        /// <returns>Resultado do request</returns>
        public MBWayMandateRequestResultObject CreateMBWayMandate(MBWayMandateRequestObject requestParam)
        {
            var returnValue = new MBWayMandateRequestResultObject();
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            Dictionary<string, dynamic> responseData = null;
            var requestUrl = requestParam.RequestUrl;
            
            
            // Currency is fixed to EUR. max_value and min_value are written only when set,
            // formatted with "0.00", so 25 becomes 25.00. Each optional part ends with ", ", which
            // means "method" always closes the object without a trailing comma.
            var parametersData = 
                "{\"currency\": \"EUR\"," +
                "\"customer\": {\"name\": " + ToJsonStringLiteral(requestParam.Name) + ", \"email\": " + ToJsonStringLiteral(requestParam.Email) +
                ", \"phone\": " + ToJsonStringLiteral(requestParam.Phone) + "}," +
                "\"key\": " + ToJsonStringLiteral(requestParam.OrderID) + ", " +
                "" + (requestParam.MaxValue == null? "":"\"max_value\": " + requestParam.MaxValue.Value.ToString("0.00", CultureInfo.InvariantCulture) + ", ") +
                "" + (requestParam.MinValue == null? "":"\"min_value\": " + requestParam.MinValue.Value.ToString("0.00", CultureInfo.InvariantCulture) + ", ") +
                "\"method\": " + ToJsonStringLiteral(requestParam.PaymentMethod) + "}";


            if (IsDebug)
            {
                LogEntry("GetDDMandate Request => ID: " + requestParam.OrderID + " URL: " + requestUrl + ", Body: " +
                         parametersData);
            }

            // The "frequent" endpoint name selects mandate creation.
            ResolveUrl(ref requestUrl, "frequent");


            var httpWebRequest =
                (HttpWebRequest) WebRequest.Create(requestUrl);
            httpWebRequest.Headers["AccountId"] = requestParam.AccountId;
            httpWebRequest.Headers["ApiKey"] = requestParam.ApiKey;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(parametersData);
            }

            using (var httpResponse = (HttpWebResponse) httpWebRequest.GetResponse())
            {
                var responseStream = httpResponse.GetResponseStream(); //Stream object     
                var readingStream = new StreamReader(responseStream);
                responseData =
                    JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(readingStream.ReadToEnd());
                readingStream.Close();
                responseStream.Close();
            }

            responseData.TryGetValue("status", out var status);
            if (status != null && status.ToString() == "ok")
            {
                // The provider id serves as both MandateId and ProviderOrderID, so callers can
                // store either one.
                returnValue.MandateId = (string) responseData["id"];
                returnValue.ProviderOrderID = returnValue.MandateId;
                // The list always holds exactly one mandate, built from this same reply.
                returnValue.Mandates = new List<MBWayMandate>()
                {
                    ConvertToMBWayMandate(responseData)
                };
                returnValue.Success = true;
            }
            else
            {
                returnValue.ErrorMessage = responseData != null && responseData.ContainsKey("message") ? responseData["message"] : null;
                returnValue.Success = false;
                if (IsDebug)
                {
                    LogEntry("GetDDMandate Request => ID: " + requestParam.OrderID + " URL: " + requestUrl + ", Body: " +
                             parametersData);
                }
            }

            return returnValue;
        }

        
        /// <summary>
        /// Converte o resultado do request de criação de mandato recorrente MBWay para um objeto tipado PT
        /// </summary>
        /// <param name="responseData">Objeto de resposta do request</param>
        /// <returns>Objeto convertido</returns>
        private MBWayMandate ConvertToMBWayMandate(Dictionary<string, dynamic> responseData)
        {
            var returnValue = new MBWayMandate();

            // The alias is read from the nested "method" object. The dictionary indexer throws if
            // "method" is absent. Status and type are set to Valid and Permanent whatever the
            // reply says, and TransactionId repeats the mandate id.
            returnValue.AliasMBWAY = responseData["method"]["alias"];
            returnValue.MandateId = (string) responseData["id"];
            returnValue.MandateStatus = MandateStatus.Valid;
            returnValue.MandateType = MandateType.Permanent;
            returnValue.TransactionId = (string) responseData["id"];

            return returnValue;
        }

        /// <summary>
        /// Converte um valor para uma string JSON entre aspas
        /// </summary>
        /// <param name="value">Valor a converter</param>
        /// <returns>String JSON</returns>
        private static string ToJsonStringLiteral(object value)
        {
            // Null becomes an empty quoted string. Any other value is converted with ToString,
            // then quoted and escaped by JsonConvert, so ab"c is written as "ab\"c".
            return JsonConvert.ToString(value == null ? string.Empty : value.ToString());
        }
    }
}
