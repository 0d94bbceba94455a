namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Postal code county record: integer id and districtId, with code and description strings.
    /// </summary>
    class PostalCodeCountyClientDTO
    {
        public string code { get; set; }
        public string description { get; set; }
        public int districtId { get; set; }
        public int id { get; set; }
    }
}
