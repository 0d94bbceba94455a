/*
 * Declares an area class with no members of its own, so it offers only what LorririaErpBaseArea
 * provides.
 */
namespace Shared.Integration.Lorriria.Erp.Areas
{
  public class LorririaErpBemServArea: LorririaErpBaseArea
  {
  }
}
