/*
 * Birthplace abroad: city, locality and region strings plus an integer countryId.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    class ForeignNaturalityClientDTO
    {
        public string city { get; set; }
        public int countryId { get; set; }
        public string locality { get; set; }
        public string region { get; set; }
    }
}
