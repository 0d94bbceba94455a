/*
 * Maps a token endpoint's JSON reply through Newtonsoft attributes: access_token, token_type,
 * expires_in and userName become ordinary properties.
 */
using Newtonsoft.Json;
using System;

namespace ESPORT.Data.Token
{
    public class OwinToken
    {
        [JsonProperty(PropertyName = "access_token")]
        public string AccessToken { get; set; }

        [JsonProperty(PropertyName = "token_type")]
        public string TokenType { get; set; }

        [JsonProperty(PropertyName = "expires_in")]
        public int ExpiresIn { get; set; }

        [JsonProperty(PropertyName = "userName")]
        public string UserName { get; set; }

        /// <summary>
        /// The dot-prefixed keys .issued and .expires are read into DateTime values by Newtonsoft
        /// during deserialization.
        /// </summary>
        [JsonProperty(PropertyName = ".issued")]
        public DateTime Issued { get; set; }

        [JsonProperty(PropertyName = ".expires")]
        public DateTime Expires { get; set; }

    }
}
