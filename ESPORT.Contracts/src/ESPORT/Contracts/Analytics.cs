/*
 * Traffic-source details with a Uri and a Language, which ProspectForm carries as AnalyticalData.
 * Every member is a string that stays null when absent.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Analytics
    {
        [DataMember]
        public string Uri { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public string Medium { get; set; }

        [DataMember]
        public string Campaign { get; set; }

        [DataMember]
        public string Term { get; set; }

        [DataMember]
        public string Content { get; set; }

        [DataMember]
        public string Language { get; set; }
    }
}
