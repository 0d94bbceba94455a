/*
 * Fax contact: a countryCallingCodeId reference, phoneNumber and extension strings, and a
 * preferentialFax flag.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    class FaxContactClientDTO
    {
        public int countryCallingCodeId { get; set; }
        public string extension { get; set; }
        public string phoneNumber { get; set; }
        public bool preferentialFax { get; set; }
    }
}
