/*
 * A token plus its expiry, kept as an unparsed string rather than a DateTime.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AuthToken
    {
        [DataMember]
        public string Token { get; set; }

        [DataMember]
        public string ExpiresOn { get; set; }
    }
}
