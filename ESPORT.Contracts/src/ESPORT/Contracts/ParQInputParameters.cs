/*
 * Carries the ParQ answers as a bool array, which is null when omitted.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class ParQInputParameters : GeneralInputParameters
    {
        [DataMember]
        public bool[] ParQ { get; set; }
    }
}
