/*
 * Carries a postal code and a language in, and returns a locality string with the base outcome
 * flags.
 */
using ESPORT.Contracts;

namespace ESPORT.Data.Postal
{
    public class PostalRequest
    {
        public string Code { get; set; }
        public string Language { get; set; }

    }
    public class PostalResponse : BaseResponse
    {
        public string Locality { get; set; }

    }
}
