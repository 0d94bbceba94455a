/*
 * Three frequencies numbered implicitly 0 to 2 in declaration order.
 */
namespace ESPORT.Enums
{
    public enum SEPABillingPeriodsFrequency
    {
        Semanal,
        Quinzenal,
        Outros
    }
}
