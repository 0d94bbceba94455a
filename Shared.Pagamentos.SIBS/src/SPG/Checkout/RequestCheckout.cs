/*
 * Body of a checkout request. Only properties with attributes are written, and null ones are
 * dropped, so a caller sets just the sections it needs, such as recurringTransaction,
 * merchantInitiatedTransaction, tokenisation or mandate.
 */
using Newtonsoft.Json;
namespace Shared.Pagamentos.SIBS.SPG.Checkout
{
    using Recurring;
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling=NullValueHandling.Ignore)]
    public class RequestCheckout
    {
        [JsonProperty(PropertyName="merchant")]
        public Merchant Merchant { get; set; }
        [JsonProperty(PropertyName = "transaction")]
        public Transaction Transaction { get; set; }
        [JsonProperty(PropertyName = "customer")]
        public Customer Customer { get; set; }
        [JsonProperty(PropertyName = "recurringTransaction")]
        public RecurringTransactionInput RecurringTransaction { get; set; }
        [JsonProperty(PropertyName = "merchantInitiatedTransaction")]
        public MerchantTransaction MerchantInitiatedTransaction { get; set; }
        [JsonProperty(PropertyName = "tokenisation")]
        public Tokenisation Tokenisation { get; set; }
        /// <summary>
        /// The fully qualified global name ties this property to the Mandate type in the Recurring
        /// namespace.
        /// </summary>
        [JsonProperty(PropertyName = "mandate")]
        public global::Shared.Pagamentos.SIBS.SPG.Recurring.Mandate Mandate { get; set; }
    }
}
