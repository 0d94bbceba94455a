namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Person-to-person relationship type: id and active flag, with descriptionEN/PT and
    /// destinationDescriptionEN/PT texts for both sides of the relation.
    /// </summary>
    class PersonToPersonRelationshipTypeClientDTO
    {
        public bool active { get; set; }
        public string descriptionEN { get; set; }
        public string descriptionPT { get; set; }
        public string destinationDescriptionEN { get; set; }
        public string destinationDescriptionPT { get; set; }
        public int id { get; set; }
    }
}
