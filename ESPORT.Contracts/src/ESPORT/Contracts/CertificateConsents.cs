/*
 * Data contract pairing a sequence of ConsentField items with a Text string; Consents stays null
 * unless assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class CertificateConsents
    {
        [DataMember]
        public IEnumerable<ConsentField> Consents { get; set; }
        [DataMember]
        public string Text { get; set; }
    }
}
