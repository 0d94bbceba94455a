// Stand-in for the payment gateways that the gateway classes of Shared.Pagamentos.* call over HTTP, at the
// URLs of table spomeiospagamento_online (point them under this program's address):
//   EasyPay V2  POST/GET/DELETE .../single[/{id}], .../frequent[/{id}], POST .../capture/{id}, .../refund/{id}
//   EasyPay V1  GET ...?ep_cin=... (reference, delete, details by ep_doc, listing by o_list_type) and
//               ...?mbway=yes&mbway_type=purchase|cancel, answered in XML
//   HiPay       POST .../order (REST), SOAP getReferenceMB (CompraFacil) and CreatePayment (MB WAY V2)
//   MEO Wallet  POST .../mb/pay, .../payment, .../callback/verify, GET .../operations/{id}, .../operations/?...
//   SIBS v1     form POST .../payments, .../checkouts, .../payments/{id} (reversal), GET .../{id}?entityId=
//   SIBS SPG v2 POST .../payments (checkout), .../{id}/service-reference/generate, .../{id}/mbway-id/purchase,
//               .../{id}/cancellation, GET .../{id}/status, POST .../mbway-mandates/creation|list|{id}/inquiry|{id}/cancel
// Every reference or payment it creates stays unpaid until its own route pays it:
//   POST {address}pay/{id, reference or order id}[?notify=url] (send a Content-Length, e.g. an empty body)  (notify: posts an EasyPay V2 style
//   notification of the payment to that url), GET {address}payments lists what it holds.
// Usage: PaymentGateways [address]; missing, it comes from appSettings PaymentGatewaysUrl.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PaymentGateways
{
    public class Payment
    {
        public string Id, Gateway, OrderId, Method, Entity, Reference, Phone, Status = "pending", Signature;
        public decimal Amount;
        public DateTime Created = DateTime.Now;
        public DateTime? PaidAt;
        public bool Paid { get { return Status == "paid"; } }
    }

    public class Mandate
    {
        public string Id, TransactionId, Alias, Name, Type, Status = "ACTV";
    }

    public static class Program
    {
        private static readonly object locker = new object();
        private static readonly Dictionary<string, Payment> payments = new Dictionary<string, Payment>();
        private static readonly Dictionary<string, Mandate> mandates = new Dictionary<string, Mandate>();
        private static readonly Random random = new Random();
        private static readonly string[] easypayActions = { "single", "frequent", "capture", "refund" };

        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["PaymentGatewaysUrl"];
            if (!url.EndsWith("/"))
                url += "/";
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine("PaymentGateways stand-in listening on " + url);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            var reply = new Reply();
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string method = context.Request.HttpMethod;
                var segments = context.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToList();
                var query = HttpUtility.ParseQueryString(context.Request.Url.Query);
                string contentType = context.Request.ContentType ?? "";
                lock (locker)
                {
                    if (segments.Count >= 1 && segments[segments.Count - (segments.Count >= 2 ? 2 : 1)] == "pay" && method == "POST")
                        reply = Pay(segments.Last(), query["notify"]);
                    else if (segments.LastOrDefault() == "payments" && method == "GET" && query.Count == 0)
                        reply = Json(JsonConvert.SerializeObject(payments.Values));
                    else if (context.Request.Headers["SOAPAction"] != null || contentType.Contains("xml"))
                        reply = Soap(body);
                    else if (query["ep_cin"] != null || query["mbway"] != null)
                        reply = EasyPayV1(query);
                    else if (segments.Any(s => easypayActions.Contains(s)))
                        reply = EasyPayV2(method, segments, body);
                    else if (segments.Contains("mbway-mandates"))
                        reply = SpgMandates(segments, body);
                    else if (contentType.Contains("x-www-form-urlencoded") || query["entityId"] != null)
                        reply = SibsV1(method, segments, method == "GET" ? query : HttpUtility.ParseQueryString(body));
                    else if (segments.LastOrDefault() == "order")
                        reply = HiPayOrder(JObject.Parse(body));
                    else if (EndsWith(segments, "mb", "pay") || segments.LastOrDefault() == "payment" || EndsWith(segments, "callback", "verify") || segments.Contains("operations"))
                        reply = Meo(method, segments, query, body);
                    else
                        reply = Spg(method, segments, body);
                }
            }
            catch (Exception ex)
            {
                reply = new Reply { Status = 500, Body = ex.Message, ContentType = "text/plain" };
            }
            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(reply.Body ?? "");
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.ContentType;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (ObjectDisposedException)
            {
                // The listener already answered (e.g. 411 for a POST without Content-Length).
            }
        }

        private class Reply
        {
            public int Status = 200;
            public string Body, ContentType = "application/json; charset=utf-8";
        }

        private static Reply Json(object value, int status = 200)
        {
            return new Reply { Status = status, Body = value as string ?? JsonConvert.SerializeObject(value) };
        }

        private static Reply Xml(string xml)
        {
            return new Reply { Body = xml, ContentType = "text/xml; charset=utf-8" };
        }

        private static bool EndsWith(List<string> segments, params string[] tail)
        {
            return segments.Count >= tail.Length && segments.Skip(segments.Count - tail.Length).SequenceEqual(tail);
        }

        private static string NewId()
        {
            return Guid.NewGuid().ToString();
        }

        private static string NewReference()
        {
            return random.Next(100000000, 999999999).ToString();
        }

        private static decimal Dec(string value)
        {
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? d : 0m;
        }

        private static Payment Add(string gateway, string method, string orderId, decimal amount, string entity, string reference, string phone = null)
        {
            var p = new Payment { Id = NewId(), Gateway = gateway, Method = method, OrderId = orderId, Amount = amount, Entity = entity, Reference = reference, Phone = phone };
            payments[p.Id] = p;
            return p;
        }

        private static Payment Find(string key)
        {
            if (key == null) return null;
            Payment p;
            if (payments.TryGetValue(key, out p)) return p;
            return payments.Values.FirstOrDefault(x => x.Reference == key || x.OrderId == key);
        }

        #region own routes

        private static Reply Pay(string key, string notify)
        {
            var p = Find(key);
            if (p == null)
                return Json(new { message = "unknown payment " + key }, 404);
            if (p.Status == "pending")
            {
                p.Status = "paid";
                p.PaidAt = DateTime.Now;
            }
            if (!string.IsNullOrEmpty(notify))
            {
                using (var client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    client.UploadString(notify, JsonConvert.SerializeObject(new { id = p.Id, key = p.OrderId, type = "capture", status = "success", messages = new string[0], date = p.PaidAt.Value.ToString("yyyy-MM-dd HH:mm:ss") }));
                }
            }
            return Json(p);
        }

        #endregion

        #region EasyPay

        private static object EasyPayPayment(Payment p)
        {
            return new
            {
                status = "ok",
                message = (string)null,
                id = p.Id,
                key = p.OrderId,
                value = p.Amount,
                payment_status = p.Paid ? "paid" : p.Status == "cancelled" ? "deleted" : "pending",
                date = p.Created.ToString("yyyy-MM-dd HH:mm:ss"),
                method = new
                {
                    type = p.Method,
                    status = p.Paid ? "paid" : "pending",
                    entity = p.Entity,
                    reference = p.Reference,
                    alias = p.Phone,
                    url = p.Method == "cc" ? "http://127.0.0.1/card/" + p.Id : null,
                    sdd_mandate = p.Method == "dd" ? new { reference_adc = p.Reference } : null
                }
            };
        }

        private static Reply EasyPayV2(string method, List<string> segments, string body)
        {
            int i = segments.FindLastIndex(s => easypayActions.Contains(s));
            string action = segments[i];
            string id = i + 1 < segments.Count ? segments[i + 1] : null;
            JObject json = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);

            if (action == "single" || action == "frequent")
            {
                if (method == "POST" && id == null)
                {
                    string m = (string)json["method"] ?? "mb";
                    string phone = json["customer"]?["phone"]?.ToString();
                    var p = Add("easypay-" + action, m, (string)json["key"] ?? (string)json["capture"]?["transaction_key"], Dec((string)json["value"] ?? (string)json["max_value"]), m == "mbw" ? null : "12345", m == "mbw" ? null : NewReference(), phone == null ? null : "351#" + phone);
                    if (action == "frequent")
                        p.Status = "active";
                    return Json(EasyPayPayment(p), 201);
                }
                if (method == "GET" && id == null)
                    return Json(new { meta = new { records = new { total = payments.Values.Count(x => x.Gateway == "easypay-" + action) } }, data = payments.Values.Where(x => x.Gateway == "easypay-" + action).Select(EasyPayPayment) });
                var found = Find(id);
                if (found == null)
                    return Json(new { status = "error", message = new[] { "Not found" } }, 404);
                if (method == "DELETE")
                {
                    found.Status = "cancelled";
                    return Json(new { status = "ok", message = (string)null });
                }
                return Json(EasyPayPayment(found));
            }
            if (action == "capture" && method == "POST")
            {
                var mandate = Find(id);
                if (mandate == null)
                    return Json(new { status = "error", message = new[] { "Not found" } }, 404);
                var p = Add("easypay-capture", mandate.Method, (string)json["transaction_key"], Dec((string)json["value"]), mandate.Entity, mandate.Reference, mandate.Phone);
                return Json(new { status = "ok", message = (string)null, id = p.Id });
            }
            if (action == "capture")
            {
                var p = Find(id);
                if (p == null)
                    return Json(new { status = "error", message = new[] { "Not found" } }, 404);
                return Json(new { id = p.Id, transaction_key = p.OrderId, status = p.Paid ? "success" : "pending", payment_type = p.Method, capture_date = p.Created.ToString("yyyy-MM-dd") });
            }
            // refund
            var refund = Add("easypay-refund", "refund", id, Dec((string)json["value"]), null, null);
            return Json(new { status = "ok", message = (string)null, method = new { id = refund.Id } });
        }

        private static Reply EasyPayV1(NameValueCollection query)
        {
            if (query["mbway"] != null)
            {
                var p = payments.Values.FirstOrDefault(x => x.Reference == query["r"]);
                if (query["mbway_type"] == "cancel")
                {
                    if (p != null && !p.Paid) p.Status = "cancelled";
                    return Xml("<request_mbway><ep_status>accepted</ep_status></request_mbway>");
                }
                if (p != null) { p.Method = "mbw"; p.Phone = query["mbway_phone_indicative"] + "#" + query["mbway_phone"]; }
                return Xml("<request_mbway><ep_status>accepted</ep_status><ep_k1>" + (p?.Id ?? NewId()) + "</ep_k1></request_mbway>");
            }
            if (query["ep_doc"] != null)
            {
                var p = Find(query["ep_doc"]);
                if (p == null)
                    return Xml("<getautoMB_detail><ep_status>err1</ep_status></getautoMB_detail>");
                return Xml(new XElement("getautoMB_detail",
                    new XElement("ep_status", p.Paid ? "ok0" : "pending"),
                    new XElement("ep_payment_type", p.Method),
                    new XElement("ep_entity", p.Entity),
                    new XElement("ep_reference", p.Reference),
                    new XElement("ep_value", p.Amount.ToString("F", CultureInfo.InvariantCulture)),
                    new XElement("ep_doc", p.Id),
                    new XElement("o_key", p.OrderId)).ToString());
            }
            if (query["o_list_type"] != null)
            {
                return Xml(new XElement("getautoMB_list", payments.Values.Where(x => x.Gateway == "easypay-v1" && x.Paid).Select(p => new XElement("ref",
                    new XElement("ep_payment_type", p.Method),
                    new XElement("ep_entity", p.Entity),
                    new XElement("ep_reference", p.Reference),
                    new XElement("ep_value", p.Amount.ToString("F", CultureInfo.InvariantCulture)),
                    new XElement("ep_payment_date", p.PaidAt.Value.ToString("yyyy-MM-dd HH:mm:ss")),
                    new XElement("ep_doc", p.Id),
                    new XElement("t_key", p.OrderId),
                    new XElement("ep_status", "pago")))).ToString());
            }
            if (query["ep_delete"] != null)
            {
                var p = payments.Values.FirstOrDefault(x => x.Reference == query["ep_ref"]);
                if (p != null && !p.Paid) p.Status = "cancelled";
                return Xml("<getautoMB><ep_status>ok0</ep_status><ep_message>deleted</ep_message></getautoMB>");
            }
            var created = Add("easypay-v1", "mb", query["t_key"], Dec(query["t_value"]), query["ep_entity"] ?? "10611", NewReference());
            return Xml(new XElement("getautoMB",
                new XElement("ep_status", "ok0"),
                new XElement("ep_message", "ep_country and ep_entity and ep_user and ep_cin ok and validation by code;code ok - new reference generated"),
                new XElement("ep_cin", query["ep_cin"]),
                new XElement("ep_user", query["ep_user"]),
                new XElement("ep_entity", created.Entity),
                new XElement("ep_reference", created.Reference),
                new XElement("ep_value", created.Amount.ToString("F", CultureInfo.InvariantCulture)),
                new XElement("t_key", created.OrderId)).ToString());
        }

        #endregion

        #region HiPay

        private static Reply HiPayOrder(JObject json)
        {
            string product = (string)json["payment_product"];
            var p = Add("hipay", product, (string)json["orderid"], Dec((string)json["amount"]), product == "multibanco" ? "11249" : null, product == "multibanco" ? NewReference() : null, (string)json["phone"]);
            return Json(new
            {
                state = "pending",
                status = "142",
                message = "Authorization Requested",
                transactionReference = p.Id,
                referenceToPay = product == "multibanco" ? new { entity = p.Entity, reference = p.Reference } : null
            });
        }

        private static Reply Soap(string body)
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
            var doc = XDocument.Parse(body);
            var operation = doc.Root.Element(soap + "Body").Elements().First();
            Func<string, string> value = name => operation.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
            XElement response;
            if (operation.Name.LocalName == "getReferenceMB")
            {
                XNamespace cf = "http://www.comprafacil.pt/";
                var p = Add("comprafacil", "mb", value("externalReference"), Dec(value("amount")), "11249", NewReference());
                response = new XElement(cf + "getReferenceMBResponse",
                    new XElement(cf + "getReferenceMBResult", "true"),
                    new XElement(cf + "reference", p.Reference),
                    new XElement(cf + "entity", p.Entity),
                    new XElement(cf + "amountOut", p.Amount.ToString(CultureInfo.InvariantCulture)),
                    new XElement(cf + "error", ""));
            }
            else if (operation.Name.LocalName == "CreatePayment")
            {
                XNamespace t = "http://tempuri.org/";
                XNamespace a = "http://schemas.datacontract.org/2004/07/CompraFacil.MBWay.Webservices.Core.Entities";
                XNamespace b = "http://schemas.datacontract.org/2004/07/CompraFacil.MBWay.Entities";
                var p = Add("hipay-mbway", "mbway", value("externalReference"), Dec(value("amount")), value("entity"), null, value("phone"));
                response = new XElement(t + "CreatePaymentResponse",
                    new XElement(t + "CreatePaymentResult",
                        new XAttribute(XNamespace.Xmlns + "a", a.NamespaceName),
                        new XElement(a + "ErrorCode", 0),
                        new XElement(a + "ErrorDescription", ""),
                        new XElement(a + "MBWayPaymentOperationResult",
                            new XElement(b + "OperationId", p.Id),
                            new XElement(b + "StatusCode", "c0"),
                            new XElement(b + "StatusDescription", "pending"),
                            new XElement(b + "StatusDescriptionDetail", "")),
                        new XElement(a + "Success", "true")));
            }
            else
            {
                return new Reply { Status = 500, Body = "unknown operation " + operation.Name.LocalName, ContentType = "text/plain" };
            }
            return Xml(new XDocument(new XElement(soap + "Envelope", new XElement(soap + "Body", response))).ToString());
        }

        #endregion

        #region MEO

        private static object MeoOperation(Payment p)
        {
            return new
            {
                id = p.Id,
                status = p.Paid ? "COMPLETED" : p.Status == "cancelled" ? "FAIL" : "PENDING",
                method = p.Method,
                type = "PAYMENT",
                amount = p.Amount,
                fee = 0m,
                ext_invoiceid = p.OrderId,
                date = p.Created.ToString("yyyy-MM-ddTHH:mm:sszzz"),
                expires = p.Created.AddDays(3).ToString("yyyy-MM-ddTHH:mm:sszzz"),
                mb = p.Method == "MB" ? new { entity = p.Entity, @ref = p.Reference } : null
            };
        }

        private static Reply Meo(string method, List<string> segments, NameValueCollection query, string body)
        {
            // Every callback is confirmed as genuine here, whatever the body, while MEO Wallet
            // itself answers false for a callback it did not send.
            if (EndsWith(segments, "callback", "verify"))
                return Json("true");
            if (segments.Contains("operations"))
            {
                string id = segments.Last() == "operations" ? null : segments.Last();
                if (id != null)
                {
                    var p = Find(id);
                    return p == null ? Json(new { message = "not found" }, 404) : Json(MeoOperation(p));
                }
                var list = payments.Values.Where(x => x.Gateway == "meo" && (query["method"] == null || x.Method == query["method"])).ToList();
                int offset = int.TryParse(query["offset"], out int o) ? o : 0, limit = int.TryParse(query["limit"], out int l) ? l : 30;
                return Json(new { total = list.Count, elements = list.Skip(offset).Take(limit).Select(MeoOperation) });
            }
            var json = JObject.Parse(body);
            bool mb = EndsWith(segments, "mb", "pay");
            var created = Add("meo", mb ? "MB" : (string)json["method"] ?? "MBWAY", (string)json["ext_invoiceid"], Dec((string)json["amount"]), mb ? "12345" : null, mb ? NewReference() : null, (string)json["mbway"]?["phone"]);
            var reply = JObject.FromObject(MeoOperation(created));
            return Json(reply.ToString());
        }

        #endregion

        #region SIBS

        private static object SibsResult(string code, string description)
        {
            return new { code, description };
        }

        private static Reply SibsV1(string method, List<string> segments, NameValueCollection form)
        {
            string last = segments.LastOrDefault();
            if (method == "GET")
            {
                var p = Find(last == "payment" ? segments[segments.Count - 2] : last);
                if (p == null)
                    return Json(new { result = SibsResult("700.400.580", "cannot find transaction") }, 404);
                return Json(new
                {
                    id = p.Id,
                    paymentType = p.Method,
                    amount = p.Amount.ToString("F", CultureInfo.InvariantCulture),
                    merchantTransactionId = p.OrderId,
                    registrationId = p.Paid && p.Method == "card" ? "reg-" + p.Id : null,
                    result = p.Paid ? SibsResult("000.000.000", "Transaction succeeded") : SibsResult("000.200.000", "transaction pending")
                });
            }
            if (last != "payments" && last != "checkouts")
            {
                // reversal of {id}
                var p = Find(last);
                if (p == null)
                    return Json(new { result = SibsResult("700.400.580", "cannot find transaction") }, 404);
                if (!p.Paid) p.Status = "cancelled";
                return Json(new { id = NewId(), referencedId = p.Id, paymentType = "RV", result = SibsResult("000.100.110", "Request successfully processed") });
            }
            if (last == "checkouts")
            {
                var c = Add("sibs", "card", form["merchantTransactionId"], Dec(form["amount"]), null, null);
                return Json(new { id = c.Id, result = SibsResult("000.200.100", "successfully created checkout") });
            }
            bool mbway = form["paymentBrand"] == "MBWAY";
            var created = Add("sibs", mbway ? "MBWAY" : "MB", form["merchantTransactionId"], Dec(form["amount"]), mbway ? null : form["customParameters[SIBSMULTIBANCO_PtmntEntty]"], mbway ? null : NewReference(), form["virtualAccount.accountId"]);
            return Json(new
            {
                id = created.Id,
                paymentType = form["paymentType"],
                paymentBrand = form["paymentBrand"],
                amount = created.Amount.ToString("F", CultureInfo.InvariantCulture),
                result = SibsResult("000.200.100", "successfully created"),
                resultDetails = mbway ? null : new { pmtRef = created.Reference, ptmntEntty = created.Entity }
            });
        }

        private static object SpgOk()
        {
            return new { statusCode = "000", statusMsg = "Success", statusDescription = "Success" };
        }

        private static Reply Spg(string method, List<string> segments, string body)
        {
            JObject json = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            if (method == "POST" && json["transaction"] != null && json["merchant"] != null && json["transaction"]["originalTransaction"] == null)
            {
                var methods = json["transaction"]["paymentMethod"]?.Select(t => (string)t).ToList() ?? new List<string>();
                var p = Add("spg", methods.FirstOrDefault() ?? "REFERENCE", (string)json["merchant"]["merchantTransactionId"], Dec((string)json["transaction"]["amount"]?["value"]), (string)json["transaction"]["paymentReference"]?["entity"], null);
                p.Signature = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
                return Json(new { returnStatus = SpgOk(), transactionID = p.Id, transactionSignature = p.Signature, formContext = Convert.ToBase64String(Encoding.UTF8.GetBytes(p.Id)), paymentMethodList = methods, merchant = json["merchant"] });
            }

            int i = segments.FindIndex(s => payments.ContainsKey(s));
            var found = i < 0 ? null : payments[segments[i]];
            if (found == null)
                return Json(new { returnStatus = new { statusCode = "E0506", statusMsg = "Error", statusDescription = "Transaction not found" } }, 404);
            string action = string.Join("/", segments.Skip(i + 1));
            var amount = new { value = found.Amount, currency = "EUR" };
            string paymentStatus = found.Paid ? "Success" : found.Status == "cancelled" ? "Declined" : "Pending";
            switch (action)
            {
                case "service-reference/generate":
                    found.Reference = NewReference();
                    found.Entity = found.Entity ?? "24000";
                    return Json(new { returnStatus = SpgOk(), transactionID = found.Id, paymentStatus, paymentReference = new { reference = found.Reference, entity = found.Entity, paymentEntity = found.Entity, amount, status = "UNPAID", expireDate = DateTime.Now.AddDays(3).ToString("yyyy-MM-ddTHH:mm:ss.fffzzz") } });
                case "mbway-id/purchase":
                    found.Method = "MBWAY";
                    found.Phone = (string)json["customerPhone"];
                    return Json(new { returnStatus = SpgOk(), transactionID = found.Id, paymentStatus });
                case "cancellation":
                    if (!found.Paid) found.Status = "cancelled";
                    return Json(new { returnStatus = SpgOk(), transactionID = NewId(), amount, paymentStatus = "Success" });
                case "status":
                    return Json(new { returnStatus = SpgOk(), transactionID = found.Id, merchant = new { merchantTransactionId = found.OrderId }, amount, paymentType = "PURS", paymentStatus, paymentMethod = found.Method, token = found.Paid && found.Method == "CARD" ? new { tokenType = "Card", value = "tok-" + found.Id } : null });
            }
            return Json(new { returnStatus = new { statusCode = "E0404", statusMsg = "Error", statusDescription = "Unknown operation " + action } }, 404);
        }

        private static object SpgMandate(Mandate m)
        {
            return new { mandateId = m.Id, mandateType = m.Type, customerName = m.Name, mandateStatus = m.Status, aliasMBWAY = m.Alias, mandateExpirationDate = DateTime.Today.AddYears(2).ToString("yyyy-MM-dd"), transactionId = m.TransactionId };
        }

        private static Reply SpgMandates(List<string> segments, string body)
        {
            JObject json = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            string last = segments.Last();
            if (last == "creation")
            {
                var m = new Mandate { Id = NewId(), TransactionId = NewId(), Alias = (string)json["mandate"]?["aliasMBWAY"], Name = (string)json["mandate"]?["customerName"], Type = (string)json["mandate"]?["mandateType"] };
                mandates[m.TransactionId] = m;
                return Json(new { returnStatus = SpgOk(), transactionId = m.TransactionId, mandate = SpgMandate(m) });
            }
            if (last == "list")
                return Json(new { returnStatus = SpgOk(), moreElementsIndicator = false, mandates = mandates.Values.Select(SpgMandate) });
            string id = segments[segments.Count - 2];
            var mandate = mandates.Values.FirstOrDefault(x => x.TransactionId == id || x.Id == id);
            if (mandate == null)
                return Json(new { returnStatus = new { statusCode = "E0506", statusMsg = "Error", statusDescription = "Mandate not found" } }, 404);
            if (last == "cancel")
                mandate.Status = "CNCL";
            return Json(new { returnStatus = SpgOk(), mandate = SpgMandate(mandate) });
        }

        #endregion
    }
}
