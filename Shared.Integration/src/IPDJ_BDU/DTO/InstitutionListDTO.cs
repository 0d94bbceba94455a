namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Short institution row: an integer id with name and nif strings.
    /// </summary>
    class InstitutionListDTO
    {
        public int id { get; set; }
        public string name { get; set; }
        public string nif { get; set; }
    }
}
