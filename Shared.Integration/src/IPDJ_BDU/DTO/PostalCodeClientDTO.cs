namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Postal code record embedded in PortugueseAddressClientDTO. It keeps codeNumber and
    /// codeExtension as separate strings, and has artery code, type, title, designation and
    /// information with first and second prepositions. The rest is doorNumber, localityCode,
    /// localityName, sectionDescription, customer and description, with an integer id and countyId.
    /// </summary>
    public class PostalCodeClientDTO
    {
        public string arteryCode { get; set; }
        public string arteryDesignation { get; set; }
        public string arteryInformation { get; set; }
        public string arteryTitle { get; set; }
        public string arteryType { get; set; }
        public string codeExtension { get; set; }
        public string codeNumber { get; set; }
        public int countyId { get; set; }
        public string customer { get; set; }
        public string description { get; set; }
        public string doorNumber { get; set; }
        public string firstPreposition { get; set; }
        public int id { get; set; }
        public string localityCode { get; set; }
        public string localityName { get; set; }
        public string secondPreposition { get; set; }
        public string sectionDescription { get; set; }
    }
}
