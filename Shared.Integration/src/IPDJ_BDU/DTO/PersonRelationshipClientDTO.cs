using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Person-to-person relationship: the related userHashCode, a relation type id, an
    /// IPDJ_BDUEntityFunctionStatus, and effectiveness start and end dates as strings.
    /// </summary>
    class PersonRelationshipClientDTO
    {
        public string effectivenessEndDate { get; set; }
        public string effectivenessStartDate { get; set; }
        public IPDJ_BDUEntityFunctionStatus entityFunctionStatus { get; set; }
        public int personToPersonRelationTypeId { get; set; }
        public string userHashCode { get; set; }
    }
}
