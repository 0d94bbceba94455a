/*
 * Adds a single ProId string to the shared GeneralInputParameters members.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ThemeInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string ProId { get; set; }
    }
}
