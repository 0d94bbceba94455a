namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Institution-to-institution relationship type: id, name and active flag, EN and PT
    /// descriptions for both origin and destination, and an originAboveDestination flag.
    /// </summary>
    class InstitutionToInstitutionRelationshipTypeClientDTO
    {
        public bool active { get; set; }
        public string descriptionEN { get; set; }
        public string descriptionPT { get; set; }
        public string destinationDescriptionEN { get; set; }
        public string destinationDescriptionPT { get; set; }
        public int id { get; set; }
        public string name { get; set; }
        public bool originAboveDestination { get; set; }
    }
}
