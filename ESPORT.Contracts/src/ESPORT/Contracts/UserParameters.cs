/*
 * Request contracts extending GeneralInputParameters: one adds a mail type and security code for
 * sending a user email, the other an optional HomId.
 */
using System;
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class UserSendMailInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string UserMailType { get; set; }

        [DataMember]
        public string SecurityCode { get; set; }
    }

    [DataContract]
    public class UserClassInfoInputParameters : GeneralInputParameters
    {
        [DataMember]
        public Guid? HomId { get; set; }
    }
}
