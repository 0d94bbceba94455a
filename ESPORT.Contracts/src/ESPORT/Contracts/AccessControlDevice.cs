/*
 * Carries the settings of one access-control device as a data contract. These cover network
 * address and port, serial line parameters, relay and display settings, passback, and a set of
 * feature flags. Every property is a [DataMember], so DataContractSerializer writes and reads each
 * one. The class has no logic, defaults or validation.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AccessControlDevice
    {
        /// <summary>
        /// Id is a non-nullable int, so a device built in code without setting it serializes as 0.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Port { get; set; }
        /// <summary>
        /// IPV4 and IPV6 are plain strings with no format check here, and either may be null.
        /// </summary>
        [DataMember]
        public string IPV4 { get; set; }
        [DataMember]
        public string IPV6 { get; set; }
        [DataMember]
        public string Parameters { get; set; }
        /// <summary>
        /// The Nullable&lt;bool&gt; members here are three-state: null serializes as a nil element
        /// distinct from false, so readers must decide what null means.
        /// </summary>
        [DataMember]
        public Nullable<bool> Status { get; set; }
        /// <summary>
        /// ScaIdentity is an int and ScaId a string; nothing in this class ties one to the other.
        /// </summary>
        [DataMember]
        public int ScaIdentity { get; set; }
        [DataMember]
        public string ScaId { get; set; }
        [DataMember]
        public string CenterId { get; set; }
        [DataMember]
        public int DisplayModelId { get; set; }
        [DataMember]
        public Nullable<bool> AccessControl { get; set; }
        [DataMember]
        public Nullable<bool> AssignCardId { get; set; }
        [DataMember]
        public Nullable<bool> Deliveries { get; set; }
        [DataMember]
        public Nullable<int> Display { get; set; }
        [DataMember]
        public Nullable<int> ExternalRele { get; set; }
        [DataMember]
        public Nullable<int> Rele { get; set; }
        [DataMember]
        public Nullable<int> Rele2 { get; set; }
        [DataMember]
        public string ReleType { get; set; }
        [DataMember]
        public Nullable<int> ReleTime { get; set; }
        /// <summary>
        /// NPassback is a short?, the same type as AccessControlMovement.PassBackNumber, so a value
        /// copies across without conversion.
        /// </summary>
        [DataMember]
        public Nullable<short> NPassback { get; set; }
        [DataMember]
        public string Way { get; set; }
        [DataMember]
        public Nullable<bool> ValidatePassback { get; set; }
        [DataMember]
        public Nullable<bool> HumanResourcesControl { get; set; }
        [DataMember]
        public Nullable<bool> ParkingDevice { get; set; }
        [DataMember]
        public Nullable<bool> ForgotCard { get; set; }
        [DataMember]
        public Nullable<int> ModelId { get; set; }
        [DataMember]
        public string ModelDescription { get; set; }
        /// <summary>
        /// Baudrate, Databits and StopBits are int? while Parity is a string, so the serial
        /// settings travel unchecked and may be partly null.
        /// </summary>
        [DataMember]
        public Nullable<int> Baudrate { get; set; }
        [DataMember]
        public string Parity { get; set; }
        [DataMember]
        public Nullable<int> Databits { get; set; }
        [DataMember]
        public Nullable<int> StopBits { get; set; }

        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public Nullable<bool> Visible { get; set; }
        [DataMember]
        public string ReadingRules { get; set; }

        /// <summary>
        /// The property name is also the serialized member name, so renaming it changes the wire
        /// name unless the DataMember is given a Name.
        /// </summary>
        [DataMember]
        public Nullable<int> CitizenCardRederNumber { get; set; }
    }
}
