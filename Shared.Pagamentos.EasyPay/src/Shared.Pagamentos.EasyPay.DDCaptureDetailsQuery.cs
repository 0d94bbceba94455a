/*
 * Fetches one direct-debit capture record from the provider with an authenticated GET request,
 * using the account ID and API key as headers and the provider ID in the path. It reads the JSON
 * response into a dictionary and copies its fields into the ref parameters. It also turns the
 * provider's status code into a Portuguese label and sets the Success and chargeBack flags from
 * it. Request or parsing errors are caught and reported through Success and Status, not thrown.
 */
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;
using Shared.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        private static bool CaptureDetailsDD(string url, string accountId, string apiKey, string providerID, ref string ID, ref string OrderID, ref string ProviderID, ref string CaptureDate, ref string PaymentType, ref string Status, ref bool Success, ref string errMSG, ref Dictionary<string, object> result, ref bool chargeBack)
        {
            ResolveUrl(ref url, "capture");
            // The provider ID becomes the last path segment, with a slash added only when url
            // lacks one: "…/capture" with "abc" gives "…/capture/abc", and "…/capture/" gives the
            // same.
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url + (url.EndsWith("/") ? "" : "/") + providerID);
            httpWebRequest.Headers["AccountId"] = accountId;
            httpWebRequest.Headers["ApiKey"] = apiKey;
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "application/json";
            string response;
            try
            {
                using (var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    var streamed = httpResponse.GetResponseStream();
                    var stream = new StreamReader(streamed);
                    response = stream.ReadToEnd();
                    result = JsonConvert.DeserializeObject<Dictionary<string, object>>(response);
                    stream.Close();
                    streamed.Close();
                }

                result.TryGetValue("id", out dynamic id);
                result.TryGetValue("transaction_key", out dynamic transaction_key);
                result.TryGetValue("payment_id", out dynamic payment_id);
                result.TryGetValue("capture_date", out dynamic capture_date);
                result.TryGetValue("status", out dynamic status);
                result.TryGetValue("payment_type", out dynamic payment_type);
                // The mapping is crossed: ID takes payment_id, ProviderID takes the response's id,
                // and OrderID takes transaction_key. Missing keys give null.
                ID = payment_id?.ToString();
                OrderID = transaction_key?.ToString();
                ProviderID = id?.ToString();
                CaptureDate = capture_date?.ToString();
                PaymentType = payment_type?.ToString();
                // Six status codes map to labels, for example "success" to "Pago". Any other code
                // gives "Indefinido".
                Status = status?.ToString().Equals("delayed") ? "Programado para pagamento" : status?.ToString().Equals("waiting") ? "Aguardando" : status?.ToString().Equals("pending") ? "Pendente" : status?.ToString().Equals("success") ? "Pago" : status?.ToString().Equals("failed") ? "Recusado" : status?.ToString().Equals("refunded") ? "Devolvido" : "Indefinido";
                Success = status?.ToString().Equals("success");
                // chargeBack is true only when the status is "refunded".
                chargeBack = status?.ToString().Equals("refunded");
            }
            catch (Exception _e)
            {
                Success = false;
                // An error message containing "404" becomes a not-found message. Any ref value not
                // yet assigned keeps what the caller passed in.
                Status = _e.Message.Contains("404") ? "Registo para pagamento não encontrado no fornecedor" : _e.Message;
            }
            // The result is true even after an error, so callers must check Success.
            return true;
        }
    }
}
