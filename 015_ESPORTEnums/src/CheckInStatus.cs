using ESPORT.Attributes;

namespace ESPORT.Enums
{
  /// <summary>
  /// Order defines the numeric values sent over the web service.
  /// </summary>
  [WebServiceIncluded]
  public enum  CheckinStatus
  {
    CanCheckin,
    CantCheckin,
    Scheduled,
    Reserved
  }
}
