/*
 * Serializable staff record. Identity, profession, contact and image fields are flat data members,
 * and the Center the staff member belongs to is serialized as a nested object.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class Staff
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Profession { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Facebook { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public Center Center { get; set; }
    }
}
