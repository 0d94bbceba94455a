using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// Portal Segment
    /// </summary>
    [DataContract]
    public class Segment
    {
        /// <summary>
        /// Id of the Segment
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Entity type
        /// </summary>
        [DataMember]
        public string EntityType { get; set; }

        /// <summary>
        /// True if is self-service
        /// </summary>
        [DataMember]
        public bool SelfService { get; set; }

        /// <summary>
        /// True if proof is required
        /// </summary>
        [DataMember]
        public bool RequiresProof { get; set; }
    }
}
