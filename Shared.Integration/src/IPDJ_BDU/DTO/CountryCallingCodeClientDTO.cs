/*
 * Calling-code record: an integer callingCode plus its own id and a countryId.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    public class CountryCallingCodeClientDTO
    {
        public int callingCode { get; set; }
        public int countryId { get; set; }
        public int id { get; set; }
    }
}
