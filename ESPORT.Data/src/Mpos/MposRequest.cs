using ESPORT.Contracts;
using Newtonsoft.Json;

namespace ESPORT.Data.Mpos
{
    /// <summary>
    /// Represents a request to the Mpos asset function.
    /// </summary>
    public class MposRequest
    {
        #region Public attributes

        /// <summary>
        /// Serialized under the lowercase name "id" rather than the property name.
        /// </summary>
        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        /// <summary>
        /// Serialized under the lowercase name "parameters".
        /// </summary>
        [JsonProperty(PropertyName = "parameters")]
        public MposTraceInputParameters Parameters { get; set; }

        #endregion
    }
}
