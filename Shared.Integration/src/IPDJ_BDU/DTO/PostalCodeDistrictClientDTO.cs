namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Postal code district record: an integer id with code and description strings.
    /// </summary>
    class PostalCodeDistrictClientDTO
    {
        public string code { get; set; }
        public string description { get; set; }
        public int id { get; set; }
    }
}
