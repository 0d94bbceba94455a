/*
 * Token request contract that, unlike most contracts here, does not extend GeneralInputParameters,
 * so its Language is kept exactly as sent, with no culture normalization.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AppUserTokenParameters
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public SecurityTokens Token { get; set; }

        [DataMember]
        public string Language { get; set; }
    }
}
