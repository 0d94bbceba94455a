/*
 * The register request carries the caller's ILogger alongside an Id and a RegisterForm, and the
 * response returns a RegisterForm.
 */
using ESPORT.Contracts;
using Shared.Utils.Interfaces;

namespace ESPORT.Data.Register
{
    public class RegisterRequest
    {
        public string Id { get; set; }
        public ILogger Logger { get; set; }
        public RegisterForm Parameters { get; set; }
    }
    public class RegisterResponse : BaseResponse
    {
        public RegisterForm Register { get; set; }

    }
}
