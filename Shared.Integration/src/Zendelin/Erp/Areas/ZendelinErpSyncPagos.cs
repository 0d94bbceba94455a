using Shared.Integration.Zendelin.Managers;
using Shared.Integration.Zendelin.Adapters;

namespace Shared.Integration.Zendelin.Erp.Areas
{
	/// <summary>
	/// Synchronize paid documents service.
	/// </summary>
	public class ZendelinErpSyncPagos : ZendelinErpBaseArea
	{

	}
}
