using Shared.Integration.Lorriria.Adapters;

namespace Shared.Integration.FCP.Adapters
{
    /// <summary>
    /// Posts one SOAP envelope to the FCP member service and returns the reply text; the same
    /// connection as the ERP client's.
    /// </summary>
    public class FCPWsConnectionAdapter : LorririaWSConnectionAdapter
    {
        public FCPWsConnectionAdapter(string url) : base(url)
        {
        }
    }
}
