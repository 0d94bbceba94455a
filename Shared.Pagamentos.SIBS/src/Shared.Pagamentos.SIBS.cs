/*
 * Talks to the SIBS payment gateway for MB references, MB WAY requests and card checkouts, and
 * reads the gateway's encrypted payment notifications. Each public entry point copies its request
 * object's fields into a form dictionary and sends it through Request. It then reads result.code
 * from the JSON reply with ResultCode. IsAccepted decides whether a creation or reversal went
 * through, and IsPaid decides whether a payment is complete. The static workers report back
 * through ref parameters, and the instance methods and the two generic helpers copy these into the
 * matching result objects. None of the methods here read instance fields: everything comes from
 * the request objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Pagamentos.SIBS.Utils;

namespace Shared.Pagamentos.SIBS
{
    /// <summary>
    /// SIBS payments (MB reference, MB WAY, card) over the gateway's v1 REST API: form-encoded
    /// requests with entityId and a bearer authorization header, JSON replies whose result.code
    /// starting "000." means accepted.
    /// </summary>
    public partial class Shared_Pagamentos_SIBS : SIBSGatewayBase, IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest
    {
        /// <summary>
        /// Fixed provider tags that identify this implementation through the MB and MB WAY
        /// interfaces.
        /// </summary>
        public MBPaymentProvider MBPaymentProvider { get { return MBPaymentProvider.SIBS_MB; } }
        public MBWayPaymentProvider MBWayPaymentProvider { get { return MBWayPaymentProvider.SIBS_MB_WAY; } }

        /// <summary>
        /// There is one constructor per payment kind, and each one only forwards that kind's
        /// configuration objects to the base class.
        /// </summary>
        public Shared_Pagamentos_SIBS(MBReferenceRequestObject BaseRequest, MBReferenceDeleteObject BaseDelete, MBNotificationObject BaseNotification, MBNotificationFinishObject BaseNotificationFinish, MBListRequestObject BaseListRequest)
            : base(BaseRequest, BaseDelete, BaseNotification, BaseNotificationFinish, BaseListRequest) { }

        public Shared_Pagamentos_SIBS(MBWayReferenceRequestObject BaseRequest, MBWayReferenceDeleteObject BaseDelete, MBWayNotificationObject BaseNotification, MBWayNotificationFinishObject BaseNotificationFinish, MBWayListRequestObject BaseListRequest, MBWayCheckNotificationObject BaseCheckNotification)
            : base(BaseRequest, BaseDelete, BaseNotification, BaseNotificationFinish, BaseListRequest, BaseCheckNotification) { }

        public Shared_Pagamentos_SIBS(VisaRequestObject BaseRequest, VisaOperationstatusObject BaseOperationResult)
            : base(BaseRequest, BaseOperationResult) { }

        #region HTTP

        /// <summary>
        /// Sends the form (POST) or only the entityId query (GET) and returns the JSON reply, error
        /// replies included.
        /// </summary>
        private static Dictionary<string, dynamic> Request(string method, string url, string authorizationHeader, Dictionary<string, string> form)
        {
            // Pairs with a null value are left out entirely, so optional fields such as
            // createRegistration disappear instead of being sent empty. Keys are URL-encoded as
            // well as values, so customParameters[X] goes out as customParameters%5BX%5D.
            string data = string.Join("&", form.Where(f => f.Value != null).Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)));
            // For GET the encoded pairs go into the query string, joined with & when the URL
            // already has a ? (for example .../payments/abc?x=1 becomes ...?x=1&entityId=...).
            var httpWebRequest = NewRequest(method, method == "GET" ? url + (url.Contains("?") ? "&" : "?") + data : url, authorizationHeader);
            // Only non-GET calls pass the pairs as the body. A reply that deserializes to null
            // becomes an empty dictionary, so ResultCode then yields null and callers see a
            // rejection instead of a null reference.
            return JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(Send(httpWebRequest, "application/x-www-form-urlencoded", method != "GET" ? data : null)) ?? new Dictionary<string, dynamic>();
        }

        private static string ResultCode(Dictionary<string, dynamic> result)
        {
            // A missing key, a non-object value or any other lookup failure is caught and gives
            // null, which IsPaid and IsAccepted both treat as false.
            try { return (string)result["result"]["code"]; } catch { return null; }
        }

        private static string ResultDescription(Dictionary<string, dynamic> result)
        {
            // Same lookup for the text; a null result is passed on as the caller's error message
            // unchanged.
            try { return (string)result["result"]["description"]; } catch { return null; }
        }

        /// <summary>
        /// 000.000.x and 000.100.1x are completed payments; 000.200.x are accepted and pending.
        /// </summary>
        private static bool IsPaid(string code)
        {
            // For example, "000.100.110" counts as paid, while "000.200.100" (pending) and
            // "000.100.200" do not, because the second prefix needs the digit 1 right after
            // "000.100.".
            return code != null && (code.StartsWith("000.000.") || code.StartsWith("000.100.1"));
        }

        private static bool IsAccepted(string code)
        {
            // Broader than IsPaid: any "000." code passes, pending 000.200.x included, which is
            // enough for creating or reversing a payment.
            return code != null && code.StartsWith("000.");
        }

        #endregion

        #region MB

        /// <summary>
        /// Creates an MB reference with a POST to url. When the reply is accepted, the gateway's
        /// payment id goes to strID and the reference comes from resultDetails.pmtRef with its
        /// spaces removed, so "123 456 789" becomes "123456789". Returns true only when the code is
        /// accepted and both values are non-blank.
        /// </summary>
        public static bool GetMBReference(string url, string entityID, string authorizationHeader, string entity, string paymentBrand, string paymentType, string currency, decimal value, string orderID, DateTime startDate, DateTime endDate, ref string strID, ref string reference, ref string errMSG, ref Dictionary<string, dynamic> result)
        {
            // The amount always has two decimals and a dot, whatever the server culture, so 12.5
            // is sent as "12.50". Currency falls back to EUR, and a null orderID or brand is
            // dropped by Request.
            result = Request("POST", url, authorizationHeader, new Dictionary<string, string>
            {
                { "entityId", entityID },
                { "amount", value.ToString("F", CultureInfo.InvariantCulture) },
                { "currency", currency ?? "EUR" },
                { "paymentBrand", paymentBrand },
                { "paymentType", paymentType },
                { "merchantTransactionId", orderID },
                { "customParameters[SIBSMULTIBANCO_PtmntEntty]", entity },
                { "customParameters[SIBSMULTIBANCO_RefIntlDtTm]", startDate.ToSIBSTimeStamp() },
                { "customParameters[SIBSMULTIBANCO_RefLmtDtTm]", endDate.ToSIBSTimeStamp() }
            });

            // On rejection only errMSG is set; strID and reference keep whatever the caller passed
            // in.
            if (!IsAccepted(ResultCode(result)))
            {
                errMSG = ResultDescription(result);
                return false;
            }
            // A missing id or pmtRef is swallowed here. An accepted reply without them still
            // returns false below, but leaves errMSG unset.
            try { strID = (string)result["id"]; } catch { }
            try { reference = ((string)result["resultDetails"]["pmtRef"])?.Replace(" ", ""); } catch { }
            return !string.IsNullOrWhiteSpace(strID) && !string.IsNullOrWhiteSpace(reference);
        }

        public MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request)
        {
            string id = null, reference = null, errMSG = null;
            Dictionary<string, object> json = new Dictionary<string, object>();
            // A default start date means now. A default end date means start plus
            // NOfDaysForReferencePayment days, or 3 days when that is 0; for example, a start at
            // 10:00 on day 1 gives an end at 10:00 on day 4.
            DateTime start = request.StartDate == default(DateTime) ? DateTime.Now : request.StartDate;
            DateTime end = request.EndDate == default(DateTime) ? start.AddDays(request.NOfDaysForReferencePayment == 0 ? 3 : request.NOfDaysForReferencePayment) : request.EndDate;

            // Entity is echoed from the request, not read from the gateway reply.
            return new MBReferenceRequestResultObject
            {
                Success = GetMBReference(request.RequestUrl, request.EntityID, request.AuthorizationHeader, request.Entity, request.OperationType, request.PaymentMethod, request.Currency, request.Value, request.OrderID, start, end, ref id, ref reference, ref errMSG, ref json),
                ProviderOrderID = id,
                Entity = request.Entity,
                Reference = reference,
                ErrorMessage = errMSG,
                JSONResult = json
            };
        }

        /// <summary>
        /// Sends the same live request as GetMBReference; no separate test route exists here.
        /// </summary>
        public MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request)
        {
            return GetMBReference(request);
        }

        /// <summary>
        /// Reverses (RV) the payment the reference was created with.
        /// </summary>
        public static bool DeleteReference(string url, string entityID, string authorizationHeader, string providerID, ref string errMSG, ref Dictionary<string, dynamic> result)
        {
            // The payment id is appended as a path segment, with a slash added only when url lacks
            // one, so .../payments plus abc gives .../payments/abc. The reversal type RV is sent
            // in the body.
            result = Request("POST", url + (url.EndsWith("/") ? "" : "/") + providerID, authorizationHeader, new Dictionary<string, string>
            {
                { "entityId", entityID },
                { "paymentType", "RV" }
            });
            // errMSG is set to null for an accepted code and to the reply's description otherwise,
            // and the return value is derived from it.
            errMSG = IsAccepted(ResultCode(result)) ? null : ResultDescription(result);
            return errMSG == null;
        }

        public MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request)
        {
            string errMSG = null;
            Dictionary<string, object> json = new Dictionary<string, object>();
            return new MBReferenceDeleteResultObject
            {
                Success = DeleteReference(request.RequestUrl, request.EntityID, request.AuthorizationHeader, request.ProviderID, ref errMSG, ref json),
                ErrorMessage = errMSG,
                JSONResult = json
            };
        }

        /// <summary>
        /// Asks the gateway for the payment (GET {url}/{id}); Success when it is paid.
        /// </summary>
        public static bool CheckPayment(string url, string entityID, string authorizationHeader, string providerID, ref string status, ref Dictionary<string, dynamic> result)
        {
            // Only entityId is sent, and Request appends it as a query parameter after the payment
            // id path.
            result = Request("GET", url + (url.EndsWith("/") ? "" : "/") + providerID, authorizationHeader, new Dictionary<string, string> { { "entityId", entityID } });
            // The raw code is handed back as status even when the payment is not paid, so callers
            // can tell pending 000.200.x codes from other results.
            status = ResultCode(result);
            return IsPaid(status);
        }

        public MBNotificationResultObject CheckNotification(MBCheckNotificationObject request)
        {
            // Shares the generic helper with the MB WAY overload.
            return CheckNotification<MBNotificationResultObject>(request.RequestUrl, request.EntityID, request.AuthorizationHeader, request.ProviderID);
        }

        /// <summary>
        /// CheckPayment into the MB or MB WAY notification result (same fields).
        /// </summary>
        private static TResult CheckNotification<TResult>(string url, string entityID, string authorizationHeader, string providerID) where TResult : new()
        {
            // dynamic lets one body fill either result type. The property names assigned below
            // must exist on TResult, or the assignment throws at run time.
            dynamic res = new TResult();
            string status = null;
            Dictionary<string, object> json = new Dictionary<string, object>();
            try
            {
                res.Success = CheckPayment(url, entityID, authorizationHeader, providerID, ref status, ref json);
            }
            catch (Exception ex)
            {
                // A failed call keeps its exception. Success stays at its default, Status stays
                // null and JSONResult stays the empty dictionary, because the ref variables were
                // never assigned.
                res.exception = ex;
            }
            res.Status = status;
            res.JSONResult = json;
            res.ProviderOrderID = providerID;
            return (TResult)res;
        }

        #endregion

        #region MB WAY

        public static bool GetMBWayReference(string url, string entityID, string authorizationHeader, string paymentBrand, string paymentType, string currency, decimal value, string orderID, string phoneIndicative, string phone, ref string strID, ref string errMSG, ref Dictionary<string, dynamic> result)
        {
            // Uses the same form as the MB reference, without the MB custom parameters. The phone
            // goes into virtualAccount.accountId as prefix#number, with 351 when no prefix is
            // given, so phone 900000000 becomes 351#900000000.
            result = Request("POST", url, authorizationHeader, new Dictionary<string, string>
            {
                { "entityId", entityID },
                { "amount", value.ToString("F", CultureInfo.InvariantCulture) },
                { "currency", currency ?? "EUR" },
                { "paymentBrand", paymentBrand },
                { "paymentType", paymentType },
                { "merchantTransactionId", orderID },
                { "virtualAccount.accountId", (string.IsNullOrWhiteSpace(phoneIndicative) ? "351" : phoneIndicative) + "#" + phone }
            });

            if (!IsAccepted(ResultCode(result)))
            {
                errMSG = ResultDescription(result);
                return false;
            }
            // Only the payment id is read and required here; no pmtRef lookup is made.
            try { strID = (string)result["id"]; } catch { }
            return !string.IsNullOrWhiteSpace(strID);
        }

        public MBWayReferenceRequestResultObject GetMBWayReference(MBWayReferenceRequestObject request)
        {
            string id = null, errMSG = null;
            Dictionary<string, object> json = new Dictionary<string, object>();
            return new MBWayReferenceRequestResultObject
            {
                Success = GetMBWayReference(request.RequestUrl, request.EntityID, request.AuthorizationHeader, request.OperationType, request.PaymentMethod, request.Currency, request.Value, request.OrderID, request.PhoneIndicative, request.Phone, ref id, ref errMSG, ref json),
                ProviderOrderID = id,
                Entity = request.Entity,
                Reference = new Random().Next(100000000, 999999999).ToString(),
                ErrorMessage = errMSG,
                JSONResult = json
            };
        }

        public MBWayReferenceRequestResultObject GetMBWayReferenceTest(MBWayReferenceRequestObject request)
        {
            return GetMBWayReference(request);
        }

        /// <summary>
        /// Uses the same RV reversal as the MB reference deletion.
        /// </summary>
        public MBWayReferenceDeleteResultObject DeleteMBWayReference(MBWayReferenceDeleteObject request)
        {
            string errMSG = null;
            Dictionary<string, object> json = new Dictionary<string, object>();
            return new MBWayReferenceDeleteResultObject
            {
                Success = DeleteReference(request.RequestUrl, request.EntityID, request.AuthorizationHeader, request.ProviderID, ref errMSG, ref json),
                ErrorMessage = errMSG,
                JSONResult = json
            };
        }

        /// <summary>
        /// Same helper as the MB check, only typed to the MB WAY result.
        /// </summary>
        public MBWayNotificationResultObject CheckNotification(MBWayCheckNotificationObject request)
        {
            return CheckNotification<MBWayNotificationResultObject>(request.RequestUrl, request.EntityID, request.AuthorizationHeader, request.ProviderID);
        }

        /// <summary>
        /// Recurring payments and mandates are not offered by this class: this member and the four
        /// after it each throw NotSupportedException.
        /// </summary>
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

        #endregion

        #region Notifications

        /// <summary>
        /// Decrypts the notification (hex body, secret, IV and tag). Success for a completed
        /// payment; the provider id is the payment the reference or MB WAY request was made with.
        /// </summary>
        public static bool HandleNotification(string body, string secret, string iv, string authTag, ref string decrypt, ref Dictionary<string, dynamic> result, ref string providerID, ref string paymentType, ref string reference, ref decimal value, ref Exception exception)
        {
            try
            {
                // The four hex strings are turned into bytes first. An odd-length or non-hex
                // string throws there and ends in the catch below, as does a failed tag check in
                // Decrypt.
                decrypt = NotificationDecryption.Decrypt(ToByteArray(secret), ToByteArray(iv), ToByteArray(body), ToByteArray(authTag));
                result = JsonConvert.DeserializeObject<Dictionary<string, object>>(decrypt);
                dynamic payload = result["payload"];
                // referencedId is preferred, so a notification about a follow-up transaction maps
                // back to the payment first created. When referencedId is absent, the cast gives
                // null and id is used instead.
                providerID = (string)payload["referencedId"] ?? (string)payload["id"];
                paymentType = (string)payload["paymentType"];
                // Reference and amount are optional: a lookup or parse failure leaves the caller's
                // value as it was. The amount is parsed with the invariant culture, so "10.50" is
                // 10.50.
                try { reference = ((string)payload["resultDetails"]["pmtRef"])?.Replace(" ", ""); } catch { }
                try { value = Convert.ToDecimal((string)payload["amount"], CultureInfo.InvariantCulture); } catch { }

                // Paid means a PAYMENT notification whose paymentType is not PA and whose code
                // passes IsPaid. A missing result.code throws and comes back as false with the
                // exception.
                return (string)result["type"] == "PAYMENT" && paymentType != "PA" && IsPaid((string)payload["result"]["code"]);
            }
            catch (Exception ex)
            {
                // The ref values assigned before the failure (for example decrypt, once decryption
                // succeeded) stay set for the caller.
                exception = ex;
                return false;
            }
        }

        public MBNotificationResultObject HandleNotification(MBNotificationObject request)
        {
            // withReference is true, so MB results carry the notification's reference.
            return HandleNotification<MBNotificationResultObject>(request.Body, request.Secret, request.InitializationVector, request.AuthenticationTag, request.Entity, true);
        }

        public MBWayNotificationResultObject HandleNotification(MBWayNotificationObject request)
        {
            // withReference is false, so MB WAY results leave Reference untouched.
            return HandleNotification<MBWayNotificationResultObject>(request.Body, request.Secret, request.InitializationVector, request.AuthenticationTag, request.Entity, false);
        }

        /// <summary>
        /// The notification into the MB or MB WAY result (same fields); only the MB one keeps the reference.
        /// </summary>
        private static TResult HandleNotification<TResult>(string body, string secret, string iv, string authTag, string entity, bool withReference) where TResult : new()
        {
            dynamic res = new TResult();
            string decrypt = null, providerID = null, paymentType = null, reference = null;
            decimal value = 0;
            Exception exception = null;
            Dictionary<string, object> json = new Dictionary<string, object>();

            // The static handler catches its own failures, so errors reach the result through
            // exception, not as a throw from here.
            res.Success = HandleNotification(body, secret, iv, authTag, ref decrypt, ref json, ref providerID, ref paymentType, ref reference, ref value, ref exception);
            res.Decrypt = decrypt;
            res.JSONResult = json;
            res.ProviderOrderID = providerID;
            res.PaymentType = paymentType;
            res.Entity = entity;
            if (withReference)
                res.Reference = reference;
            res.Value = value;
            res.exception = exception;
            return (TResult)res;
        }

        private static byte[] ToByteArray(string HexString)
        {
            // Two hex characters make one byte, so "0aff" gives {0x0A, 0xFF}. With an odd length,
            // the last Substring runs past the end and throws.
            int NumberChars = HexString.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(HexString.Substring(i, 2), 16);
            }
            return bytes;
        }

        #endregion

        #region Visa

        /// <summary>
        /// Prepares a checkout; the card form is the widget script at CheckoutUrl with the checkout id.
        /// </summary>
        public VisaRequestResultObject GetVisaRequest(VisaRequestObject request)
        {
            var res = new VisaRequestResultObject();
            // createRegistration is sent as "true" only when both IsReccuring and RecurringVisa
            // are set; otherwise its null value drops it from the form.
            var result = Request("POST", request.RequestUrl, request.AuthorizationHeader, new Dictionary<string, string>
            {
                { "entityId", request.EntityID },
                { "amount", request.Amount.ToString("F", CultureInfo.InvariantCulture) },
                { "currency", request.Currency ?? "EUR" },
                { "paymentType", request.PaymentType },
                { "merchantTransactionId", request.OrderID },
                { "createRegistration", request.IsReccuring && request.RecurringVisa ? "true" : null }
            });

            if (IsAccepted(ResultCode(result)))
            {
                // The returned id is the checkout id. ProviderUrl appends it to CheckoutUrl with ?
                // or &, so .../widget.js becomes .../widget.js?checkoutId=abc.
                res.CheckoutId = (string)result["id"];
                res.ProviderUrl = request.CheckoutUrl + (request.CheckoutUrl != null && request.CheckoutUrl.Contains("?") ? "&" : "?") + "checkoutId=" + res.CheckoutId;
                res.Success = true;
            }
            else
            {
                res.ErrorMessage = ResultDescription(result);
            }
            return res;
        }

        /// <summary>
        /// RequestUrl is the payment's resource path; Success when the payment completed.
        /// </summary>
        public VisaOperationstatusResultObject GetVisaOperationStatus(VisaOperationstatusObject request)
        {
            var res = new VisaOperationstatusResultObject();
            // RequestUrl is used as given, with only entityId appended as a query parameter.
            var result = Request("GET", request.RequestUrl, request.AuthorizationHeader, new Dictionary<string, string> { { "entityId", request.EntityID } });
            res.Status = ResultCode(result);
            res.Success = IsPaid(res.Status);
            if (res.Success)
            {
                // registrationId is copied into Token when present; otherwise Token is left
                // untouched.
                try { res.Token = (string)result["registrationId"]; } catch { }
            }
            else
            {
                // Pending codes end up here as well, so ErrorMessage carries their description
                // even though they were accepted.
                res.ErrorMessage = ResultDescription(result);
            }
            return res;
        }

        #endregion
    }
}
