/*
 * Area class that adds nothing to the shared base behaviour.
 */
namespace Shared.Integration.Zendelin.Erp.Areas
{
    public class ZendelinErpBemServArea : ZendelinErpBaseArea
    {
    }
}
