/*
 * Area subclass that adds only an empty constructor to LorririaErpBaseArea.
 */
namespace Shared.Integration.Lorriria.Erp.Areas
{
    public class LorririaErpServicoEmiArea : LorririaErpBaseArea
    {
        public LorririaErpServicoEmiArea()
        {
        }

    }
}
