/*
 * JSON model of a money amount whose currency is fixed at EUR.
 */
using Newtonsoft.Json;

namespace Shared.Pagamentos.SIBS.SPG
{
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Amount
    {
        [JsonProperty(PropertyName = "value")]
        public decimal Value { get; set; }
        /// <summary>
        /// Get-only, with no setter, so any currency value in incoming JSON is ignored on read.
        /// </summary>
        [JsonProperty(PropertyName = "currency")]
        public string Currency { get { return "EUR"; } }

    }
    
}
