namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Institution typology record: id, name, active flag, and descriptionEN and descriptionPT
    /// texts.
    /// </summary>
    class InstitutionTypologyClientDTO
    {
        public bool active { get; set; }
        public string descriptionEN { get; set; }
        public string descriptionPT { get; set; }
        public int id { get; set; }
        public string name { get; set; }
    }
}
