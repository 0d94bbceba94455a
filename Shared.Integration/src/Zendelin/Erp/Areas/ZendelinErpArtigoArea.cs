using Shared.Integration.Zendelin.Adapters;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Zendelin.Managers;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Areas
{
    /// <summary>
    /// Derives from ZendelinErpBaseArea with no members of its own.
    /// </summary>
    public class ZendelinErpArtigoArea : ZendelinErpBaseArea
    {
    }
}
