using ESPORT.Contracts;
using Newtonsoft.Json;

namespace ESPORT.Data.Mpos
{
    /// <summary>
    /// Represents a response to the Card by poin of sale
    /// </summary>
    public class MposResponse : BaseResponse
    {
        /// <summary>
        /// Serialized under the JSON name "request", not "Result"; null when no value is set.
        /// </summary>
        [JsonProperty(PropertyName = "request")]
        public int? Result { get; set; }
    }
}
