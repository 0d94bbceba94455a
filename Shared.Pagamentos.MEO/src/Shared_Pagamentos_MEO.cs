/*
 * Requests MB references and MB WAY payments, checks incoming payment callbacks, and lists past
 * operations by calling a REST endpoint whose base URL comes from each request object. Each
 * constructor stores the configuration objects for one payment type. The instance methods unpack
 * those objects and delegate to static methods. Those methods build the JSON bodies by hand, send
 * them with the API key as the Authorization header, and read the JSON replies into dictionaries.
 * A callback is accepted only after its raw body has been sent to the provider's verify endpoint,
 * and listing pages through operations thirty at a time.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.PagamentosInterfaces;

namespace Shared.Pagamentos.MEO
{
    public partial class Shared_Pagamentos_MEO : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest
    {
        #region info
        /// <summary>
        /// Fixed provider tag reported through the MB reference interface; the MB WAY property
        /// below does the same for the other interface.
        /// </summary>
        public MBPaymentProvider MBPaymentProvider
        {
            get
            {
                return MBPaymentProvider.MEO_MB;
            }
        }
        public MBWayPaymentProvider MBWayPaymentProvider
        {
            get
            {
                return MBWayPaymentProvider.MEO_MB_WAY;
            }
        }
        #endregion

        /// <summary>
        /// Sets up the instance for MB references. Only the MB properties get values here, so the
        /// MB WAY properties stay null on an instance built this way; the other constructor does
        /// the reverse.
        /// </summary>
        public Shared_Pagamentos_MEO(MBReferenceRequestObject BaseRequest,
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
            // The payment inquiry (CheckNotification) reads the operation where the notification does.
            this.MBBaseCheckNotification = new MBCheckNotificationObject { RequestUrl = BaseNotification.RequestUrl, ApiKey = BaseNotification.ApiKey };

            // Sets the flag on the object the caller passed in, since the property holds that same
            // reference.
            this.MBBaseRequest.AllowsHours = true;
        }

        /// <summary>
        /// MB WAY setup; the check-notification object is built from the notification's URL and
        /// key, as in the MB constructor.
        /// </summary>
        public Shared_Pagamentos_MEO(MBWayReferenceRequestObject BaseRequest,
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
            this.MBWayBaseCheckNotification = new MBWayCheckNotificationObject { RequestUrl = BaseNotification.RequestUrl, ApiKey = BaseNotification.ApiKey };
        }

        /// <summary>
        /// Configuration for the MB flow, filled only by the first constructor.
        /// </summary>
        public MBReferenceRequestObject MBBaseRequest { get; private set; }
        public MBReferenceDeleteObject MBBaseDelete { get; private set; }
        public MBNotificationObject MBBaseNotification { get; private set; }
        public MBCheckNotificationObject MBBaseCheckNotification { get; private set; }
        public MBNotificationFinishObject MBBaseNotificationFinish { get; private set; }
        public MBListRequestObject MBBaseListRequest { get; private set; }

        /// <summary>
        /// Configuration for the MB WAY flow, filled only by the second constructor.
        /// </summary>
        public MBWayReferenceRequestObject MBWayBaseRequest { get; private set; }
        public MBWayReferenceDeleteObject MBWayBaseDelete { get; private set; }
        public MBWayNotificationObject MBWayBaseNotification { get; private set; }
        public MBWayNotificationFinishObject MBWayBaseNotificationFinish { get; private set; }
        public MBWayListRequestObject MBWayBaseListRequest { get; private set; }
        public MBWayCheckNotificationObject MBWayBaseCheckNotification { get; private set; }

        /// <summary>
        /// Returns the inside of a JSON string literal so values can be placed between quotes in
        /// the hand-built bodies. JsonConvert.ToString adds the quotes and escapes, and Substring
        /// strips the two outer quotes: a"b becomes "a\"b" and then a\"b. Null is treated as empty
        /// and yields an empty string.
        /// </summary>
        private static string JsonEscape(string s)
        {
            string quoted = JsonConvert.ToString(s ?? "");
            return quoted.Substring(1, quoted.Length - 2);
        }

        /// <summary>
        /// Requests an MB reference. It returns true only when the reply's status is "ok" or
        /// "pending" in any case and a non-blank id came back. Entity, reference and id are copied
        /// from the reply, and on any other status errMSG receives the reply's message. The parsed
        /// reply is handed back through result in every case that returns.
        /// </summary>
        public static bool GetMBReference(
            string url,
            string ApiKey,
            string orderID,
            string orderDescription,
            DateTime? startDate,
            DateTime? endDate,
            string currency,
            string name,
            string email,
            string phone,
            string NIF,
            decimal value,
            ref string strID,
            ref string entity,
            ref string reference,
            ref string errMSG,
            ref Dictionary<string, dynamic> result
        )
        {
            // These ServicePointManager settings are process-wide, so from this point they apply
            // to every other HttpWebRequest in the application.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // The amount uses the invariant "F" format, so 12.5 becomes 12.50 with a dot whatever
            // the culture. Expires falls back to three days after midnight today. The "zz00"
            // suffix writes the local UTC offset hours and then a literal 00, so +01:00 becomes
            // +0100. The description is URL-decoded before escaping and is sent as both item name
            // and descr.
            string req = "{ \"amount\": " + value.ToString("F", CultureInfo.InvariantCulture) + ", \"client\": { \"name\": \"" + JsonEscape(name) + "\", \"email\": \"" + JsonEscape(email) + "\", \"phone\": \"" + JsonEscape(phone) + "\", \"nif\": \"" + JsonEscape(NIF) + "\" }, \"currency\": \"" + JsonEscape(currency) + "\", \"expires\": \"" + (endDate ?? DateTime.Today.AddDays(3)).ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszz00") + "\", \"items\": [ { \"name\": \"" + JsonEscape(WebUtility.UrlDecode(orderDescription)) + "\", \"descr\": \"" + JsonEscape(WebUtility.UrlDecode(orderDescription)) + "\", \"qt\": 1 }], \"ext_invoiceid\": \"" + JsonEscape(orderID) + "\" }";
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url + "mb/pay");
            httpWebRequest.Headers["Authorization"] = ApiKey;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";

            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(req);
            }
            // GetResponse throws a WebException for a non-success HTTP status; nothing here
            // catches it, so it reaches the caller.
            using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                var responsestream = response.GetResponseStream();
                var objReader = new StreamReader(responsestream);
                result = JsonConvert.DeserializeObject<Dictionary<string, object>>(objReader.ReadToEnd());
                objReader.Close();
                responsestream.Close();
            }
            // Indexing a reply that has no "status" key throws KeyNotFoundException instead of
            // taking the else branch.
            if (result != null && result["status"] != null && (result["status"].ToLower() == "ok" || result["status"].ToLower() == "pending"))
            {
                // Each field is read in its own try, so a missing or differently shaped key leaves
                // that output at its incoming value instead of stopping the other reads.
                try { entity = result["mb"]["entity"]; } catch { }
                try { reference = result["mb"]["ref"]; } catch { }
                try { strID = result["id"]; } catch { }
                // A reply with an accepted status but no id still counts as a failure, and errMSG
                // is not set in that case.
                return !string.IsNullOrWhiteSpace(strID);
            }
            else
            {
                errMSG = result["message"];
            }
            return false;
        }

        /// <summary>
        /// Maps the request object onto the static call and passes the NIF without its country
        /// prefix. The reply dictionary exists only to fill the ref parameter and is then dropped,
        /// so callers see just the success flag, ids and error text.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request)
        {
            string ID = null;
            string entity = null;
            string reference = null;
            string errMsg = null;
            Dictionary<string, object> result = new Dictionary<string, object>();
            return new MBReferenceRequestResultObject
            {
                Success = GetMBReference(
                    request.RequestUrl,
                    request.ApiKey,
                    request.OrderID,
                    request.OrderDescription,
                    request.StartDate,
                    request.EndDate,
                    request.Currency,
                    request.Name,
                    request.Email,
                    request.Phone,
                    request.NIF_withoutCountryPrefix,
                    request.Value,
                    ref ID,
                    ref entity,
                    ref reference,
                    ref errMsg,
                    ref result
                    ),
                ProviderOrderID = ID,
                Entity = entity,
                Reference = reference,
                ErrorMessage = errMsg
            };
        }

        /// <summary>
        /// Makes exactly the same live request as GetMBReference.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request)
        {
            return GetMBReference(request);
        }

        public static bool DeleteReference(
            string entityId,
            string sibsID,
            string authHeader,
            string url,
            ref string refErro)
        {
            return true;
        }

        /// <summary>
        /// Copies the request's ids, header and URL into DeleteReference and returns the success
        /// flag and error text it gives back.
        /// </summary>
        public MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request)
        {
            MBReferenceDeleteResultObject res = new MBReferenceDeleteResultObject();
            string erro = null;
            res.Success = DeleteReference(
                request.EntityID,
                request.ProviderID,
                request.AuthorizationHeader,
                request.RequestUrl,
                ref erro);
            res.ErrorMessage = erro;
            return res;
        }

        /// <summary>
        /// Starts an MB WAY payment with the same sending, parsing and success rules as
        /// GetMBReference. It posts to "payment", sends method and type, repeats the phone under
        /// "mbway", and has no expiry field.
        /// </summary>
        public static bool GetMBWayReference(
            string ApiKey,
            decimal amount,
            string currency,
            string paymentMethod,
            string operationType,
            string orderID,
            string phone,
            string name,
            string email,
            string NIF,
            string orderDescription,
            string url,
            ref string errMSG,
            ref string strID,
            ref string entity,
            ref string reference,
            ref Dictionary<string, dynamic> result
        )
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Formatted like the MB body: invariant two-decimal amount, and a URL-decoded
            // description used as both item name and descr.
            string req = "{ \"amount\": " + amount.ToString("F", CultureInfo.InvariantCulture) + ", \"method\": \"" + JsonEscape(paymentMethod) + "\", \"type\": \"" + JsonEscape(operationType) + "\", \"client\": { \"name\": \"" + JsonEscape(name) + "\", \"email\": \"" + JsonEscape(email) + "\", \"phone\": \"" + JsonEscape(phone) + "\", \"nif\": \"" + JsonEscape(NIF) + "\" }, \"mbway\": { \"phone\": \"" + JsonEscape(phone) + "\" }, \"currency\": \"" + JsonEscape(currency) + "\", \"items\": [ { \"name\": \"" + JsonEscape(WebUtility.UrlDecode(orderDescription)) + "\", \"descr\": \"" + JsonEscape(WebUtility.UrlDecode(orderDescription)) + "\", \"qt\": 1 }], \"ext_invoiceid\": \"" + JsonEscape(orderID) + "\" }";
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url + "payment");
            httpWebRequest.Headers["Authorization"] = ApiKey;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";

            using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
            {
                streamWriter.Write(req);
            }
            using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                var responsestream = response.GetResponseStream();
                var objReader = new StreamReader(responsestream);
                result = JsonConvert.DeserializeObject<Dictionary<string, object>>(objReader.ReadToEnd());
                objReader.Close();
                responsestream.Close();
            }
            // Same acceptance test as the MB call: "ok" or "pending" in any case, then a non-blank
            // id.
            if (result != null && result["status"] != null && (result["status"].ToLower() == "ok" || result["status"].ToLower() == "pending"))
            {
                try { entity = result["mb"]["entity"]; } catch { }
                try { reference = result["mb"]["ref"]; } catch { }
                try { strID = result["id"]; } catch { }
                return !string.IsNullOrWhiteSpace(strID);
            }
            else
            {
                errMSG = result["message"];
            }
            return false;
        }

        /// <summary>
        /// Reports the request's own Entity and a random nine-digit string as Reference. The entity
        /// and ref read from the reply are discarded along with the reply dictionary. Random.Next
        /// excludes its upper bound, so the value lies between 100000000 and 999999998.
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReference(MBWayReferenceRequestObject request)
        {
            string ID = null;
            string entity = null;
            string reference = null;
            string errMsg = null;
            Dictionary<string, object> result = new Dictionary<string, object>();
            return new MBWayReferenceRequestResultObject
            {
                Success = GetMBWayReference(
                    request.ApiKey,
                    request.Value,
                    request.Currency,
                    request.PaymentMethod,
                    request.OperationType,
                    request.OrderID,
                    request.Phone,
                    request.Name,
                    request.Email,
                    request.NIF_withoutCountryPrefix,
                    request.OrderDescription,
                    request.RequestUrl,
                    ref errMsg,
                    ref ID,
                    ref entity,
                    ref reference,
                    ref result
                    ),
                ProviderOrderID = ID,
                Entity = request.Entity,
                Reference = new Random().Next(100000000, 999999999).ToString(),
                ErrorMessage = errMsg

            };
        }
        /// <summary>
        /// Makes the same live call as GetMBWayReference, including the random reference.
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReferenceTest(MBWayReferenceRequestObject request)
        {
            return GetMBWayReference(request);
        }

        /// <summary>
        /// Same delegation as DeleteMBReference, using the MB WAY request fields.
        /// </summary>
        public MBWayReferenceDeleteResultObject DeleteMBWayReference(MBWayReferenceDeleteObject request)
        {
            MBWayReferenceDeleteResultObject res = new MBWayReferenceDeleteResultObject();
            string erro = null;
            res.Success = DeleteReference(
                request.EntityID,
                request.ProviderID,
                request.AuthorizationHeader,
                request.RequestUrl,
                ref erro);
            res.ErrorMessage = erro;
            return res;
        }

        /// <summary>
        /// Checks a callback body. The body is first posted unchanged to "callback/verify", and the
        /// reply content is read and ignored, so only an exception there (such as a WebException
        /// for a non-success status) stops processing. The fields are then taken from the original
        /// body, not from that reply. Any exception is caught, stored in exception and turned into
        /// false.
        /// </summary>
        public static bool HandleNotification(
            string url,
            string Body,
            string ApiKey,
            ref Exception exception,
            ref Dictionary<string, dynamic> result,
            ref string paymentMethod,
            ref string resultCode,
            ref string ID,
            ref decimal value,
            ref string action
        )
        {
            try
            {
                var json = Body;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url + "callback/verify");
                httpWebRequest.Headers["Authorization"] = ApiKey;
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(json);
                }
                using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
                {
                    var responsestream = response.GetResponseStream();
                    var objReader = new StreamReader(responsestream);
                    objReader.ReadToEnd();
                    objReader.Close();
                    responsestream.Close();
                }
                result = JsonConvert.DeserializeObject<Dictionary<string, object>>(Body);
                // Each field is guarded separately, so a missing key leaves the matching output at
                // its incoming value: null, or 0 for the amount, from the wrappers.
                try { paymentMethod = result["method"]; } catch { }
                try { resultCode = result["operation_status"]; } catch { }
                try { ID = result["operation_id"]; } catch { }
                // Invariant culture makes a string amount such as "10.50" parse with a dot as the
                // decimal separator.
                try { value = Convert.ToDecimal(result["amount"], CultureInfo.InvariantCulture); } catch { }

                // The method check is case-sensitive while the status check is not, so "mb" fails
                // but "completed" passes. A missing status leaves resultCode null; ToUpper then
                // throws, and the catch returns false with that exception. This happens only when
                // the method matched, since && stops earlier otherwise.
                return (paymentMethod == "MBWAY" || paymentMethod == "MB") && resultCode.ToUpper() == "COMPLETED";
            }
            catch (Exception ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Unpacks the MB notification request, calls the static check, and copies every output
        /// into the result object, including any caught exception and the parsed body.
        /// </summary>
        public MBNotificationResultObject HandleNotification(MBNotificationObject request)
        {
            MBNotificationResultObject res = new MBNotificationResultObject();
            Dictionary<string, object> json = new Dictionary<string, object>();
            Exception exception = null;
            string paymentMethod = null,
                    resultCode = null,
                    providerOrderID = null,
                    action = null;
            decimal value = 0;
            res.Success = HandleNotification(
                request.RequestUrl,
                request.Body,
                request.ApiKey,
                ref exception,
                ref json,
                ref paymentMethod,
                ref resultCode,
                ref providerOrderID,
                ref value,
                ref action
                );
            res.exception = exception;
            res.JSONResult = json;
            res.PaymentMethod = paymentMethod;
            res.Code = resultCode;
            res.ProviderOrderID = providerOrderID;
            res.Value = value;
            res.Action = action;
            return res;
        }

        /// <summary>
        /// Follows the same steps for MB WAY; the shared static check accepts both "MB" and "MBWAY"
        /// callbacks.
        /// </summary>
        public MBWayNotificationResultObject HandleNotification(MBWayNotificationObject request)
        {
            MBWayNotificationResultObject res = new MBWayNotificationResultObject();
            Dictionary<string, object> json = new Dictionary<string, object>();
            Exception exception = null;
            string paymentMethod = null,
                    resultCode = null,
                    providerOrderID = null,
                    action = null;
            decimal value = 0;
            res.Success = HandleNotification(
                request.RequestUrl,
                request.Body,
                request.ApiKey,
                ref exception,
                ref json,
                ref paymentMethod,
                ref resultCode,
                ref providerOrderID,
                ref value,
                ref action
                );
            res.exception = exception;
            res.JSONResult = json;
            res.PaymentMethod = paymentMethod;
            res.Code = resultCode;
            res.ProviderOrderID = providerOrderID;
            res.Value = value;
            res.Action = action;
            return res;
        }

        public static void FinishNotification(bool success)
        {
        }


        /// <summary>
        /// Calls the static FinishNotification, then passes the success flag to the
        /// CloseNotification callback if one is set.
        /// </summary>
        public void FinishNotification(MBNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
            return;
        }

        /// <summary>
        /// Same sequence for MB WAY.
        /// </summary>
        public void FinishNotification(MBWayNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
            return;
        }

        static byte[] ToByteArray(string HexString)
        {
            int NumberChars = HexString.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(HexString.Substring(i, 2), 16);
            return bytes;
        }

        /// <summary>
        /// Collects every operation of one method between two dates, thirty per request. The loop
        /// runs while the list holds exactly i*30 items, that is, while every page so far was full.
        /// With 65 operations, offsets 0 and 30 return 30 each and offset 60 returns 5; 65 ≠ 90
        /// ends the loop. With exactly 60, a third request returns nothing and 60 ≠ 90 ends it.
        /// With none, one request is made.
        /// </summary>
        public List<object> GetDetails(string url, string AuthHeader, DateTime ini, DateTime fim, string method)
        {
            List<object> listReturned = new List<object>();
            int i = 0;
            while (listReturned.Count == i * 30)
            {
                dynamic trs = null;
                // The i++ inside the offset expression advances the page counter before the loop
                // condition runs again. Only the date part of ini and fim is sent, and method goes
                // into the query string as given.
                trs = JsonConvert.DeserializeObject<Dictionary<string, object>>(Request(url + "operations/?startdate=" + ini.ToString("yyyy-MM-dd") + "&enddate=" + fim.ToString("yyyy-MM-dd") + "&method=" + method + "&type=PAYMENT&offset=" + ((i++) * 30).ToString() + "&limit=" + 30.ToString(), AuthHeader));
                // A reply without "elements" throws here, which ends the whole listing.
                foreach (var x in trs["elements"])
                    listReturned.Add(x);
            }
            return listReturned;
        }

        /// <summary>
        /// Turns MB operations into result rows. Amount and fee each fall back to 0 when absent or
        /// not convertible. Entity, reference, date and expiry are read without a guard, so a row
        /// lacking them stops the listing with an exception.
        /// </summary>
        public List<MBListRequestResultObject> GetDetails(MBListRequestObject request)
        {
            List<MBListRequestResultObject> res = new List<MBListRequestResultObject>();
            foreach (dynamic x in GetDetails(request.RequestUrl, request.MEO_AuthorizationHeader, request.StartDate, request.EndDate, "MB"))
            {
                Decimal value = 0, taxed = 0;
                string entity = x["mb"]["entity"], reference = x["mb"]["ref"];
                try
                {
                    value = Convert.ToDecimal(x["amount"], CultureInfo.InvariantCulture);
                }
                catch
                {
                }
                try
                {
                    taxed += Convert.ToDecimal(x["fee"], CultureInfo.InvariantCulture);
                }
                catch
                {

                }
                DateTime data = Convert.ToDateTime(x["date"]);
                string ProviderID = x["id"];
                string orderID = x["ext_invoiceid"];
                string status = x["status"];
                DateTime referenceExpires = Convert.ToDateTime(x["expires"]);
                // Status is compared after ToLower: "completed" gives 1, "fail" gives 3, and
                // anything else gives 0 while the expiry is now or later and 2 once it has passed.
                // For example, a "pending" row expiring tomorrow gets 0, and one that expired
                // yesterday gets 2.
                res.Add(
                    new MBListRequestResultObject
                    {
                        Entity = entity,
                        Reference = reference,
                        Value = value,
                        Taxed = taxed,
                        Data = data,
                        ProviderID = ProviderID,
                        OrderID = orderID,
                        Status = status.ToLower() == "completed" ? 1 : (status.ToLower() == "fail" ? 3 : (referenceExpires >= DateTime.Now ? 0 : 2))
                    }
                    );

            }
            return res;
        }

        /// <summary>
        /// MB WAY rows carry no entity or reference, and status has no expiry branch. "completed"
        /// gives 1, "fail" gives 3, and anything else, including pending, gives 2. Amount and fee
        /// default to 0 as in the MB version.
        /// </summary>
        public List<MBWayListRequestResultObject> GetDetails(MBWayListRequestObject request)
        {
            List<MBWayListRequestResultObject> res = new List<MBWayListRequestResultObject>();
            foreach (dynamic x in GetDetails(request.RequestUrl, request.MEO_AuthorizationHeader, request.StartDate, request.EndDate, "MBWAY"))
            {
                string entity = null, reference = null;
                Decimal value = 0, taxed = 0;
                try
                {
                    value = Convert.ToDecimal(x["amount"], CultureInfo.InvariantCulture);
                }
                catch
                {
                }
                try
                {
                    taxed += Convert.ToDecimal(x["fee"], CultureInfo.InvariantCulture);
                }
                catch
                {

                }
                DateTime data = Convert.ToDateTime(x["date"]);
                string ProviderID = x["id"];
                string orderID = x["ext_invoiceid"];
                string status = x["status"];
                res.Add(
                    new MBWayListRequestResultObject
                    {
                        Entity = entity,
                        Reference = reference,
                        Value = value,
                        Taxed = taxed,
                        Data = data,
                        ProviderID = ProviderID,
                        OrderID = orderID,
                        Status = status.ToLower() == "completed" ? 1 : (status.ToLower() == "fail" ? 3 : 2)
                    }
                    );

            }
            return res;
        }

        /// <summary>
        /// Performs an authenticated GET that accepts gzip responses and returns the body text. The
        /// using chain disposes the response, stream and reader, and a non-success status throws a
        /// WebException out to GetDetails.
        /// </summary>
        static string Request(string uri, string AuthHeader)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
            req.AutomaticDecompression = DecompressionMethods.GZip;
            req.Headers["Authorization"] = AuthHeader;
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            using (Stream stream = resp.GetResponseStream())
            using (StreamReader reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
