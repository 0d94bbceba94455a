using System.Collections.Generic;
using ESPORT.Contracts;

namespace ESPORT.Data.Family
{
    /// <summary>
    /// Represents a family response.
    /// </summary>
    public class FamilyResponse : BaseResponse
    {
        /// <summary>
        /// List of family members of the member in order to get
        /// the shared account control
        /// </summary>
        public IEnumerable<FamilyMember> Family { get; set; }

        /// <summary>
        /// List of family members for member finance.
        /// </summary>
        public IEnumerable<FamilyMemberRelationships> Relationships { get; set; }
    }
}
