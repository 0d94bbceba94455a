/*
 * Talks to the SIBS payment gateway for MB references, MB WAY payments and mandates, and card
 * checkouts. Each instance handles one kind, set by the constructor used. Every call goes through
 * Request, which adds the client id header and JSON, and every reply is judged by IsOk and
 * described by ErrorOf. Reference generation and the MB WAY purchase need a successful checkout
 * first, because they are signed with its transaction signature instead of the bearer header. MB
 * and MB WAY share the generic status and webhook readers, which fill either result type by member
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Shared.Pagamentos.Interfaces;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Pagamentos.SIBS.SPG;
using Shared.Pagamentos.SIBS.SPG.Cancel;
using Shared.Pagamentos.SIBS.SPG.Checkout;
using ResponseGenerate = Shared.Pagamentos.SIBS.SPG.Generate.ResponseGenerate;
using Shared.Pagamentos.SIBS.SPG.Recurring;
using Shared.Pagamentos.SIBS.Utils;

namespace Shared.Pagamentos.SIBS
{
    /// <summary>
    /// SIBS Payment Gateway (SPG) v2: a checkout is created on the payments URL (bearer token and
    /// client id), then the reference is generated or the MB WAY purchase made on
    /// {payments}/{transactionID}/... with the checkout's transaction signature. Mandates live
    /// beside the payments resource, on mbway-mandates.
    /// </summary>
    public partial class Shared_Pagamentos_SIBS_SPG : SIBSGatewayBase, IMBPaymentsReferenceRequest, IMBWayPaymentsReferenceRequest, IVisaPaymentsReferenceRequest
    {
        public MBPaymentProvider MBPaymentProvider { get { return MBPaymentProvider.SIBS_MB_SPG_V2; } }
        public MBWayPaymentProvider MBWayPaymentProvider { get { return MBWayPaymentProvider.SIBS_MB_WAY_SPG_V2; } }

        public Shared_Pagamentos_SIBS_SPG(MBReferenceRequestObject BaseRequest, MBReferenceDeleteObject BaseDelete, MBNotificationObject BaseNotification, MBNotificationFinishObject BaseNotificationFinish, MBListRequestObject BaseListRequest)
            : base(BaseRequest, BaseDelete, BaseNotification, BaseNotificationFinish, BaseListRequest) { }

        public Shared_Pagamentos_SIBS_SPG(MBWayReferenceRequestObject BaseRequest, MBWayReferenceDeleteObject BaseDelete, MBWayNotificationObject BaseNotification, MBWayNotificationFinishObject BaseNotificationFinish, MBWayListRequestObject BaseListRequest, MBWayCheckNotificationObject BaseCheckNotification)
            : base(BaseRequest, BaseDelete, BaseNotification, BaseNotificationFinish, BaseListRequest, BaseCheckNotification) { }

        public Shared_Pagamentos_SIBS_SPG(VisaRequestObject BaseRequest, VisaOperationstatusObject BaseOperationResult)
            : base(BaseRequest, BaseOperationResult) { }

        #region HTTP

        /// <summary>
        /// Sends body as JSON (no body for GET) and reads the JSON reply, error replies included.
        /// </summary>
        private static T Request<T>(string method, string url, string authorization, string clientId, object body)
        {
            // Callers pass the request's ApiKey as clientId. An empty reply deserializes to null,
            // which IsOk treats as failure and ErrorOf as no message. A reply that isn't JSON
            // throws.
            var httpWebRequest = NewRequest(method, url, authorization);
            httpWebRequest.Headers["X-IBM-Client-Id"] = clientId;
            httpWebRequest.Accept = "application/json";
            // A null body sends nothing. The anonymous "new { }" some callers pass still sends
            // "{}".
            return JsonConvert.DeserializeObject<T>(Send(httpWebRequest, "application/json", body != null ? JsonConvert.SerializeObject(body) : null));
        }

        private static string Combine(string url, params string[] segments)
        {
            // Only trailing slashes on url are trimmed; segments are joined unescaped. For
            // example, "x/payments/" with "id" and "status" gives "x/payments/id/status". A null
            // segment joins as empty: "x/payments//status".
            return url.TrimEnd('/') + "/" + string.Join("/", segments);
        }

        /// <summary>
        /// The mandates resource sits beside the payments one: .../payments becomes .../mbway-mandates.
        /// </summary>
        private static string MandatesUrl(string url)
        {
            // For example, "x/v2/payments/" becomes "x/v2/mbway-mandates". A URL without the
            // payments suffix just gets the segment appended: "x/v2" gives "x/v2/mbway-mandates".
            url = url.TrimEnd('/');
            return (url.EndsWith("/payments") ? url.Substring(0, url.Length - "/payments".Length) : url) + "/mbway-mandates";
        }

        private static bool IsOk(IReturnStatus response)
        {
            // Only the exact code "000" passes. A null reply or one without ReturnStatus is a
            // failure.
            return response?.ReturnStatus?.StatusCode == "000";
        }

        private static string ErrorOf(IReturnStatus response)
        {
            // A code X with description D gives "X - D", and StatusMsg is used when there is no
            // description. With no ReturnStatus the message is null, even though the call failed.
            return response?.ReturnStatus == null ? null : response.ReturnStatus.StatusCode + " - " + (response.ReturnStatus.StatusDescription ?? response.ReturnStatus.StatusMsg);
        }

        private static Merchant Merchant(string terminalId, string orderID, string description)
        {
            // Callers pass EntityID as terminalId. A null id converts to 0, while non-numeric text
            // throws FormatException, which no caller in this class catches.
            return new Merchant { TerminalId = Convert.ToInt32(terminalId), Channel = "web", MerchantTransactionId = orderID, TransactionDescription = description };
        }

        /// <summary>
        /// Creates the checkout for the given payment methods.
        /// </summary>
        private static ReturnCheckout Checkout(string url, string authorization, string clientId, string terminalId, string orderID, string description, decimal value, string[] paymentMethods, PaymentReference paymentReference, Customer customer, Mandate mandate, Tokenisation tokenisation)
        {
            // The timestamp comes from the local clock. The MB path is the only one to pass a
            // payment reference, the recurring MB WAY path the only one to pass a mandate, and the
            // Visa path the only one to pass tokenisation; in each other case these stay null.
            return Request<ReturnCheckout>("POST", url, authorization, clientId, new RequestCheckout
            {
                Merchant = Merchant(terminalId, orderID, description),
                Transaction = new Transaction
                {
                    TransactionTimestamp = DateTime.Now.ToSIBSTimeStamp(),
                    Description = description,
                    Moto = false,
                    PaymentType = "PURS",
                    PaymentMethod = paymentMethods,
                    Amount = new Amount { Value = value },
                    PaymentReference = paymentReference
                },
                Customer = customer,
                Mandate = mandate,
                Tokenisation = tokenisation
            });
        }

        /// <summary>
        /// Reads the transaction's status ({url}/{id}/status).
        /// </summary>
        private static TransactionStatus Status(string url, string authorization, string clientId, string transactionID)
        {
            // A GET with no body, using the bearer authorization the caller gives.
            return Request<TransactionStatus>("GET", Combine(url, transactionID, "status"), authorization, clientId, null);
        }

        private static Customer Customer(string name, string email)
        {
            return new Customer { CustomerInfo = new CustomerInfo { CustomerName = name, CustomerEmail = email } };
        }

        private static string Alias(string phoneIndicative, string phone)
        {
            // A blank indicative defaults to 351 and a leading "+" is stripped. So phone P gives
            // "351#P", and "+44" with P gives "44#P".
            return (string.IsNullOrWhiteSpace(phoneIndicative) ? "351" : phoneIndicative.TrimStart('+')) + "#" + phone;
        }

        #endregion

        #region MB

        public MBReferenceRequestResultObject GetMBReference(MBReferenceRequestObject request)
        {
            var res = new MBReferenceRequestResultObject();
            // Worked example: with no StartDate and no EndDate, the window is now to now + 3 days.
            // With NOfDaysForReferencePayment 5 it is now + 5 days. An explicit EndDate is used as
            // given.
            DateTime start = request.StartDate == default(DateTime) ? DateTime.Now : request.StartDate;
            DateTime end = request.EndDate == default(DateTime) ? start.AddDays(request.NOfDaysForReferencePayment == 0 ? 3 : request.NOfDaysForReferencePayment) : request.EndDate;

            // Min and max amount are both Value, so the reference is set up for that exact amount
            // only. The method defaults to a payment reference.
            var checkout = Checkout(request.RequestUrl, request.AuthorizationHeader, request.ApiKey, request.EntityID, request.OrderID, request.OrderDescription, request.Value,
                new[] { request.OperationType ?? PaymentMethod.Reference },
                new PaymentReference { Entity = request.Entity, InitialDatetime = start.ToSIBSTimeStamp(), FinalDatetime = end.ToSIBSTimeStamp(), MinAmount = new Amount { Value = request.Value }, MaxAmount = new Amount { Value = request.Value } },
                Customer(request.Name, request.Email), null, null);
            // A failed checkout returns with no ProviderOrderID, because no transaction exists to
            // cancel or check.
            if (!IsOk(checkout))
            {
                res.ErrorMessage = ErrorOf(checkout);
                return res;
            }

            // Generation is signed with "Digest " plus the checkout's signature, not with the
            // bearer header.
            var generated = Request<ResponseGenerate>("POST", Combine(request.RequestUrl, checkout.TransactionID, "service-reference", "generate"), "Digest " + checkout.TransactionSignature, request.ApiKey, new { });
            // The transaction id is kept even when generation fails, so the caller can still
            // cancel or check that transaction.
            res.ProviderOrderID = checkout.TransactionID;
            if (IsOk(generated) && generated.PaymentReference != null)
            {
                // PaymentEntity is preferred over Entity. Spaces are removed from the reference,
                // and Success needs a non-blank reference.
                res.Entity = generated.PaymentReference.PaymentEntity ?? generated.PaymentReference.Entity;
                res.Reference = generated.PaymentReference.Reference?.Replace(" ", "");
                res.Success = !string.IsNullOrWhiteSpace(res.Reference);
            }
            else
            {
                res.ErrorMessage = ErrorOf(generated);
            }
            return res;
        }

        public MBReferenceRequestResultObject GetMBReferenceTest(MBReferenceRequestObject request)
        {
            // No separate test path: this runs the live request.
            return GetMBReference(request);
        }

        /// <summary>
        /// Cancels the transaction the reference belongs to ({url}/{id}/cancellation).
        /// </summary>
        private static BackOfficeResponse Cancel(string url, string authorization, string clientId, string terminalId, string providerID, string orderID, decimal value)
        {
            // The transaction id is used both in the path and as the original transaction in the
            // body. No description is sent.
            return Request<BackOfficeResponse>("POST", Combine(url, providerID, "cancellation"), authorization, clientId, new BackOfficeRequest
            {
                Merchant = Merchant(terminalId, orderID, null),
                Transaction = new TransactionInput
                {
                    TransactionTimestamp = DateTime.Now.ToSIBSTimeStamp(),
                    Amount = new Amount { Value = value },
                    OriginalTransaction = new OriginalTransaction { Id = providerID }
                }
            });
        }

        public MBReferenceDeleteResultObject DeleteMBReference(MBReferenceDeleteObject request)
        {
            var response = Cancel(request.RequestUrl, request.AuthorizationHeader, request.ApiKey, request.EntityID, request.ProviderID, request.OrderID, request.Value);
            // ErrorMessage stays null on success.
            return new MBReferenceDeleteResultObject { Success = IsOk(response), ErrorMessage = IsOk(response) ? null : ErrorOf(response) };
        }

        public MBNotificationResultObject CheckNotification(MBCheckNotificationObject request)
        {
            return CheckNotification<MBNotificationResultObject>(request.RequestUrl, request.AuthorizationHeader, request.ApiKey, request.ProviderID);
        }

        /// <summary>
        /// The transaction's status into the MB or MB WAY notification result (same fields).
        /// </summary>
        private static TResult CheckNotification<TResult>(string url, string authorization, string clientId, string providerID) where TResult : new()
        {
            // ProviderOrderID is set before the try, so it is present even when the status read
            // throws.
            dynamic res = new TResult();
            res.ProviderOrderID = providerID;
            try
            {
                var status = Status(url, authorization, clientId, providerID);
                // A null status reply leaves Status and PaymentMethod null, sets Value to 0 and
                // Success to false, with no exception stored.
                string paymentStatus = status?.PaymentStatus;
                res.Status = paymentStatus;
                res.PaymentMethod = status?.PaymentMethod;
                res.Value = status?.Amount?.Value ?? 0;
                // Only the gateway's success status counts; any other payment status gives false.
                res.Success = paymentStatus == PaymentStatus.Success;
            }
            catch (Exception ex)
            {
                res.exception = ex;
            }
            return (TResult)res;
        }

        #endregion

        #region MB WAY

        /// <summary>
        /// Checkout for MB WAY followed by the purchase request sent to the customer's phone.
        /// </summary>
        private static MBWayPurchaseResponse Purchase(MBWayReferenceRequestObject request, Mandate checkoutMandate, Mandate purchaseMandate, ref string transactionID, ref string errMSG)
        {
            // An MB WAY checkout carries no payment reference, and the method defaults to MB WAY.
            var checkout = Checkout(request.RequestUrl, request.AuthorizationHeader, request.ApiKey, request.EntityID, request.OrderID, request.OrderDescription, request.Value,
                new[] { request.PaymentMethod ?? PaymentMethod.MBWay }, null, Customer(request.Name, request.Email), checkoutMandate, null);
            if (!IsOk(checkout))
            {
                errMSG = ErrorOf(checkout);
                return null;
            }
            // The id is stored before the purchase, so callers keep it even when the purchase
            // fails.
            transactionID = checkout.TransactionID;

            // The phone goes out as the "indicative#number" alias. purchaseMandate is null for a
            // single payment.
            var purchase = Request<MBWayPurchaseResponse>("POST", Combine(request.RequestUrl, checkout.TransactionID, "mbway-id", "purchase"), "Digest " + checkout.TransactionSignature, request.ApiKey,
                new MBWayPurchaseRequest { CustomerPhone = Alias(request.PhoneIndicative, request.Phone), Mandate = purchaseMandate });
            // The failed response is still returned, so callers judge success with IsOk on it.
            // Only a failed checkout returns null.
            if (!IsOk(purchase))
                errMSG = ErrorOf(purchase);
            return purchase;
        }

        public MBWayReferenceRequestResultObject GetMBWayReference(MBWayReferenceRequestObject request)
        {
            string transactionID = null, errMSG = null;
            // Success reflects only the purchase call's status code; whether the payment is made
            // is read later through CheckNotification or HandleNotification.
            var purchase = Purchase(request, null, null, ref transactionID, ref errMSG);
            return new MBWayReferenceRequestResultObject
            {
                Success = IsOk(purchase),
                ProviderOrderID = transactionID,
                Entity = request.Entity,
                Reference = new Random().Next(100000000, 999999999).ToString(),
                ErrorMessage = errMSG
            };
        }

        public MBWayReferenceRequestResultObject GetMBWayReferenceTest(MBWayReferenceRequestObject request)
        {
            return GetMBWayReference(request);
        }

        public MBWayReferenceDeleteResultObject DeleteMBWayReference(MBWayReferenceDeleteObject request)
        {
            // Uses the same cancellation endpoint as the MB reference.
            var response = Cancel(request.RequestUrl, request.AuthorizationHeader, request.ApiKey, request.EntityID, request.ProviderID, request.OrderID, request.Value);
            return new MBWayReferenceDeleteResultObject { Success = IsOk(response), ErrorMessage = IsOk(response) ? null : ErrorOf(response) };
        }

        public MBWayNotificationResultObject CheckNotification(MBWayCheckNotificationObject request)
        {
            return CheckNotification<MBWayNotificationResultObject>(request.RequestUrl, request.AuthorizationHeader, request.ApiKey, request.ProviderID);
        }

        /// <summary>
        /// Charges an existing mandate: the checkout and the purchase both name the mandate to use.
        /// </summary>
        public MBWayRecurringRequestResultObject CreateMBWayRecurringPayment(MBWayRecurringRequestObject request)
        {
            string transactionID = null, errMSG = null;
            // When MandateCreationOnly is true, UseMBWAYMandate is null and both creation flags
            // are true. When it is false, UseMBWAYMandate is true and both creation flags are
            // null.
            var mandate = new Mandate { MandateId = request.MandateId, UseMBWAYMandate = request.MandateCreationOnly ? (bool?)null : true, MandateCreation = request.MandateCreationOnly ? true : (bool?)null, MandateCreationOnly = request.MandateCreationOnly ? true : (bool?)null, MandateType = request.MandateType.GetDescription() };
            // The same mandate object goes into both the checkout and the purchase.
            var purchase = Purchase(request, mandate, mandate, ref transactionID, ref errMSG);
            return new MBWayRecurringRequestResultObject
            {
                Success = IsOk(purchase),
                ProviderOrderID = transactionID,
                Token = transactionID,
                Entity = request.Entity,
                ErrorMessage = errMSG
            };
        }

        private static MBWayMandate ToMBWayMandate(Mandate mandate)
        {
            // Text that doesn't parse falls back: the type to SUBSCRIPTION, the status to UNKNOWN,
            // and the expiration (parsed with the current culture) to null.
            MandateStatus status;
            MandateType type;
            return new MBWayMandate
            {
                MandateId = mandate.MandateId,
                MandateType = Enum.TryParse(mandate.MandateType, out type) ? type : MandateType.SUBSCRIPTION,
                MandateStatus = Enum.TryParse(mandate.MandateStatus, out status) ? status : MandateStatus.UNKNOWN,
                CustomerName = mandate.CustomerName,
                AliasMBWAY = mandate.AliasMBWAY,
                MandateExpirationDate = DateTime.TryParse(mandate.MandateExpirationDate, out DateTime expiration) ? expiration : (DateTime?)null,
                TransactionId = mandate.TransactionId
            };
        }

        public MBWayMandateRequestResultObject CreateMBWayMandate(MBWayMandateRequestObject request)
        {
            // Creation needs no checkout first: it goes straight to {mandates}/creation with the
            // bearer header.
            var response = Request<MandateCreationResponse>("POST", MandatesUrl(request.RequestUrl) + "/creation", request.AuthorizationHeader, request.ApiKey, new MandateCreationRequest
            {
                Merchant = Merchant(request.EntityID, request.OrderID, request.OrderDescription),
                Mandate = new Mandate { MandateType = request.MandateType.GetDescription(), CustomerName = request.Name, AliasMBWAY = Alias(request.PhoneIndicative, request.Phone), MandateCreation = true }
            });
            var res = new MBWayMandateRequestResultObject { Success = IsOk(response), ErrorMessage = IsOk(response) ? null : ErrorOf(response) };
            if (res.Success)
            {
                res.MandateId = response.Mandate?.MandateId;
                // The reply's top-level TransactionId is preferred over the one inside the
                // mandate.
                res.ProviderOrderID = response.TransactionId ?? response.Mandate?.TransactionId;
                if (response.Mandate != null)
                    res.Mandates = new List<MBWayMandate> { ToMBWayMandate(response.Mandate) };
            }
            return res;
        }

        public MBWayMandateRequestResultObject InquiryMBWayMandate(MBWayMandateRequestObject request)
        {
            // The transaction id is preferred over the mandate id in the path. If both are null,
            // the path becomes ".../mbway-mandates//inquiry".
            var response = Request<MandateInquiryResponse>("POST", MandatesUrl(request.RequestUrl) + "/" + (request.TransactionId ?? request.MandateId) + "/inquiry", request.AuthorizationHeader, request.ApiKey, new MandateInquiryRequest());
            // A "000" reply without a mandate gives Success false with no ErrorMessage.
            var res = new MBWayMandateRequestResultObject { Success = IsOk(response) && response.Mandate != null, ErrorMessage = IsOk(response) ? null : ErrorOf(response) };
            if (res.Success)
            {
                res.MandateId = response.Mandate.MandateId;
                res.ProviderOrderID = response.Mandate.TransactionId;
                res.Mandates = new List<MBWayMandate> { ToMBWayMandate(response.Mandate) };
            }
            return res;
        }

        public MBWayMandateRequestResultObject ListMBWayMandates(MBWayMandateRequestObject request)
        {
            // Mandates are mapped whatever the status code. A null reply gives a null list.
            var response = Request<MandateListResponse>("POST", MandatesUrl(request.RequestUrl) + "/list", request.AuthorizationHeader, request.ApiKey, new MandateListRequest());
            return new MBWayMandateRequestResultObject
            {
                Success = IsOk(response),
                ErrorMessage = IsOk(response) ? null : ErrorOf(response),
                Mandates = response?.Mandates?.Select(ToMBWayMandate).ToList()
            };
        }

        public MBWayMandateRequestResultObject CancelMBWayMandate(MBWayMandateRequestObject request)
        {
            // The returned MandateId echoes this id, which may be the transaction id rather than
            // the mandate id.
            string id = request.TransactionId ?? request.MandateId;
            var response = Request<MandateCancelResponse>("POST", MandatesUrl(request.RequestUrl) + "/" + id + "/cancel", request.AuthorizationHeader, request.ApiKey, new MandateCancelRequest { Merchant = Merchant(request.EntityID, request.OrderID, null) });
            return new MBWayMandateRequestResultObject { Success = IsOk(response), MandateId = id, ErrorMessage = IsOk(response) ? null : ErrorOf(response) };
        }

        #endregion

        #region Notifications

        /// <summary>
        /// Decrypts the webhook (base64 body, secret, IV and tag) into the gateway's Notification.
        /// </summary>
        public static Notification ReadNotification(string body, string secret, string iv, string authTag, ref string decrypt)
        {
            // All four inputs are base64, and bad base64 throws FormatException. decrypt is
            // written before the JSON parse, so the caller keeps the plain text even when that
            // parse throws.
            decrypt = NotificationDecryption.Decrypt(Convert.FromBase64String(secret), Convert.FromBase64String(iv), Convert.FromBase64String(body), Convert.FromBase64String(authTag));
            return JsonConvert.DeserializeObject<Notification>(decrypt);
        }

        public MBNotificationResultObject HandleNotification(MBNotificationObject request)
        {
            // withMandate is false for MB and true for MB WAY, so only the MB WAY result gets the
            // mandate fields.
            return HandleNotification<MBNotificationResultObject>(request.Body, request.Secret, request.InitializationVector, request.AuthenticationTag, request.Entity, false);
        }

        public MBWayNotificationResultObject HandleNotification(MBWayNotificationObject request)
        {
            return HandleNotification<MBWayNotificationResultObject>(request.Body, request.Secret, request.InitializationVector, request.AuthenticationTag, request.Entity, true);
        }

        /// <summary>
        /// The webhook into the MB or MB WAY notification result (same fields); only the MB WAY one takes the mandate.
        /// </summary>
        private static TResult HandleNotification<TResult>(string body, string secret, string iv, string authTag, string entity, bool withMandate) where TResult : new()
        {
            // decrypt lives outside the try, so Decrypt is filled even when parsing fails.
            dynamic res = new TResult();
            string decrypt = null;
            try
            {
                var notification = ReadNotification(body, secret, iv, authTag, ref decrypt);
                // The decrypted text is parsed twice: once into the typed Notification and once
                // into a raw dictionary.
                res.JSONResult = JsonConvert.DeserializeObject<Dictionary<string, object>>(decrypt);
                res.NotificationID = notification.NotificationID;
                res.ProviderOrderID = notification.TransactionID;
                res.OrderID = notification.Merchant?.MerchantTransactionId;
                res.PaymentMethod = notification.PaymentMethod;
                res.PaymentType = notification.PaymentType;
                res.Status = notification.PaymentStatus;
                res.Value = notification.Amount?.Value ?? 0;
                // Entity echoes the caller's value; it isn't read from the webhook.
                res.Entity = entity;
                if (withMandate && notification.Mandate != null)
                {
                    res.MandateId = notification.Mandate.MandateId;
                    res.MandateStatus = notification.Mandate.MandateStatus;
                    res.AliasMBWay = notification.Mandate.AliasMBWAY;
                    res.MandateExpiration = DateTime.TryParse(notification.Mandate.MandateExpirationDate, out DateTime expiration) ? expiration : (DateTime?)null;
                }
                // IsHandled means the webhook was read, not that it was paid. A declined payment
                // therefore gives IsHandled true and Success false. On an exception, IsHandled
                // keeps the result type's default.
                res.IsHandled = true;
                res.Success = notification.PaymentStatus == PaymentStatus.Success;
            }
            catch (Exception ex)
            {
                res.exception = ex;
            }
            res.Decrypt = decrypt;
            return (TResult)res;
        }

        #endregion

        #region Visa

        public VisaRequestResultObject GetVisaRequest(VisaRequestObject request)
        {
            // Card tokenisation is asked for only when both IsReccuring and RecurringVisa are
            // true. A card checkout passes no payment reference or mandate.
            var checkout = Checkout(request.RequestUrl, request.AuthorizationHeader, request.ApiKey, request.EntityID, request.OrderID, request.OrderDescription, request.Amount,
                new[] { request.OperationType ?? PaymentMethod.Card }, null, Customer(request.CustomerName, request.CustomerEmail), null,
                request.IsReccuring && request.RecurringVisa ? new Tokenisation { TokenisationRequest = new TokenisationRequest { TokeniseCard = true } } : null);
            // A null checkout reply leaves the id, signature and form context null, with Success
            // false. ProviderUrl echoes the request's CheckoutUrl.
            return new VisaRequestResultObject
            {
                Success = IsOk(checkout),
                CheckoutId = checkout?.TransactionID,
                TransactionSignature = checkout?.TransactionSignature,
                FormContext = checkout?.FormContext,
                ProviderUrl = request.CheckoutUrl,
                ErrorMessage = IsOk(checkout) ? null : ErrorOf(checkout)
            };
        }

        public VisaOperationstatusResultObject GetVisaOperationStatus(VisaOperationstatusObject request)
        {
            // The checkout id serves as the transaction id for the status read.
            var status = Status(request.RequestUrl, request.AuthorizationHeader, request.ApiKey, request.CheckoutId);
            var res = new VisaOperationstatusResultObject { Status = status?.PaymentStatus, Token = status?.Token?.Value };
            res.Success = res.Status == PaymentStatus.Success;
            // If the status call succeeded but the payment did not, ErrorMessage is the payment
            // status text itself. Otherwise it is the gateway's error.
            if (!res.Success)
                res.ErrorMessage = IsOk(status) ? res.Status : ErrorOf(status);
            return res;
        }

        #endregion
    }
}
