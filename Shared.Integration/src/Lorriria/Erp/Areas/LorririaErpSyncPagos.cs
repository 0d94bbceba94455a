using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Constants;
using Shared.Integration.Lorriria.Erp.Data;
using Shared.Integration.Lorriria.Managers;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Erp.Areas
{
    /// <summary>
    /// Has only an empty constructor; all members come from LorririaErpBaseArea.
    /// </summary>
    public class LorririaErpSyncPagos : LorririaErpBaseArea
    {
        public LorririaErpSyncPagos()
        {
        }
    }
}
