/*
 * Adds only a text Date to the shared GeneralInputParameters members.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class PortalSlidesInputParameters : GeneralInputParameters
    {
        [DataMember]
        public string Date { get; set; }
    }
}
