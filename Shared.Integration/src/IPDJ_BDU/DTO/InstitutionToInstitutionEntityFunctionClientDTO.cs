using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Institution-to-institution function: a nested InstitutionClientDTO, a relation type id, an
    /// IPDJ_BDUEntityFunctionStatus, and effectiveness start and end dates kept as strings.
    /// </summary>
    class InstitutionToInstitutionEntityFunctionClientDTO
    {
        public string effectivenessEndDate { get; set; }
        public string effectivenessStartDate { get; set; }
        public IPDJ_BDUEntityFunctionStatus entityFunctionStatus { get; set; }
        public InstitutionClientDTO institution { get; set; }
        public int institutionToInstitutionRelationTypeId { get; set; }
    }
}
