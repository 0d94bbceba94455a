/*
 * Describes one offline access-control import: an id, a file path, its record count, an import
 * time, and the record list held as one string.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AccessControlOffline
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public int NumberOfRecords { get; set; }
        [DataMember]
        public int ImportFileTime { get; set; }
        [DataMember]
        public string AccessControlOfflineList { get; set; }
    }
}
