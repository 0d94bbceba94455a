using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Institution record with id, designation, corporateTaxpayerNumber and socialSecurityNumber as
    /// strings, and integer ids for economic activity code, typology and legal nature. It also
    /// holds an IPDJ_BDUInstitutionStatus, an isPublic flag and locationAuthority. The integrator
    /// translates one when no person matches, and both entity-function DTOs nest it.
    /// </summary>
    public class InstitutionClientDTO
    {
        public string corporateTaxpayerNumber { get; set; }
        public string designation { get; set; }
        public int economicActivityCodeId { get; set; }
        public int id { get; set; }
        public IPDJ_BDUInstitutionStatus institutionStatus { get; set; }
        public int institutionTypologyId { get; set; }
        public bool isPublic { get; set; }
        public int legalNatureCodeId { get; set; }
        public string locationAuthority { get; set; }
        public string socialSecurityNumber { get; set; }
    }
}
