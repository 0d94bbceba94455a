/*
 * Data contract reporting one device's state by Id and Name, with a Working flag and an Error
 * string.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class DeviceStatus
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool Working { get; set; }
        [DataMember]
        public string Error { get; set; }
    }
}
