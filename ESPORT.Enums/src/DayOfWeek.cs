/*
 * Days of the week with Portuguese labels. Sunday is 0 and the rest count up to Saturday 6,
 * matching the numbering of System.DayOfWeek. Inside ESPORT.Enums the name DayOfWeek refers to
 * this enum.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
  public enum DayOfWeek
  {
    [Description ("Domingo"), Display (Name = "Domingo")]
    Sunday = 0,
    [Description ("Segunda feira"), Display (Name = "Segunda feira")]
    Monday,
    [Description ("Terça feira"), Display (Name = "Terça feira")]
    Tuesday,
    [Description ("Quarta feira"), Display (Name = "Quarta feira")]
    Wednesday,
    [Description ("Quinta feira"), Display (Name = "Quinta feira")]
    Thursday,
    [Description ("Sexta feira"), Display (Name = "Sexta feira")]
    Friday,
    [Description ("Sábado"), Display (Name = "Sábado")]
    Saturday
  }
}
