namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Short person row: hashcode, name and nif, all strings.
    /// </summary>
    class PersonListDTO
    {
        public string hashcode { get; set; }
        public string name { get; set; }
        public string nif { get; set; }
    }
}
