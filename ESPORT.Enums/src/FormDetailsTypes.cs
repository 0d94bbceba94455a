/*
 * The values are explicit and not in declaration order.
 */
namespace ESPORT.Enums
{
  public enum FormDetailsTypes
  {
    Portal = 50,
    SA = 40,
    Family = 45,
    EsportInd = 10
  }
}
