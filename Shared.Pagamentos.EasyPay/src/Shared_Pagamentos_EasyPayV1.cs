/*
 * Builds GET query strings for a payment gateway's HTTP API, sends them through the shared Request
 * helper and parses the XML replies to create, delete and list MB and MB WAY references and to
 * process payment notifications. Each public instance method unpacks a request object into a
 * static overload that takes plain strings and returns values through ref parameters or an
 * XmlDocument, then wraps those values in a result object. The static constructor sets
 * process-wide TLS settings, creates the shared logger and reads the debug flag that Request
 * checks on every call. Notifications take two steps: HandleNotification fetches payment details
 * by doc and key through GetMBDetails, then FinishNotification builds an acknowledgement XML text
 * and passes it to a caller-supplied callback.
 */
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using Easypay;

namespace Shared.Pagamentos.EasyPay
{
    /// <summary>
    /// Implements both the MB and the MB WAY interfaces in one class; each constructor fills only
    /// one family of request properties, and the static methods use no instance state at all.
    /// </summary>
    public class Shared_Pagamentos_EasyPayV1 : IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest
    {
        #region Variables

        /// <summary>
        /// Full path of the log file, built once in the static constructor under the Log folder of
        /// the application base directory.
        /// </summary>
        public static string FilePath;
        /// <summary>
        /// Shared logger behind LogEntry and LogException, created in the static constructor before
        /// anything is logged.
        /// </summary>
        public static LogWriter Logger;
        /// <summary>
        /// When true, Request writes every outgoing URI, with s_code masked, and every raw response
        /// body to the log, tagged with a per-call GUID.
        /// </summary>
        public static bool IsDebug;

        #endregion Variables

        #region Properties

        /// <summary>
        /// Fixed provider tags, so callers that reach this class through the interfaces can tell
        /// which implementation they hold.
        /// </summary>
        public MBPaymentProvider MBPaymentProvider { get { return MBPaymentProvider.EASYPAY_MB; } }
        public MBWayPaymentProvider MBWayPaymentProvider { get { return MBWayPaymentProvider.EASYPAY_MB_WAY; } }
        
        #endregion Properties
        
        /// <summary>
        /// Runs once, before the type is first used; the ServicePointManager settings apply to
        /// every HttpWebRequest in the process, not only to requests made by this class.
        /// </summary>
        static Shared_Pagamentos_EasyPayV1()
        {
            System.Net.ServicePointManager.Expect100Continue = true;
            // Assigning, rather than OR-ing, replaces any protocols enabled earlier, so from here
            // on the process offers only TLS 1.2.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            // The logger must exist before the debug branch below calls LogEntry, so these lines
            // must stay in this order.
            FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "EasyPayV1.log");
            Logger = new LogWriter(FilePath, 5);
            // The default of false means a missing setting leaves request and response logging
            // off.
            IsDebug = AppSettings.Get("EasyPayV1_debug", false);
            if (IsDebug)
            {
                LogEntry("EasyPayV2_debug ligado.");
            }
        }
        /// <summary>
        /// MB constructor: stores the caller's request objects as given; the MB WAY properties stay
        /// null.
        /// </summary>
        public Shared_Pagamentos_EasyPayV1(MBReferenceRequestObject BaseRequest, MBReferenceDeleteObject BaseDelete, MBNotificationObject BaseNotification, MBNotificationFinishObject BaseNotificationFinish, MBListRequestObject BaseListRequest)
        {
            this.MBBaseRequest = BaseRequest;
            this.MBBaseDelete = BaseDelete;
            this.MBBaseNotification = BaseNotification;
            this.MBBaseNotificationFinish = BaseNotificationFinish;
            this.MBBaseListRequest = BaseListRequest;

            // Mutates the caller's request object; GetMBReference sends the end date as yyyy-MM-dd
            // only, so a time of day is never transmitted.
            this.MBBaseRequest.AllowsHours = false;
        }
        /// <summary>
        /// MB WAY constructor: stores the MB WAY request objects; the MB properties stay null and
        /// AllowsHours is not touched.
        /// </summary>
        public Shared_Pagamentos_EasyPayV1(MBWayReferenceRequestObject BaseRequest, MBWayReferenceDeleteObject BaseDelete, MBWayNotificationObject BaseNotification, MBWayNotificationFinishObject BaseNotificationFinish, MBWayListRequestObject BaseListRequest)
        {
            this.MBWayBaseRequest = BaseRequest;
            this.MBWayBaseDelete = BaseDelete;
            this.MBWayBaseNotification = BaseNotification;
            this.MBWayBaseNotificationFinish = BaseNotificationFinish;
            this.MBWayBaseListRequest = BaseListRequest;
        }

        public MBReferenceRequestObject MBBaseRequest { get; private set; }
        public MBReferenceDeleteObject MBBaseDelete { get; private set; }
        public MBNotificationObject MBBaseNotification { get; private set; }
        /// <summary>
        /// Neither constructor assigns MBBaseCheckNotification or MBWayBaseCheckNotification, so
        /// both stay null.
        /// </summary>
        public MBCheckNotificationObject MBBaseCheckNotification { get; private set; }
        public MBNotificationFinishObject MBBaseNotificationFinish { get; private set; }
        public MBListRequestObject MBBaseListRequest { get; private set; }
        public MBWayReferenceRequestObject MBWayBaseRequest { get; private set; }
        public MBWayReferenceDeleteObject MBWayBaseDelete { get; private set; }
        public MBWayNotificationObject MBWayBaseNotification { get; private set; }
        public MBWayNotificationFinishObject MBWayBaseNotificationFinish { get; private set; }
        public MBWayListRequestObject MBWayBaseListRequest { get; private set; }
        public MBWayCheckNotificationObject MBWayBaseCheckNotification { get; private set; }

        #region Génerar referencias

        /// <summary>
        /// Requests an automatically generated MB reference. cin, userID, easypayEntity, language
        /// and value go into the query unescaped, so value must already be formatted (the instance
        /// overload passes "12.50" for 12.5m); oid and userName are escaped by QueryValue, so an
        /// oid of "A&amp;B" is sent as "A%26B" and cannot split the query. s_code is added only
        /// when pass is not blank. Returns true only when ep_status reads ok0; entity and reference
        /// are written only in that case and otherwise keep their incoming values.
        /// </summary>
        public static bool GetMBReference(
            string url,
            string cin,
            string userID,
            string easypayEntity,
            string pass,
            string language,
            DateTime endDate,
            ref string entity,
            ref string reference,
            string value,
            string oid,
            string userName)
        {
            string result =
                Request(url + "?ep_cin=" + cin + "&ep_user=" + userID
                 + "&ep_entity=" + easypayEntity + (!string.IsNullOrWhiteSpace(pass) ? "&s_code=" + pass : "")
                 + "&ep_ref_type=auto&ep_country=" + language + "&ep_language=" + language + "&t_value=" + value + "&t_key="
                 + QueryValue(oid) + "&o_name=" + QueryValue(userName) + "&o_max_date="
                 + endDate.ToString("yyyy-MM-dd"));

            var doc = new XmlDocument();
            // LoadXml throws XmlException on a reply that is not XML, and a missing getautoMB or
            // ep_status element makes the chained SelectSingleNode calls throw
            // NullReferenceException; neither is caught here.
            doc.LoadXml(result);

            // FirstChild.Value throws if ep_status is present but empty, because an empty element
            // has no child node.
            if (doc.SelectSingleNode("getautoMB").SelectSingleNode("ep_status").FirstChild.Value == "ok0")
            {
                entity = doc.SelectSingleNode("getautoMB").SelectSingleNode("ep_entity").FirstChild.Value;
                reference = doc.SelectSingleNode("getautoMB").SelectSingleNode("ep_reference").FirstChild.Value;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Formats Value with "F" under the invariant culture, which gives two decimals with a
        /// period (12.5m becomes "12.50") whatever the server locale; exceptions from the request
        /// or the XML parsing reach the caller unchanged.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request)
        {
            string entity = null;
            string reference = null;

            return new MBReferenceRequestResultObject()
            {
                Success = GetMBReference(request.RequestUrl, request.CIN, request.UserID, request.Entity, request.Password, request.Language, request.EndDate, ref entity, ref reference, request.Value.ToString("F", CultureInfo.InvariantCulture), request.OrderID, request.Name),
                Entity = entity,
                Reference = reference,
            };
        }
        /// <summary>
        /// Delegates to GetMBReference with the same request, so it calls the same RequestUrl.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request)
        {
            return GetMBReference(request);
        }

        #endregion

        #region Apagar referencias

        /// <summary>
        /// Sends ep_delete=yes for the escaped reference and returns the parsed reply without
        /// checking its status; an HTTP failure or a non-XML reply throws.
        /// </summary>
        public static XmlDocument DeleteMBReference(
            string url,
            string cin,
            string userID,
            string easypayEntity,
            string pass,
            string reference,
            string value)
        {
            string result =
                Request(url + "?ep_cin=" + cin + "&ep_user=" + userID + "&ep_entity=" + easypayEntity
                 + (!string.IsNullOrWhiteSpace(pass) ? "&s_code=" + pass : "") + "&ep_ref=" + QueryValue(reference)
                 + "&ep_delete=yes&t_value=" + value);
            var doc = new XmlDocument();
            doc.LoadXml(result);

            return doc;
        }
        /// <summary>
        /// Success is set to true once the static call returns without throwing; the contents of
        /// the returned document are not examined.
        /// </summary>
        public MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request)
        {
            DeleteMBReference(request.RequestUrl, request.CIN, request.UserID, request.Entity, request.Password, request.Reference, request.Value.ToString("F", CultureInfo.InvariantCulture));

            return new MBReferenceDeleteResultObject()
            {
                Success = true
            };
        }

        #endregion

        #region Gerar referencias MBWay

        /// <summary>
        /// Two requests in sequence: first the same auto-reference query as GetMBReference but
        /// without o_max_date, then, only after ok0, a purchase request to url2 in EUR for the new
        /// entity and reference. Returns true only when the second reply's ep_status is accepted,
        /// in which case epk1 is set. If the first step succeeds and the second does not, entity
        /// and reference are already filled but false is returned.
        /// </summary>
        public static bool GetMBWayReference(
            string url,
            string cin,
            string userID,
            string easypayEntity,
            string pass,
            string language,
            ref string entity,
            ref string reference,
            string value,
            string oid,
            string userName,
            string url2,
            string title,
            string indicative,
            string phone,
            ref string epk1)
        {
            string result =
                Request(url + "?ep_cin=" + cin + "&ep_user=" + userID
                 + "&ep_entity=" + easypayEntity + (!string.IsNullOrWhiteSpace(pass) ? "&s_code=" + pass : "")
                 + "&ep_ref_type=auto&ep_country=" + language + "&ep_language=" + language + "&t_value=" + value + "&t_key="
                 + QueryValue(oid) + "&o_name=" + QueryValue(userName));

            var doc = new XmlDocument();
            doc.LoadXml(result);

            // The first reply is read through FirstChild.Value and the second through InnerText,
            // so an empty ep_status element throws here but in the second step simply compares
            // unequal and returns false.
            if (doc.SelectSingleNode("getautoMB").SelectSingleNode("ep_status").FirstChild.Value == "ok0")
            {
                entity = doc.SelectSingleNode("getautoMB").SelectSingleNode("ep_entity").FirstChild.Value;
                reference = doc.SelectSingleNode("getautoMB").SelectSingleNode("ep_reference").FirstChild.Value;

                // Reuses the same formatted value string as v and sends oid again as t_key, so
                // both requests carry the same amount and order key.
                result =
                    Request(url2 + "?e=" + QueryValue(entity) + "&r=" + QueryValue(reference)
                     + "&v=" + value + "&mbway=yes&mbway_title=" + QueryValue(title) + "&mbway_type=purchase&mbway_phone_indicative=" + QueryValue(indicative)
                     + "&mbway_phone=" + QueryValue(phone) + "&mbway_currency=EUR&t_key=" + QueryValue(oid));

                doc = new XmlDocument();
                doc.LoadXml(result);

                if (doc.SelectSingleNode("request_mbway").SelectSingleNode("ep_status").InnerText == "accepted")
                {
                    // ep_k1 is returned as the Token of the result and is what
                    // DeleteMBWayReference sends back as ep_k1 when cancelling.
                    epk1 = doc.SelectSingleNode("request_mbway").SelectSingleNode("ep_k1").InnerText;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// RequestUrl2 is the endpoint for the second, MB WAY step, and OrderDescription is sent as
        /// the MB WAY title; Token receives epk1 only when both steps succeed.
        /// </summary>
        public MBWayReferenceRequestResultObject GetMBWayReference(MBWayReferenceRequestObject request)
        {
            string entity = null;
            string reference = null;
            string epk1 = null;

            return new MBWayReferenceRequestResultObject()
            {
                Success =
                    GetMBWayReference(request.RequestUrl, request.CIN, request.UserID, request.Entity, request.Password, request.Language,
                                        ref entity, ref reference, request.Value.ToString("F", CultureInfo.InvariantCulture), request.OrderID,
                                        request.Name, request.RequestUrl2, request.OrderDescription, request.PhoneIndicative, request.Phone,
                                        ref epk1),
                Entity = entity,
                Reference = reference,
                Token = epk1
            };
        }
        public MBWayReferenceRequestResultObject GetMBWayReferenceTest(MBWayReferenceRequestObject request)
        {
            return GetMBWayReference(request);
        }

        #endregion

        #region Apagar referencias MBWay

        /// <summary>
        /// Cancels in two steps, in this order: a request of mbway_type=cancel to url2 carrying
        /// ep_k1, then DeleteMBReference against url for the same reference. The entity argument
        /// goes only to the cancel request; easypayEntity goes to the delete.
        /// </summary>
        public static XmlDocument DeleteMBWayReference(
            string url,
            string cin,
            string userID,
            string easypayEntity,
            string pass,
            string entity,
            string reference,
            string value,
            string url2,
            string title,
            string indicative,
            string phone,
            string epk1)
        {
            string result =
                Request(url2 + "?e=" + QueryValue(entity) + "&r=" + QueryValue(reference)
                 + "&v=" + value + "&mbway=yes&mbway_title=" + QueryValue(title) + "&mbway_type=cancel&mbway_phone_indicative=" + QueryValue(indicative)
                 + "&mbway_phone=" + QueryValue(phone) + "&mbway_currency=EUR&ep_k1=" + QueryValue(epk1));

           // The returned document is the reply of the delete call; a failure in either request
           // throws before this point.
           return DeleteMBReference(url, cin, userID, easypayEntity, pass, reference, value);
        }
        /// <summary>
        /// Reports Success as true once both underlying requests return without throwing; neither
        /// reply is inspected.
        /// </summary>
        public MBWayReferenceDeleteResultObject DeleteMBWayReference(MBWayReferenceDeleteObject request)
        {
            DeleteMBWayReference(request.RequestUrl, request.CIN, request.UserID, request.Entity, request.Password, request.Entity, request.Reference, request.Value.ToString("F", CultureInfo.InvariantCulture), request.RequestUrl2, request.OrderDescription, request.PhoneIndicative, request.Phone, request.Token);

            return new MBWayReferenceDeleteResultObject()
            {
                Success = true
            };
        }

        #endregion

        public MBWayRecurringRequestResultObject CreateMBWayRecurringPayment(MBWayRecurringRequestObject request)
        {
            throw new NotImplementedException();
        }

        #region Mandates

        public MBWayMandateRequestResultObject CreateMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotImplementedException();
        }

        public MBWayMandateRequestResultObject InquiryMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotImplementedException();
        }

        public MBWayMandateRequestResultObject ListMBWayMandates(MBWayMandateRequestObject request)
        {
            throw new NotImplementedException();
        }

        public MBWayMandateRequestResultObject CancelMBWayMandate(MBWayMandateRequestObject request)
        {
            throw new NotImplementedException();
        }
        
        #endregion

        #region Notificações

        /// <summary>
        /// Resolves a notification into payment fields. A blank doc returns false at once with no
        /// request made. A failure while fetching or parsing the details is stored in exception and
        /// returns false. The type, status, entity, reference and o_key fields are read without a
        /// guard, so a missing one throws to the caller, while each amount is parsed in its own try
        /// so a bad amount leaves that output as it came in.
        /// </summary>
        public static bool HandleNotification(
            string url,
            string cin,
            string userID,
            string pass,
            string nextKey, 
            string doc,
            ref Exception exception,
            ref XmlDocument result,
            ref string paymentType,
            ref string status,
            ref string entity,
            ref string reference,
            ref decimal value,
            ref decimal? value_fixed,
            ref decimal? value_var,
            ref decimal? value_tax,
            ref decimal? value_transf,
            ref string orderID)
        {
            if (!string.IsNullOrWhiteSpace(doc))
            {
                // This empty document is replaced by the GetMBDetails result on success and is
                // never used if the fetch throws.
                XmlDocument xml = new XmlDocument();

                try
                {
                    xml = GetMBDetails(url, cin, userID, pass, doc, nextKey);
                }
                catch (Exception ex)
                {
                    exception = ex;
                    return false;
                }

                // result is assigned only after a successful fetch; on the exception path it keeps
                // the caller's value.
                result = xml;
                paymentType = xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_payment_type").FirstChild.Value;
                status = xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_status").FirstChild.Value;
                entity = xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_entity").FirstChild.Value;
                reference = xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_reference").FirstChild.Value;

                // Parsing each amount separately means one missing or malformed amount does not
                // block the others: ep_value "10.00" gives value 10.00m while a missing
                // ep_value_tax leaves value_tax null.
                try
                {
                    // The invariant culture reads the period as the decimal separator, so "10.50"
                    // is ten and a half whatever the server locale.
                    value = Convert.ToDecimal(xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_value").FirstChild.Value, CultureInfo.InvariantCulture);
                }
                catch { }

                try
                {
                    value_fixed = Convert.ToDecimal(xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_value_fixed").FirstChild.Value, CultureInfo.InvariantCulture);
                }
                catch { }

                try
                {
                    value_var = Convert.ToDecimal(xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_value_var").FirstChild.Value, CultureInfo.InvariantCulture);
                }
                catch { }

                try
                {
                    value_tax = Convert.ToDecimal(xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_value_tax").FirstChild.Value, CultureInfo.InvariantCulture);
                }
                catch { }

                try
                {
                    value_transf = Convert.ToDecimal(xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("ep_value_transf").FirstChild.Value, CultureInfo.InvariantCulture);
                }
                catch { }

                // o_key is read last; if it is missing, the exception comes after the earlier ref
                // outputs have already been written.
                orderID = xml.SelectSingleNode("getautoMB_detail").SelectSingleNode("o_key").FirstChild.Value;

                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Seeds every output with 0 or null, so fields the reply lacks come back that way, and
        /// copies all of them into the result even when Success is false, in which case usually
        /// only exception is set.
        /// </summary>
        public MBNotificationResultObject HandleNotification(MBNotificationObject request)
        {
            var result = new MBNotificationResultObject();

            Exception exception = null;
            XmlDocument XMLResult = null;
            string PaymentType = null;
            string Status = null;
            string Entity = null;
            string Reference = null;
            decimal Value = 0.0m;
            decimal? ValueFixed = null;
            decimal? ValueVariable = null;
            decimal? ValueTax = null;
            decimal? ValueTransfer = null;
            string OrderID = null;

            result.Success = HandleNotification(request.RequestUrl, request.CIN, request.UserID, request.Password, request.NextKey, request.Doc, ref exception, ref XMLResult, ref PaymentType, ref Status, ref Entity, ref Reference, ref Value, ref ValueFixed, ref ValueVariable, ref ValueTax, ref ValueTransfer, ref OrderID);

            result.exception = exception;
            result.XMLResult = XMLResult;
            result.PaymentType = PaymentType;
            result.Status = Status;
            result.Entity = Entity;
            result.Reference = Reference;
            result.Value = Value;
            result.ValueFixed = ValueFixed;
            result.ValueTax = ValueTax;
            result.ValueTransfer = ValueTransfer;
            result.ValueVariable = ValueVariable;
            result.OrderID = OrderID;
            return result;
        }
        /// <summary>
        /// Same flow as the MB overload, parsing the same getautoMB_detail reply, into the MB WAY
        /// result type.
        /// </summary>
        public MBWayNotificationResultObject HandleNotification(MBWayNotificationObject request)
        {
            var result = new MBWayNotificationResultObject();

            Exception exception = null;
            XmlDocument XMLResult = null;
            string PaymentType = null;
            string Status = null;
            string Entity = null;
            string Reference = null;
            decimal Value = 0.0m;
            decimal? ValueFixed = null;
            decimal? ValueVariable = null;
            decimal? ValueTax = null;
            decimal? ValueTransfer = null;
            string OrderID = null;

            result.Success = HandleNotification(request.RequestUrl, request.CIN, request.UserID, request.Password, request.NextKey, request.Doc, ref exception, ref XMLResult, ref PaymentType, ref Status, ref Entity, ref Reference, ref Value, ref ValueFixed, ref ValueVariable, ref ValueTax, ref ValueTransfer, ref OrderID);

            result.exception = exception;
            result.XMLResult = XMLResult;
            result.PaymentType = PaymentType;
            result.Status = Status;
            result.Entity = Entity;
            result.Reference = Reference;
            result.Value = Value;
            result.ValueFixed = ValueFixed;
            result.ValueTax = ValueTax;
            result.ValueTransfer = ValueTransfer;
            result.ValueVariable = ValueVariable;
            result.OrderID = OrderID;
            return result;
        }


        /// <summary>
        /// Builds an acknowledgement document echoing ok0, cin, userID, doc and key, plus s_code
        /// only when pass is not blank, and hands the text to closeNotification; nothing is sent
        /// from here, so delivering it is up to the callback.
        /// </summary>
        public static void FinishNotification(string cin, string userID, string pass, string doc, string key, Action<string> closeNotification)
        {
            string xmlFinish =
                "<!--?xml version=\"1.0\" encoding=\"ISO-8859-1\"?-->" + Environment.NewLine
                + "<getautomb_key>" + Environment.NewLine
                + "  <ep_status>ok0</ep_status>" + Environment.NewLine
                + "  <ep_message>generated document</ep_message>" + Environment.NewLine
                + "  <ep_cin>" + cin + "</ep_cin>" + Environment.NewLine
                + "  <ep_user>" + userID + "</ep_user>" + Environment.NewLine
                + (!string.IsNullOrWhiteSpace(pass) ? "  <s_code>" + pass + "</s_code>" + Environment.NewLine : "")
                + "  <ep_doc>" + doc + "</ep_doc>" + Environment.NewLine
                + "  <ep_key>" + key + "</ep_key> " + Environment.NewLine
                + "</getautomb_key>";

            // With a null callback the text is built and then dropped.
            if (closeNotification != null)
                closeNotification(xmlFinish);
        }
        public MBNotificationResultObject CheckNotification(MBCheckNotificationObject request)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Acknowledges only when request.Success is true; otherwise no text is built and the
        /// callback is never invoked.
        /// </summary>
        public void FinishNotification(MBNotificationFinishObject request)
        {
            if (request.Success)
            {
                FinishNotification(request.CIN, request.UserID, request.Password, request.Doc, request.Key, request.CloseXMLNotification);
            }
        }
        /// <summary>
        /// Same rule as the MB overload: the callback runs only when request.Success is true.
        /// </summary>
        public void FinishNotification(MBWayNotificationFinishObject request)
        {
            if (request.Success)
            {
                FinishNotification(request.CIN, request.UserID, request.Password, request.Doc, request.Key, request.CloseXMLNotification);
            }
        }

        #endregion

        #region Detailes 

        /// <summary>
        /// Fetches one notification's details by doc and key, both escaped, and returns the parsed
        /// reply without checking its status; HandleNotification relies on the exceptions thrown
        /// here for its false result.
        /// </summary>
        public static XmlDocument GetMBDetails(
            string url,
            string cin,
            string userID,
            string pass,
            string doc,
            string key)
        {
            string result =
                Request(url + "?ep_cin=" + cin + "&ep_user=" + userID
                 + (!string.IsNullOrWhiteSpace(pass) ? "&s_code=" + pass : "")
                 + "&ep_doc=" + QueryValue(doc) + "&ep_key=" + QueryValue(key));

            var xml = new XmlDocument();
            xml.LoadXml(result);
            return xml;
        }

        /// <summary>
        /// Lists operations between two dates; only the date part of start and end is sent
        /// (yyyy-MM-dd), so the range has whole-day granularity. The raw parsed document is
        /// returned for the typed overloads to filter.
        /// </summary>
        public static XmlDocument GetDetails(string url, string cin, string userID, string easypayEntity, string pass, DateTime start, DateTime end)
        {
            string result =
                Request(url + "?ep_cin=" + cin + "&ep_user=" + userID
                 + "&ep_entity=" + easypayEntity
                 + (!string.IsNullOrWhiteSpace(pass) ? "&s_code=" + pass : "")
                 + "&o_list_type=date&o_ini=" + start.ToString("yyyy-MM-dd") + "&o_last=" + end.ToString("yyyy-MM-dd"));

            var xml = new XmlDocument();
            xml.LoadXml(result);
            return xml;
        }
        /// <summary>
        /// Scans every ref element anywhere in the document and keeps those whose ep_payment_type
        /// lowercases to mb. Value is parsed alone; Taxed adds fixed, variable and tax charges,
        /// skipping any that fail, so fixed 0.50, a missing variable charge and tax 0.12 give Taxed
        /// 0.62. Status becomes (int)Estado1.Entregue when ep_status is pago and 0 otherwise.
        /// </summary>
        public List<MBListRequestResultObject> GetDetails(MBListRequestObject request)
        {
            List<MBListRequestResultObject> references = new List<MBListRequestResultObject>();

            XmlDocument doc = GetDetails(request.RequestUrl, request.EasypayV1_CIN, request.EasypayV1_UserID, request.EasypayV1_Entity, request.EasypayV1_Password, request.StartDate, request.EndDate);

            foreach (XmlNode node in doc.GetElementsByTagName("ref"))
            {
                if (node.SelectSingleNode("ep_payment_type").InnerText.ToLower() == "mb")
                {
                    // Entity, reference, payment date, ep_doc, t_key and ep_status are read
                    // without a guard, so one node missing any of them throws and aborts the whole
                    // list.
                    string Entity = node.SelectSingleNode("ep_entity").InnerText;
                    string Reference = node.SelectSingleNode("ep_reference").InnerText;
                    decimal Value = 0;
                    decimal Taxed = 0;

                    try { Value = Convert.ToDecimal(node.SelectSingleNode("ep_value").InnerText, CultureInfo.InvariantCulture); } catch { }
                    try { Taxed += Convert.ToDecimal(node.SelectSingleNode("ep_value_fixed").InnerText, CultureInfo.InvariantCulture); } catch { }
                    try { Taxed += Convert.ToDecimal(node.SelectSingleNode("ep_value_var").InnerText, CultureInfo.InvariantCulture); } catch { }
                    try { Taxed += Convert.ToDecimal(node.SelectSingleNode("ep_value_tax").InnerText, CultureInfo.InvariantCulture); } catch { }

                    // Convert.ToDateTime parses with the current culture, so the reply's date
                    // format must be readable under the server's locale.
                    DateTime Data = Convert.ToDateTime(node.SelectSingleNode("ep_payment_date").InnerText);

                    string ProviderID = node.SelectSingleNode("ep_doc").InnerText;

                    string OrderID = node.SelectSingleNode("t_key").InnerText;

                    references.Add(new MBListRequestResultObject()
                    {
                        Entity = Entity,
                        Reference = Reference,
                        Value = Value,
                        Taxed = Taxed,
                        Data = Data,
                        ProviderID = ProviderID,
                        OrderID = OrderID,
                        Status = node.SelectSingleNode("ep_status").InnerText == "pago" ? (int)Estado1.Entregue : 0
                    });
                }
            }
            return references;
        }
        /// <summary>
        /// Scans rp_detail elements and reads every field from each element's first child, so the
        /// data must sit in that child. It keeps entries whose ep_payment_type lowercases to mbw,
        /// takes the date from ep_date, builds Taxed the same way as the MB list, and always sets
        /// Status to (int)Estado1.Entregue whatever the reply says.
        /// </summary>
        public List<MBWayListRequestResultObject> GetDetails(MBWayListRequestObject request)
        {
            List<MBWayListRequestResultObject> references = new List<MBWayListRequestResultObject>();

            XmlDocument doc = GetDetails(request.RequestUrl, request.EasypayV1_CIN, request.EasypayV1_UserID, request.EasypayV1_Entity, request.EasypayV1_Password, request.StartDate, request.EndDate);

            foreach (XmlNode node in doc.GetElementsByTagName("rp_detail"))
            {
                XmlNode FirstNode = node.FirstChild;
                if (FirstNode.SelectSingleNode("ep_payment_type").InnerText.ToLower() == "mbw")
                {
                    string Entity = FirstNode.SelectSingleNode("ep_entity").InnerText;
                    string Reference = FirstNode.SelectSingleNode("ep_reference").InnerText;
                    decimal Value = 0;
                    decimal Taxed = 0;

                    try { Value = Convert.ToDecimal(FirstNode.SelectSingleNode("ep_value").InnerText, CultureInfo.InvariantCulture); } catch { }
                    try { Taxed += Convert.ToDecimal(FirstNode.SelectSingleNode("ep_value_fixed").InnerText, CultureInfo.InvariantCulture); } catch { }
                    try { Taxed += Convert.ToDecimal(FirstNode.SelectSingleNode("ep_value_var").InnerText, CultureInfo.InvariantCulture); } catch { }
                    try { Taxed += Convert.ToDecimal(FirstNode.SelectSingleNode("ep_value_tax").InnerText, CultureInfo.InvariantCulture); } catch { }

                    DateTime Data = Convert.ToDateTime(FirstNode.SelectSingleNode("ep_date").InnerText);

                    // ep_doc and ep_invoice_number are read without a guard, so an entry missing
                    // either one throws and aborts the list.
                    string ProviderID = FirstNode.SelectSingleNode("ep_doc").InnerText;

                    string invoiceId = FirstNode.SelectSingleNode("ep_invoice_number").InnerText;

                    references.Add(new MBWayListRequestResultObject()
                    {
                        Entity = Entity,
                        Reference = Reference,
                        Value = Value,
                        Taxed = Taxed,
                        Data = Data,
                        Status = (int)Estado1.Entregue
                    });
                }
            }
            return references;
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Null becomes an empty string; anything else is percent-escaped by Uri.EscapeDataString,
        /// so "A B&amp;C" becomes "A%20B%26C".
        /// </summary>
        private static string QueryValue(string value)
        {
            return value == null ? "" : Uri.EscapeDataString(value);
        }

        /// <summary>
        /// Performs a synchronous GET and returns the whole body as a string. A non-success HTTP
        /// status makes GetResponse throw WebException, which reaches the caller. The GUID ties the
        /// request log line to its response log line.
        /// </summary>
        private static string Request(string uri)
        {
            var id = Guid.NewGuid();

            if (IsDebug)
            {
                // The pattern replaces everything after s_code= up to the next ampersand, so
                // "s_code=abc&x=1" is logged as "s_code=***&x=1"; only the URI is masked, and the
                // response body is logged as received.
                var safeUri = Regex.Replace(uri, "s_code=[^&]*", "s_code=***");
                LogEntry($"Request => ID: {id} URI: {safeUri}");
            }

            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);
            // Improve performance
            httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            // The nested using blocks dispose the response, its stream and the reader even when
            // reading throws, which releases the connection.
            using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (Stream responseStream = response.GetResponseStream())
                {
                    // StreamReader decodes the body as UTF-8 unless a byte-order mark indicates
                    // otherwise; the charset in the response headers is not consulted.
                    using (StreamReader reader = new StreamReader(responseStream))
                    {
                        var r = reader.ReadToEnd();

                        if (IsDebug)
                        {
                            LogEntry($"Request => ID: {id} Response: {r}");
                        }

                        return r;
                    }
                }
            }
        }

        public MBWayNotificationResultObject CheckNotification(MBWayCheckNotificationObject request)
        {
            throw new NotImplementedException();
        }

        #endregion Private Functions

        /// <summary>
        /// Forwards to the shared Logger created in the static constructor; it is static so that
        /// the static constructor and Request can call it.
        /// </summary>
        public static void LogEntry(string entry)
        {
            Logger.LogEntry(entry);
        }
        /// <summary>
        /// Writes an exception to the same shared log file through Logger.
        /// </summary>
        public static void LogException(Exception ex)
        {
            Logger.LogException(ex);
        }
    }
}
