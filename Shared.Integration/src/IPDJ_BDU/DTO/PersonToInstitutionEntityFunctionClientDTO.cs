using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// A person's function in an institution: a nested InstitutionClientDTO, the relation type as a
    /// plain int, a manager flag, an IPDJ_BDUEntityFunctionStatus, and effectiveness dates kept as
    /// strings.
    /// </summary>
    class PersonToInstitutionEntityFunctionClientDTO
    {
        public string effectivenessEndDate { get; set; }
        public string effectivenessStartDate { get; set; }
        public IPDJ_BDUEntityFunctionStatus entityFunctionStatus { get; set; }
        public InstitutionClientDTO institution { get; set; }
        public bool manager { get; set; }
        public int personToInstitutionRelationType { get; set; }
    }
}
