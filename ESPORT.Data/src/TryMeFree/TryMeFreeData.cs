/*
 * The try-me-free request carries the caller's ILogger with the registration form, and the
 * response returns a form of the same type.
 */
using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.TryMeFree
{
    public class TryMeFreeRequest
    {
        public ILogger Logger { get; set; }
        public RegisterTryMeFreeForm Parameters { get; set; }
    }
    public class TryMeFreeResponse : BaseResponse
    {
        public RegisterTryMeFreeForm Form { get; set; }

    }
}
