/*
 * Pairs an annulment reason id with its text.
 */
namespace Shared.Integration.Lorriria.Erp.Data
{
  public class LorririaErpMotAnul
  {
    public int IdMotAnul { get; set; }
    public string MotAnul { get; set; }
  }
}
