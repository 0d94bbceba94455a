using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Identification number string tagged with an IPDJ_BDUCitizenIdentificationNumber kind; the
    /// integrator fetches these as a list per person.
    /// </summary>
    public class SectorIdentificationClientDTO
    {
        public IPDJ_BDUCitizenIdentificationNumber citizenIdentificationNumber { get; set; }
        public string identificationNumber { get; set; }
    }
}
