using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Zendelin.Managers;
using Shared.Integration.Zendelin.Adapters;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Areas
{
	/// <summary>
	/// Issuer service.
	/// </summary>
	public class ZendelinErpServicoEmiArea : ZendelinErpBaseArea
	{

	}
}
