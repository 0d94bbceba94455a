/*
 * Person record returned by the email and nif lookups. The integrator keys every follow-up query
 * on userHashCode and resolves the country from portugueseNaturalityLocalityId. Names and
 * dateOfBirth are strings, while civil status and sex are enums.
 */
using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.IPDJ_BDU.DTO
{
    public class PersonClientDTO
    {
        public IPDJ_BDUCivilStatus civilStatus { get; set; }
        public string dateOfBirth { get; set; }
        public string firstName { get; set; }
        public bool foreignNaturalityId { get; set; }
        public string lastName { get; set; }
        public int nationalityId { get; set; }
        public bool onBoardNaturalityId { get; set; }
        public int placeOfBirthId { get; set; }
        public int portugueseNaturalityLocalityId { get; set; }
        public IPDJ_BDUSex sex { get; set; }
        public string userHashCode { get; set; }
    }
}
