/*
 * Each Description is a "key=" prefix, so Project gives "projecto=".
 */
using System.ComponentModel;

namespace ESPORT.Enums
{
  public enum CardOptions
  {
    [Description ("projecto=")]
    Project,
    [Description ("centro=")]
    Center
  }
}
