/*
 * Checkout response read from JSON. Because it implements IReturnStatus, status handling can treat
 * it like BackOfficeResponse.
 */
using Newtonsoft.Json;

namespace Shared.Pagamentos.SIBS.SPG.Checkout
{
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ReturnCheckout : IReturnStatus
    {
        [JsonProperty(PropertyName = "returnStatus")]
        public ReturnStatus ReturnStatus { get; set; }
        [JsonProperty(PropertyName = "transactionID")]
        public string TransactionID { get; set; }
        [JsonProperty(PropertyName = "transactionSignature")]
        public string TransactionSignature { get; set; }
        [JsonProperty(PropertyName = "merchant")]
        public Merchant Merchant { get; set; }
        /// <summary>
        /// These arrays stay null when the JSON lacks them, so readers must check for null before
        /// iterating.
        /// </summary>
        [JsonProperty(PropertyName = "paymentMethodList")]
        public string[] PaymentMethodList { get; set; }
        [JsonProperty(PropertyName = "tokenList")]
        public Token[] TokenList { get; set; }
        /// <summary>
        /// Held as an opaque string and not interpreted in this class.
        /// </summary>
        [JsonProperty(PropertyName = "formContext")]
        public string FormContext { get; set; }
        [JsonProperty(PropertyName = "execution")]
        public Execution Execution { get; set; }

    }
}
