using Shared.Integration.Interfaces.Data;
using Shared.Integration.Lorriria.Translators;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Data;

namespace Shared.Integration.Zendelin.Translators
{
    /// <summary>
    /// Builds an ESPORT entity from the ERP customer (GRLENT record), as the Lorriria translator does,
    /// with the Zendelin document-type map. ExternalID becomes "entity number.address number".
    /// </summary>
    public class ZendelinEntityToDataEntityTranslator
    {
        public IDataEntity Translate(ZendelinGrlEntity ent, bool invert = false)
        {
            if (ent == null)
                return null;

            return LorririaEntityToDataEntityTranslator.Translate<ZendelinEntity>(ent, Mappers.EsportToZendelinDocTypes);
        }
    }
}
