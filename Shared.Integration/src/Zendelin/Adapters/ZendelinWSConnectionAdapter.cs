using Shared.Integration.Lorriria.Adapters;

namespace Shared.Integration.Zendelin.Adapters
{
    /// <summary>
    /// The same SOAP connection as the Lorriria copy of this client: with no url it posts to the
    /// data-integration endpoint.
    /// </summary>
    public class ZendelinWSConnectionAdapter : LorririaWSConnectionAdapter
    {
        public ZendelinWSConnectionAdapter() : base(null)
        {
        }

        public ZendelinWSConnectionAdapter(string url) : base(url)
        {
        }
    }
}
