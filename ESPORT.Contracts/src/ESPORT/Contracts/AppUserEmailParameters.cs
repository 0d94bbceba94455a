/*
 * Request contract that pairs a UserId with a Subject, Body and Token on top of the shared
 * GeneralInputParameters members; all four are plain strings and are not checked here.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class AppUserEmailParameters : GeneralInputParameters
    {
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Body { get; set; }

        [DataMember]
        public string Token { get; set; }
    }
}
