/*
 * Carries a UserPhoto and a Delete flag, false when omitted, on top of the shared members.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class UserPhotoInputParameters : GeneralInputParameters
    {
        [DataMember]
        public UserPhoto Photo { get; set; }

        [DataMember]
        public bool Delete { get; set; }
    }
}
