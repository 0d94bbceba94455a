/*
 * Lists the kinds of access-control graph by fixed number. Zero means none, and the rest cover
 * entry and error counts over time windows, summaries and access outcomes.
 */
namespace ESPORT.Enums
{
  /// <summary>
  /// Numbers are fixed; keep them when adding graph types.
  /// </summary>
  public enum AccessControlGraphType
  {
    None = 0,
    EntriesMonthlyResume = 1,
    WeekMonthlyResume = 2,
    DailyAccessErrors = 3,
    LastHourEntries = 4,
    Last24HourEntries = 5,
    LastWeekEntries = 6,
    LastMonthEntries = 7,
    LastHourErrors = 8,
    Last24HourErrors = 9,
    LastWeekErrors = 10,
    LastMonthErrors = 11,
    AccessResume = 12,
    ErrorsResume = 13,
    AccessErrors = 14,
    AccessRemotelyPermited = 15,
    AccessUnauthorized = 16,
    AccessUnknown = 17,
  }

}
