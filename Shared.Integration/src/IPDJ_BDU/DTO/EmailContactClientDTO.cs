/*
 * Email address plus a preferentialEmail flag; the integrator fetches these as a list for each
 * person.
 */
namespace Shared.Integration.IPDJ_BDU.DTO
{
    public class EmailContactClientDTO
    {
        public string email { get; set; }
        public bool preferentialEmail { get; set; }
    }
}
