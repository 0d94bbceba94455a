/*
 * JSON models for mandate operations (creation, cancellation, inquiry and listing) and for MBWay
 * purchases that can carry a mandate. Requests and responses come in pairs. Each response
 * implements IReturnStatus and holds Execution and ReturnStatus, along with its payload, such as a
 * Mandate or a list of mandates. The Mandate model is shared by these requests and responses and
 * by Checkout's Notification. The inquiry and list request classes declare no members.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Shared.Pagamentos.SIBS.SPG.Recurring
{
    /// <summary>
    /// All flags are nullable, so unset flags are left out instead of being sent as false.
    /// Identifiers, status and expiration date are raw strings that are never parsed here.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Mandate
    {
        [JsonProperty(PropertyName = "mandateId")]
        public string MandateId { get; set; }
        [JsonProperty(PropertyName = "mandateType")]
        public string MandateType { get; set; }

        [JsonProperty(PropertyName = "customerName")]
        public string CustomerName { get; set; }

        [JsonProperty(PropertyName = "mandateStatus")]
        public string MandateStatus { get; set; }

        [JsonProperty(PropertyName = "aliasMBWAY")]
        public string AliasMBWAY { get; set; }

        [JsonProperty(PropertyName = "mandateExpirationDate")]
        public string MandateExpirationDate { get; set; }

        [JsonProperty(PropertyName = "transactionId")]
        public string TransactionId { get; set; }

        /// <summary>
        /// MandateCreation and MandateCreationOnly are independent flags, and nothing here enforces
        /// any combination of them.
        /// </summary>
        [JsonProperty(PropertyName = "mandateCreation")]
        public bool? MandateCreation { get; set; }

        [JsonProperty(PropertyName = "mandateCreationOnly")]
        public bool? MandateCreationOnly { get; set; }
        [JsonProperty(PropertyName = "useMBWAYMandate")]
        public bool? UseMBWAYMandate { get; set; }
        
    }
    /// <summary>
    /// Sends only merchant data; the mandate being cancelled is not a field of this body.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MandateCancelRequest
    {
        [JsonProperty(PropertyName = "merchant")]
        public Merchant Merchant { get; set; }

    }
    /// <summary>
    /// The cancel result carries only Execution and ReturnStatus, with no mandate payload.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MandateCancelResponse : IReturnStatus
    {
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
    }

    
    /// <summary>
    /// Pairs the merchant with the Mandate to create.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MandateCreationRequest
    {
        [JsonProperty(PropertyName = "merchant")]
        public Merchant Merchant { get; set; }
        [JsonProperty(PropertyName = "mandate")]
        public Mandate Mandate { get; set; }

    }
    /// <summary>
    /// Returns the created Mandate and a transactionId next to the common status blocks.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MandateCreationResponse : IReturnStatus
    {
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
        [JsonProperty(PropertyName = "mandate")]
        public Mandate Mandate { get; set; }
        [JsonProperty(PropertyName = "transactionId")]
        public string TransactionId { get; set; }

    }

    /// <summary>
    /// Has no members, so with opt-in serialization it serializes as an empty JSON object.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MandateInquiryRequest
    {
    }
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MandateInquiryResponse : IReturnStatus
    {
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
        [JsonProperty(PropertyName = "mandate")]
        public Mandate Mandate { get; set; }

    }
    /// <summary>
    /// Has no members, so it serializes as an empty JSON object.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MandateListRequest
    {
    }
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MandateListResponse : IReturnStatus
    {
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
        /// <summary>
        /// Nullable, so a missing key reads as null, which is different from false.
        /// </summary>
        [JsonProperty(PropertyName = "moreElementsIndicator")]
        public bool? MoreElementsIndicator { get; set; }
        /// <summary>
        /// Typed as IEnumerable, which Newtonsoft fills with a list on read; it stays null when the
        /// key is missing.
        /// </summary>
        [JsonProperty(PropertyName = "mandates")]
        public IEnumerable<Mandate> Mandates { get; set; }

    }
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MBWayPurchaseRequest
    {
        /// <summary>
        /// Plain string; no format check on the phone number is made here.
        /// </summary>
        [JsonProperty(PropertyName = "customerPhone")]
        public string CustomerPhone { get; set; }
        [JsonProperty(PropertyName = "mandate")]
        public Mandate Mandate { get; set; }

    }
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MBWayPurchaseResponse : IReturnStatus
    {
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
        [JsonProperty(PropertyName = "transactionID")]
        public string TransactionID { get; set; }
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }
        [JsonProperty(PropertyName = "paymentStatus")]
        public string PaymentStatus { get; set; }

    }
}
