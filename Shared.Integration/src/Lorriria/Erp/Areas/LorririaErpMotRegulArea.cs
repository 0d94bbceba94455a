using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Managers;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Erp.Areas
{
    /// <summary>
    /// Area with only an empty constructor; everything it can do comes from LorririaErpBaseArea.
    /// </summary>
    public class LorririaErpMotRegulArea : LorririaErpBaseArea
    {
        public LorririaErpMotRegulArea()
        {
             
        }


    }
}
