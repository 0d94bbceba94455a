/*
 * JSON model of a postal address: two street lines, city, postcode and country, all plain strings
 * with no validation or formatting here; null parts are left out when serialized.
 */
using Newtonsoft.Json;

namespace Shared.Pagamentos.SIBS.SPG
{
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class Address
    {
        [JsonProperty(PropertyName = "street1")]
        public string Street1 { get; set; }
        [JsonProperty(PropertyName = "street2")]
        public string Street2 { get; set; }
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }
        [JsonProperty(PropertyName = "postcode")]
        public string Postcode { get; set; }
        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

    }
    
}
