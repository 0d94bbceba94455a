/*
 * Turns provider notifications for DD, MB and MBWay payments into typed result objects, closes
 * notifications, and pages through transaction details. Each typed HandleNotification passes body,
 * header code and XCode to the nine-argument overload, copies its out values onto the result, and
 * reads a "date" entry into Timestamp. The DD FinishNotification sends an authenticated GET for
 * the mandate, while the MB and MBWay ones call the static FinishNotification and then the
 * request's CloseNotification callback. GetDetails requests pages of 2500 records until a page
 * comes back short.
 */
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace Shared.Pagamentos.EasyPay
{
    public partial class Shared_Pagamentos_EasyPayV2 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest, IDDPaymentsRequest
    {
        /// <summary>
        /// DD variant: the handler's message comes back in Message and also gives ErrorCode;
        /// ChargeBack is copied only here.
        /// </summary>
        public DDNotificationResultObject HandleNotification(DDNotificationObject request)
        {

            DDNotificationResultObject dDNotificationResultObject = new DDNotificationResultObject();

            Dictionary<string, object> Ret = new Dictionary<string, object>();
            string ProviderOrderID = null;
            string OrderID = null;
            string Message = null;
            bool ChargeBack = false;

            dDNotificationResultObject.Success = HandleNotification(request.Body, request.HeaderCode, request.XCode, out ProviderOrderID, out OrderID, out Message, out Ret, out Exception exception, out ChargeBack);
            // A message with no exception is turned into an Exception, so callers can check one
            // field for failure.
            dDNotificationResultObject.exception = exception == null && !string.IsNullOrWhiteSpace(Message) ? new Exception(Message) : exception;
            dDNotificationResultObject.JSONResult = Ret;
            dDNotificationResultObject.ProviderOrderID = ProviderOrderID;
            dDNotificationResultObject.OrderID = OrderID;
            dDNotificationResultObject.Message = Message;
            dDNotificationResultObject.ChargeBack = ChargeBack;
            try
            {
                // For a message such as "E12 - rejected", ErrorCode becomes "E12"; a message with
                // no '-' leaves ErrorCode unset, and a null Message throws here and is swallowed.
                string[] ResultMessage = Message.Split('-');
                if (ResultMessage.Length > 1)
                {
                    dDNotificationResultObject.ErrorCode = ResultMessage[0].Trim();
                }
            }
            catch { }

            DateTime ts = default;
            // The dynamic cast makes TryParse bind to the value's runtime type; Timestamp stays at
            // its default when "date" is missing or unparsable.
            if (Ret.TryGetValue("date", out object date) && DateTime.TryParse((dynamic)date, out ts))
            {
                dDNotificationResultObject.Timestamp = ts;
            }
            return dDNotificationResultObject;
        }
        public MBNotificationResultObject HandleNotification(MBNotificationObject request)
        {
            MBNotificationResultObject mBNotificationResultObject = new MBNotificationResultObject();

            Dictionary<string, object> Ret = new Dictionary<string, object>();
            string ProviderOrderID = null;
            string OrderID = null;
            string PaymentType = null;
            bool ChargeBack = false;

            mBNotificationResultObject.Success = HandleNotification(request.Body, request.HeaderCode, request.XCode, out ProviderOrderID, out OrderID, out PaymentType, out Ret, out Exception exception, out ChargeBack);
            // In this overload the handler's message comes back in PaymentType, and it is what
            // gets wrapped as the exception when none was returned.
            mBNotificationResultObject.exception = exception == null && !string.IsNullOrWhiteSpace(PaymentType) ? new Exception(PaymentType) : exception;
            mBNotificationResultObject.JSONResult = Ret;
            mBNotificationResultObject.PaymentType = PaymentType;
            mBNotificationResultObject.ProviderOrderID = ProviderOrderID;
            mBNotificationResultObject.OrderID = OrderID;

            DateTime ts = default;
            if (Ret.TryGetValue("date", out object date) && DateTime.TryParse((dynamic)date, out ts))
            {
                mBNotificationResultObject.Timestamp = ts;

            }

            return mBNotificationResultObject;
        }
        public MBWayNotificationResultObject HandleNotification(MBWayNotificationObject request)
        {
            MBWayNotificationResultObject mBWayNotificationResultObject = new MBWayNotificationResultObject();

            Dictionary<string, object> Ret = new Dictionary<string, object>();
            string ProviderOrderID = null;
            string OrderID = null;
            string PaymentType = null;
            bool ChargeBack = false;

            // Same mapping as the MB overload, including taking the exception text from
            // PaymentType.
            mBWayNotificationResultObject.Success = HandleNotification(request.Body, request.HeaderCode, request.XCode, out ProviderOrderID, out OrderID, out PaymentType, out Ret, out Exception exception, out ChargeBack);
            mBWayNotificationResultObject.exception = exception == null && !string.IsNullOrWhiteSpace(PaymentType) ? new Exception(PaymentType) : exception;
            mBWayNotificationResultObject.JSONResult = Ret;
            mBWayNotificationResultObject.PaymentType = PaymentType;
            mBWayNotificationResultObject.ProviderOrderID = ProviderOrderID;
            mBWayNotificationResultObject.OrderID = OrderID;
            DateTime parsedDate = default;
            try
            {
                // Unlike the other overloads, this indexes "date" directly, so the catch below
                // absorbs the KeyNotFoundException when the key is absent.
                if (DateTime.TryParse((dynamic)Ret["date"], out parsedDate))
                {
                    mBWayNotificationResultObject.Timestamp = parsedDate;
                }
            }
            catch
            {

            }

            return mBWayNotificationResultObject;
        }
        /// <summary>
        /// Requests the mandate by its ID with the account credentials; a non-success HTTP status
        /// surfaces as a WebException from GetResponse.
        /// </summary>
        public void FinishNotification(DDNotificationFinishObject request)
        {
            string RequestUrl = request.RequestUrl;
            // ServicePointManager settings are process-wide, so these also apply to every later
            // request made in the application domain.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // ResolveUrl adjusts RequestUrl in place with the "frequent" key before the mandate ID
            // is appended.
            ResolveUrl(ref RequestUrl, "frequent");
            // Adds a slash only when missing, e.g. ".../frequent" and "M1" give ".../frequent/M1".
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(RequestUrl + (RequestUrl.EndsWith("/") ? "" : "/") + request.MandateID);

            httpWebRequest.Headers["AccountId"] = request.AccountId;
            httpWebRequest.Headers["ApiKey"] = request.ApiKey;
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "application/json";
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                Stream responseStream = httpWebResponse.GetResponseStream();
                StreamReader streamReader = new StreamReader(responseStream);
                JsonConvert.DeserializeObject<Dictionary<string, object>>(streamReader.ReadToEnd());

                streamReader.Close();
                responseStream.Close();

            }
        }
        public static void FinishNotification(bool success)
        {


        }
        /// <summary>
        /// The static FinishNotification runs first, then CloseNotification receives the same
        /// Success flag if a callback is set.
        /// </summary>
        public void FinishNotification(MBNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }
        public void FinishNotification(MBWayNotificationFinishObject request)
        {
            FinishNotification(request.Success);
            request.CloseNotification?.Invoke(request.Success);
        }
        /// <summary>
        /// Collects transactions between ini and fim, optionally filtered by type, as dynamic JSON
        /// items.
        /// </summary>
        public List<object> GetDetails(string url, string AccountId, string ApiKey, DateTime ini, DateTime fim, string transactionType = "")
        {
            List<dynamic> transacoesTotais = new List<dynamic>();
            // A future end date is clamped to 23:59:59.999 of yesterday, since DateTime.Today is
            // midnight of the current day.
            if (fim > DateTime.Today) { fim = DateTime.Today.AddMilliseconds(-1); }
            int count = 0;
            // Continues only while every page so far was full: after one page of 2500, 2500 ==
            // 1*2500 loops again; a second page of 1200 gives 3700 != 5000 and stops.
            while (transacoesTotais.Count == count * 2500)
            {
                Dictionary<string, object> JSONResult = null;
                // count is incremented before use, so pages are numbered from 1; dates are sent to
                // minute precision.
                string Response = Request(url + "?start_date=" + ini.ToString("yyyy-MM-dd HH:mm") + "&end_date=" + fim.ToString("yyyy-MM-dd HH:mm") + "&page=" + (++count) + "&records_per_page=" + 2500, AccountId, ApiKey);

                // A null response or an empty page adds nothing, so the loop condition fails and
                // paging ends.
                if (Response != null)
                {
                    JSONResult = JsonConvert.DeserializeObject<Dictionary<string, object>>(Response);
                    // Items in "data" are read only when meta.records.total is above zero.
                    if (((dynamic)JSONResult["meta"])["records"]["total"] > 0)
                    {
                        foreach (var b in (dynamic)JSONResult["data"])
                        {
                            transacoesTotais.Add(b);
                        }
                    }
                }
            }

            return transacoesTotais;
        }
    }
}
