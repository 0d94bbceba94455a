/*
 * Carries an app version string, a portal URL and a timestamp as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class EsportAppConfig
    {
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string PortalUrl { get; set; }
        [DataMember]
        public DateTime Timestamp { get; set; }
    }
}
