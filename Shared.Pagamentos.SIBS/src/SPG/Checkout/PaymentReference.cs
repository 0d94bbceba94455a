/*
 * Reference data holding an entity, an amount range from MinAmount to MaxAmount, and a validity
 * window from InitialDatetime to FinalDatetime. Members that are null are omitted when serialized.
 */
using Newtonsoft.Json;

namespace Shared.Pagamentos.SIBS.SPG.Checkout
{ 
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class PaymentReference
    {
        [JsonProperty(PropertyName = "entity")]
        public string Entity { get; set; }
        [JsonProperty(PropertyName = "minAmount")]
        public Amount MinAmount { get; set; }
        [JsonProperty(PropertyName = "maxAmount")]
        public Amount MaxAmount { get; set; }
        /// <summary>
        /// Both datetimes are plain strings. No ordering between them is checked here.
        /// </summary>
        [JsonProperty(PropertyName = "initialDatetime")]
        public string InitialDatetime { get; set; }
        [JsonProperty(PropertyName = "finalDatetime")]
        public string FinalDatetime { get; set; }
    }

}
