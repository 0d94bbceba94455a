// Stand-in for Microsoft.AspNet.Identity.IdentityResult: the outcome of a user operation,
// successful or failed with its error messages, written as JSON by the web service (Succeeded, Errors).
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Microsoft.AspNet.Identity
{
    [DataContract]
    public class IdentityResult
    {
        private static readonly IdentityResult _success = new IdentityResult(true);

        public IdentityResult(params string[] errors) : this((IEnumerable<string>)errors)
        {
        }

        public IdentityResult(IEnumerable<string> errors)
        {
            Errors = (errors ?? new string[0]).ToList();
            Succeeded = false;
        }

        protected IdentityResult(bool success)
        {
            Succeeded = success;
            Errors = new string[0];
        }

        [DataMember]
        public bool Succeeded { get; private set; }

        [DataMember]
        public IEnumerable<string> Errors { get; private set; }

        public static IdentityResult Success
        {
            get { return _success; }
        }

        public static IdentityResult Failed(params string[] errors)
        {
            return new IdentityResult(errors);
        }
    }
}
