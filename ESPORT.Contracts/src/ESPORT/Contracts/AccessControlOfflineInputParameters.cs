/*
 * Request contract that carries access-control movements as a single string, with nullable
 * Compress and ManualStart flags, on top of the shared GeneralInputParameters members.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AccessControlOfflineInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string AccessControlMovements { get; set; }

        [DataMember]
        public bool? Compress { get; set; }

        [DataMember]
        public bool? ManualStart { get; set; }
    }
}
