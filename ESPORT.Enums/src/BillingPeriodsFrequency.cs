/*
 * Two frequencies with implicit values, Semanal 0 and Quinzenal 1.
 */
namespace ESPORT.Enums
{
  public enum BillingPeriodsFrequency
  {
    Semanal,
    Quinzenal
  }

}
