namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Phone contact: a countryCallingCodeId reference, phoneNumber and extension strings, and a
    /// preferentialPhone flag.
    /// </summary>
    public class PhoneContactClientDTO
    {
        public int countryCallingCodeId { get; set; }
        public string extension { get; set; }
        public string phoneNumber { get; set; }
        public bool preferentialPhone { get; set; }
    }
}
