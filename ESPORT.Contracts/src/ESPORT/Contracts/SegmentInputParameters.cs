/*
 * Adds one SelfService flag, false when omitted, to the shared GeneralInputParameters members.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class SegmentInputParameters : GeneralInputParameters
    {
        [DataMember]
        public bool SelfService { get; set; }
    }
}
