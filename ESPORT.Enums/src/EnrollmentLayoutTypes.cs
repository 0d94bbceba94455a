/*
 * Layout kinds with implicit values 0 to 2 in declaration order.
 */
namespace ESPORT.Enums
{
  public enum EnrollmentLayoutTypes
  {
    ActivityEnrollment,
    TicketEnrollment,
    VoucherEnrollment
  }
}
