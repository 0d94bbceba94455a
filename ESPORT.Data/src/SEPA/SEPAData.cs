/*
 * Wraps SEPA input parameters, and returns a SEPAInfo with the base outcome flags.
 */
using ESPORT.Contracts;

namespace ESPORT.Data.SEPA
{
    public class SEPARequest
    {
        public SEPAInputParameters Parameters { get; set; }
    }
    public class SEPAResponse : BaseResponse
    {
        public SEPAInfo Info { get; set; }

    }
}
