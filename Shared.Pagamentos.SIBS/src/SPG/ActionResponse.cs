/*
 * JSON model of an action returned in a response: an id, a type and a Data object holding a URL
 * and a list of name/data parameters.
 */
using Newtonsoft.Json;
using System;

namespace Shared.Pagamentos.SIBS.SPG
{
    [JsonObject(MemberSerialization.OptIn, ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ActionResponse
    {
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }
        [JsonProperty(PropertyName = "data")]
        public Data Data { get; set; }

    }
    
}
