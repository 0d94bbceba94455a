/*
 * Foreign address record with address, city, locality, region and postalCode as text and an
 * integer countryId. It also has two flags, preferential and preferentialForeignAddress.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    class ForeignAddressClientDTO
    {
        public string address { get; set; }
        public string city { get; set; }
        public int countryId { get; set; }
        public string locality { get; set; }
        public string postalCode { get; set; }
        public bool preferential { get; set; }
        public bool preferentialForeignAddress { get; set; }
        public string region { get; set; }
    }
}
