/*
 * Describes one access-control server: a string Id alongside an int Identity, a name, addresses,
 * last-run and registration times, and a three-state Status.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AccessControlServer
    {
        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public int Identity { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string IPV4 { get; set; }
        [DataMember]
        public string IPV6 { get; set; }
        /// <summary>
        /// LastRun and RegisterDate are non-nullable DateTime, so an unset value serializes as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastRun { get; set; }
        [DataMember]
        public DateTime RegisterDate { get; set; }
        [DataMember]
        public Nullable<bool> Status { get; set; }
    }
}
