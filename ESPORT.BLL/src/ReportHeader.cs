/*
 * Describes a report header's text, font, size and colour. Newtonsoft.Json maps each property to
 * the lowercase key in its JsonProperty attribute, for example FontSize to "size".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization.Json;

namespace ESPORT.BLL
{
    public class ReportHeader
    {
        #region Json properties

        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("font")]
        public string FontFamilyType { get; set; }

        [JsonProperty("size")]
        public float FontSize { get; set; }

        [JsonProperty("color")]
        public string ColorHexCode { get; set; }

        #endregion Json properties

    }
}
