using Shared.Integration.Lorriria.Translators;
using Shared.Integration.Zendelin.Erp.Data;

namespace Shared.Integration.Zendelin.Translators
{
    /// <summary>
    /// Builds the ERP document (DOC_RECEITA) from an ESPORT document, as the Lorriria translator does,
    /// into the Zendelin document and lines.
    /// </summary>
    public class EsportDocumentToZendelinErpDocTranslator : EsportDocumentToLorririaErpDocTranslator
    {
        public override object Translate(object source, bool positiveValues = false)
        {
            return Translate<ZendelinErpDocReceita, ZendelinErpDocReceitaLine>(source, positiveValues);
        }
    }
}
