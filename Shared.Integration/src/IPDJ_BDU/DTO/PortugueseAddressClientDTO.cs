namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Portuguese address record with door, floor, side, site and functionalArea text, and decimal
    /// latitude and longitude. It also holds locality, postalLocality, localityObjectId,
    /// typeOfRoadId and two preferential flags, plus a postalCodeId alongside an embedded
    /// PostalCodeClientDTO. The integrator fetches one per person by userHashCode.
    /// </summary>
    public class PortugueseAddressClientDTO
    {
        public string door { get; set; }
        public string floor { get; set; }
        public string functionalArea { get; set; }
        public decimal latitude { get; set; }
        public string locality { get; set; }
        public int localityObjectId { get; set; }
        public decimal longitude { get; set; }
        public PostalCodeClientDTO postalCode { get; set; }
        public int postalCodeId { get; set; }
        public string postalLocality { get; set; }
        public bool preferential { get; set; }
        public bool preferentialPortugueseAddress { get; set; }
        public string side { get; set; }
        public string site { get; set; }
        public int typeOfRoadId { get; set; }
    }
}
