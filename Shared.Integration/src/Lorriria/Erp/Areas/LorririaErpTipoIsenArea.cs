using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Managers;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Erp.Areas
{
    /// <summary>
    /// Empty area type; its members come from LorririaErpBaseArea.
    /// </summary>
    public class LorririaErpTipoIsenArea : LorririaErpBaseArea
    {
        public LorririaErpTipoIsenArea()
        {
            
        }

      

    }
}
