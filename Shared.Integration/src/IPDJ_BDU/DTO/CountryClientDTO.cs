/*
 * Country record with id, active flag, alpha2Code and alpha3Code, a numericCode held as a string,
 * flag, name, portugueseName and region. The entity integrator fetches one per person.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    public class CountryClientDTO
    {
        public bool active { get; set; }
        public string alpha2Code { get; set; }
        public string alpha3Code { get; set; }
        public string flag { get; set; }
        public int id { get; set; }
        public string name { get; set; }
        public string numericCode { get; set; }
        public string portugueseName { get; set; }
        public string region { get; set; }
    }
}
