using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    /// <summary>
    /// FamilyMember Member Relationships
    /// </summary>
    [DataContract]
    public class FamilyMemberRelationships
    {
        /// <summary>
        /// Id of the relationship
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Relationship perspective of family head
        /// </summary>
        [DataMember]
        public string FamilyHeadRelationshipName { get; set; }

        /// <summary>
        /// Relationship perspective of family member
        /// </summary>
        [DataMember]
        public string FamilyMemberRelationshipName { get; set; }
    }
}
