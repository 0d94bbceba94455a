namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Road type record: integer id and key, with abbreviation and description strings.
    /// </summary>
    class TypeOfRoadClientDTO
    {
        public string abbreviation { get; set; }
        public string description { get; set; }
        public int id { get; set; }
        public int key { get; set; }
    }
}
