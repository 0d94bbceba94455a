using System.Runtime.Serialization;

namespace RALNENOR.Contracts
{
    /// <summary>
    /// One answer per questionnaire item, matched by array position, so order matters.
    /// </summary>
    [DataContract]
    public class ParQInputParameters : GeneralInputParameters
    {
        [DataMember]
        public bool[] ParQ { get; set; }
    }
}
