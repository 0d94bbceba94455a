using Shared.Integration.Interfaces.Data;
using Shared.Integration.Lorriria.Translators;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Data;

namespace Shared.Integration.Zendelin.Translators
{
    /// <summary>
    /// Builds the ERP customer (GRLENT record) from an ESPORT entity, as the Lorriria translator does,
    /// with the Zendelin document-type map.
    /// </summary>
    public class DataEntityToZendelinEntityTranslator
    {
        public ZendelinGrlEntity Translate(IDataEntity item, bool invert = false)
        {
            return DataEntityToLorririaEntityTranslator.Translate<ZendelinGrlEntity>(item, Mappers.EsportToZendelinDocTypes);
        }
    }
}
