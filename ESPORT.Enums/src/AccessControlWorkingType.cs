/*
 * Lists the ways access control can work: offline, online or automatic, fixed at 0 to 2. Each
 * member shows the same label for its description and its display name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
  public enum AccessControlWorkingType
  {
    [Description ("Offline"), Display (Name = "Offline")]
    Offline = 0,
    [Description ("Online"), Display (Name = "Online")]
    Online = 1,
    [Description ("Automatic"), Display (Name = "Automatic")]
    Automatic = 2
  }
}
