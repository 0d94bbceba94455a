// Stand-in for Shared.SSO.SSOInterfaces: a single sign-on provider carries its name and the
// parameters (Url, Username, Password, Hash and int_parametros' pairs) it is configured with.
using System.Collections.Generic;

namespace Shared.SSO.SSOInterfaces
{
    public interface ISSO
    {
        string Provider { get; set; }

        Dictionary<string, string> ProviderParameters { get; set; }
    }
}

namespace Shared.SSO.SSOInterfaces.SSO
{
    /// <summary>
    /// Plain stand-in for the Technogym sign-in provider: it keeps its configuration and reaches no service.
    /// </summary>
    public class SSOTechnogym : ISSO
    {
        public string Provider { get; set; }

        public Dictionary<string, string> ProviderParameters { get; set; }
    }
}
