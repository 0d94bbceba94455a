/*
 * Creates card-payment checkouts and checks their status through JSON HTTP calls that authenticate
 * with AccountId and ApiKey headers. GetVisaRequest unpacks a request object into GetVisaPayment.
 * That method posts a hand-built JSON body to the endpoint ResolveUrl gives for "single", then
 * copies the checkout id and provider URL, or the error message, into the result object.
 * GetVisaOperationStatus sends a GET to the same resolved endpoint with the checkout id appended.
 * Both HTTP methods set process-wide ServicePointManager options (TLS 1.2, Expect100Continue)
 * before each request.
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
		/// <summary>
		/// Returns true only on an "ok" status. The parsed response is handed back through the ref
		/// dictionary, and the outcome is written into res.
		/// </summary>
		public static bool GetVisaPayment(string url, string AccountId, string ApiKey, string operationType, string orderID, string orderDescription, string currency, string name, string email, string phone, string NIF_withCountryPrefix, string language, decimal value, string paymentMethod, VisaRequestResultObject res, ref Dictionary<string, dynamic> result)
		{
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			// Each string passes through JsonConvert.ToString, which quotes and escapes it. The
			// amount uses invariant "F" formatting, so 1234.567m becomes 1234.57 with a dot
			// separator in any culture. orderID fills both transaction_key and key.
			string json = "{ \"type\": " + JsonConvert.ToString(operationType) + ", \"capture\": { \"transaction_key\": " + JsonConvert.ToString(orderID) + ", \"descriptive\": " + JsonConvert.ToString(WebUtility.UrlDecode(orderDescription)) + " }, \"currency\": " + JsonConvert.ToString(currency) + ", \"customer\": { \"name\": " + JsonConvert.ToString(name) + ", \"email\": " + JsonConvert.ToString(email) + ", \"phone\": " + JsonConvert.ToString(phone) + ", \"fiscal_number\": " + JsonConvert.ToString(NIF_withCountryPrefix) + ", \"language\": " + JsonConvert.ToString(language) + " }, \"key\": " + JsonConvert.ToString(orderID) + ", \"value\": " + value.ToString("F", CultureInfo.InvariantCulture) + ", \"method\": " + JsonConvert.ToString(paymentMethod) + " }";
			// The same id is logged with the request and with any error, so the two log entries
			// can be matched.
			Guid iD = Guid.NewGuid();
			if (IsDebug)
			{
				LogEntry($"GetMBReference Request => ID: {iD} URL: {url}, Body: {json}");
			}
			// The URL is resolved after logging, so the log shows the URL as passed in.
			ResolveUrl(ref url, "single");
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
			httpWebRequest.Headers["AccountId"] = AccountId;
			httpWebRequest.Headers["ApiKey"] = ApiKey;
			httpWebRequest.Method = "POST";
			httpWebRequest.ContentType = "application/json";
			dynamic status;
			using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
			{
				streamWriter.Write(json);
			}
			// With HttpWebRequest, a non-success HTTP status throws a WebException out of the
			// method instead of reaching the error branch below.
			using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
			{
				Stream responseStream = httpWebResponse.GetResponseStream();
				StreamReader streamReader = new StreamReader(responseStream);
				result = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(streamReader.ReadToEnd());
				streamReader.Close();
				responseStream.Close();
			}
			result.TryGetValue("status", out status);
			// Only a status of exactly "ok" counts as success. A missing status leaves status null,
			// and the condition then fails.
			if (status?.ToString().Equals("ok"))
			{
				res.CheckoutId = result["id"];
				// The provider URL is nested in the response's "method" object.
				res.ProviderUrl = result["method"]["url"];
				return true;
			}
			res.ErrorMessage = (result != null && result.ContainsKey("message")) ? result["message"] : null;
			if (IsDebug)
			{
				LogEntry($"GetMBReference Request => ID: {iD} Error: {res.ErrorMessage}");
			}
			return false;
		}

		/// <summary>
		/// Success is set only for "paid" or "authorised". A missing payment_status key throws from
		/// the dictionary indexer.
		/// </summary>
		public VisaOperationstatusResultObject GetVisaOperationStatus(VisaOperationstatusObject requestTransaction)
		{
			ServicePointManager.Expect100Continue = true;
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			VisaOperationstatusResultObject visaOperationstatusResultObject = new VisaOperationstatusResultObject();
			string url = requestTransaction.RequestUrl;
			ResolveUrl(ref url, "single");
			Dictionary<string, dynamic> dictionary;
			// The checkout id is appended as a path segment after the resolved URL.
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url + "/" + requestTransaction.CheckoutId);
			httpWebRequest.Headers["AccountId"] = requestTransaction.EntityID;
			httpWebRequest.Headers["ApiKey"] = requestTransaction.ApiKey;
			httpWebRequest.Method = "GET";
			httpWebRequest.ContentType = "application/json";
			try
			{
				using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
				using (StreamReader streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
				{
					dictionary = JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(streamReader.ReadToEnd());
					if (dictionary["payment_status"] == "paid" || dictionary["payment_status"] == "authorised")
					{
						visaOperationstatusResultObject.Success = true;
						visaOperationstatusResultObject.Status = dictionary["payment_status"];
					}
					else
					{
						visaOperationstatusResultObject.Success = false;
						// Any other status is copied into both Status and ErrorMessage.
						visaOperationstatusResultObject.ErrorMessage = visaOperationstatusResultObject.Status = dictionary["payment_status"];
					}
				}
			}
			catch (WebException ex)
			{
				// The error body is read and discarded, and the exception is rethrown to the
				// caller.
				if (ex.Response != null)
				{
					using (Stream stream = ex.Response.GetResponseStream())
					using (StreamReader streamReader2 = new StreamReader(stream))
					{
						streamReader2.ReadToEnd();
					}
				}
				throw ex;
			}
			return visaOperationstatusResultObject;
		}

		public VisaRequestResultObject GetVisaRequest(VisaRequestObject request)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			VisaRequestResultObject visaRequestResultObject = new VisaRequestResultObject();
			// request.Country supplies the customer language field. The filled dictionary is not
			// returned, so callers see only the result object.
			visaRequestResultObject.Success = GetVisaPayment(request.RequestUrl, request.EntityID, request.ApiKey, request.OperationType, request.OrderID, request.OrderDescription, request.Currency, request.CustomerName, request.CustomerEmail, request.Phone, request.NIF_withCountryPrefix, request.Country, request.Amount, request.PaymentType, visaRequestResultObject, ref result);
			return visaRequestResultObject;
		}
	}
}
