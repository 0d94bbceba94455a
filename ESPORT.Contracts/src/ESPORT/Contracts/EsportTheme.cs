/*
 * Carries an app theme: name, color strings, base64 image and logo strings, a TTL in hours, a
 * version, a portal URL, an auth app id and a timestamp.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class EsportTheme
    {
        [DataMember]
        public string AppName { get; set; }
        [DataMember]
        public string AccentColor { get; set; }
        [DataMember]
        public string ComplementColor { get; set; }
        [DataMember]
        public string BaseTextColor { get; set; }
        [DataMember]
        public string InverseTextColor { get; set; }
        [DataMember]
        public string ListViewSelectedItemBackgroundColor { get; set; }
        [DataMember]
        public string BackgroundImageMainB64 { get; set; }
        [DataMember]
        public string BackgroundImageSecondB64 { get; set; }
        [DataMember]
        public string LogoB64 { get; set; }
        /// <summary>
        /// TTLHours is a plain int with no range check, and 0 is also its unset value.
        /// </summary>
        [DataMember]
        public int TTLHours { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string PortalUrl { get; set; }
        [DataMember]
        public string MicrosoftAuthAppId { get; set; }
        [DataMember]
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// UseGradient is true only for objects built in code; DataContractSerializer skips
        /// initializers, so a payload without this member yields false.
        /// </summary>
        [DataMember]
        public bool UseGradient { get; set; } = true;
    }
}
