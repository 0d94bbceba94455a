/*
 * Data contract for an update entry: a string Id, an optional Date and a Link string.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Update
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Link { get; set; }
    }
}
