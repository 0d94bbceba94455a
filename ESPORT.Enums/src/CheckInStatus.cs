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
    Reserved,
    NodBook,
    Booked,
    Waiting,
    Available
  }

  /// <summary>
  /// The check-in state a movement stores in mov_checkin: 1 booked, 2 on the waiting list.
  /// </summary>
  public enum CheckInStatus : short
  {
    Marcado = 1,
    Reserva = 2
  }
}
