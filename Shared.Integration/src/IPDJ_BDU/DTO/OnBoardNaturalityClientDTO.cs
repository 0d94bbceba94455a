/*
 * Birthplace given by coordinates: birthPlace text and decimal latitude and longitude, each paired
 * with an IPDJ_BDULatitudeAxis or IPDJ_BDULongitudeAxis value.
 */
using Shared.Integration.IPDJ_BDU.Enums;

namespace Shared.Integration.IPDJ_BDU.DTO
{
    class OnBoardNaturalityClientDTO
    {
        public string birthPlace { get; set; }
        public decimal latitude { get; set; }
        public IPDJ_BDULatitudeAxis latitudeAxis { get; set; }
        public decimal longitude { get; set; }
        public IPDJ_BDULongitudeAxis longitudeAxis { get; set; }
    }
}
