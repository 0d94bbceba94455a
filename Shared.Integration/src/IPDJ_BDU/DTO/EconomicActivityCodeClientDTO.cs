/*
 * Economic activity code record: integer id and levelNumber, plus code, designation and free-text
 * includes, alsoIncludes, exclusions and notes strings.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    class EconomicActivityCodeClientDTO
    {
        public string alsoIncludes { get; set; }
        public string code { get; set; }
        public string designation { get; set; }
        public string exclusions { get; set; }
        public int id { get; set; }
        public string includes { get; set; }
        public int levelNumber { get; set; }
        public string notes { get; set; }
    }
}
