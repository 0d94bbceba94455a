/*
 * JSON shapes for a back-office operation. The request nests a TransactionInput, which can point
 * back at an earlier transaction by id and datetime through OriginalTransaction. The response
 * exposes its status through IReturnStatus. Only properties marked with JsonProperty are
 * serialized, and null properties are left out, so parts that are not set never reach the payload.
 */
using Newtonsoft.Json;

namespace Shared.Pagamentos.SIBS.SPG.Cancel
{
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class BackOfficeRequest
    {
        [JsonProperty(PropertyName = "merchant")]
        public Merchant Merchant { get; set; }
        [JsonProperty(PropertyName = "customer")]
        public Customer Customer { get; set; }
        [JsonProperty(PropertyName = "transaction")]
        public TransactionInput Transaction { get; set; }
        [JsonProperty(PropertyName = "retry")]
        public Retry Retry { get; set; }
    }

    /// <summary>
    /// Implements IReturnStatus, so code that only needs the returnStatus block can read it here
    /// the same way it does from ReturnCheckout.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class BackOfficeResponse : IReturnStatus
    {
        [JsonProperty(PropertyName = "merchant")]
        public Merchant Merchant { get; set; }
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
        [JsonProperty(PropertyName = "transactionID")]
        public string TransactionID { get; set; }
        [JsonProperty(PropertyName = "amount")]
        public Amount Amount { get; set; }
        /// <summary>
        /// Kept as a raw string. No date parsing or format check happens on this side.
        /// </summary>
        [JsonProperty(PropertyName = "transactionTimestamp")]
        public string TransactionTimestamp { get; set; }
        [JsonProperty(PropertyName = "transactionRecipientId")]
        public string TransactionRecipientId { get; set; }
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }
        /// <summary>
        /// Plain text, with no enum or validation applied, so any value sent in the JSON is
        /// accepted unchanged.
        /// </summary>
        [JsonProperty(PropertyName = "paymentStatus")]
        public string PaymentStatus { get; set; }
    }

    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class OriginalTransaction
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        /// <summary>
        /// The datetime is sent exactly as set, so the caller owns its format.
        /// </summary>
        [JsonProperty(PropertyName = "datetime")]
        public string Datetime { get; set; }
    }
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TransactionInput
    {
        [JsonProperty(PropertyName = "amount")]
        public Amount Amount { get; set; }
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
        [JsonProperty(PropertyName = "transactionTimestamp")]
        public string TransactionTimestamp { get; set; }
        /// <summary>
        /// When left null, this member is left out of the JSON entirely.
        /// </summary>
        [JsonProperty(PropertyName = "originalTransaction")]
        public OriginalTransaction OriginalTransaction { get; set; }


    }
}
