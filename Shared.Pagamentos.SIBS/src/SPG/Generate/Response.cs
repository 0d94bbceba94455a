/*
 * JSON models for the result of a generate call. The response carries the return status,
 * transaction ID, merchant, payment type and status, an optional ActionResponse with a URL and
 * parameters, and a PaymentReference that describes the issued reference, its entity, amount,
 * status and expiry.
 */
using Newtonsoft.Json;

namespace Shared.Pagamentos.SIBS.SPG.Generate
{
    /// <summary>
    /// Entity and PaymentEntity are separate JSON keys, and both are kept as strings. ExpireDate is
    /// stored as received and is not parsed.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class PaymentReference
    {
        [JsonProperty(PropertyName = "reference")]
        public string Reference { get; set; }

        [JsonProperty(PropertyName = "entity")]
        public string Entity { get; set; }

        [JsonProperty(PropertyName = "paymentEntity")]
        public string PaymentEntity { get; set; }

        [JsonProperty(PropertyName = "amount")]
        public Amount Amount { get; set; }

        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }
        [JsonProperty(PropertyName = "expireDate")]
        public string ExpireDate { get; set; }
        
    }
   
    /// <summary>
    /// Implements IReturnStatus like the other response classes, so the ReturnStatus property is
    /// where the outcome is read.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ResponseGenerate : IReturnStatus
    {
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
        [JsonProperty(PropertyName = "transactionID")]
        public string TransactionID { get; set; }

        [JsonProperty(PropertyName = "merchant")]
        public Merchant Merchant { get; set; }

        [JsonProperty(PropertyName = "paymentType")]
        public string PaymentType { get; set; }

        [JsonProperty(PropertyName = "paymentReference")]
        public PaymentReference PaymentReference { get; set; }
        [JsonProperty(PropertyName = "actionResponse")]
        public ActionResponse ActionResponse { get; set; }

        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }

        [JsonProperty(PropertyName = "paymentStatus")]
        public string PaymentStatus { get; set; }
    }

}
