namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Legal nature code record: an integer id with code and description strings.
    /// </summary>
    class LegalNatureCodeClientDTO
    {
        public string code { get; set; }
        public string description { get; set; }
        public int id { get; set; }
    }
}
