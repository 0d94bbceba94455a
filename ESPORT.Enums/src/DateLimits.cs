/*
 * Lists the choices for limiting a list by date, from today through quarter, semester and year up
 * to free date ranges. Each member has the same Portuguese text for Description and Display, so
 * either lookup shows the same label.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
  public enum DateLimits
  {
    /// <summary>
    /// The values are explicit, 0 to 9, so a stored or posted number keeps its meaning if members
    /// are reordered.
    /// </summary>
    [Description ("Hoje"), Display (Name = "Hoje")]
    Today = 0,
    [Description ("Últimos 15 dias"), Display (Name = "Últimos 15 dias")]
    Last15Days = 1,
    [Description ("Este mês"), Display (Name = "Este mês")]
    ThisMonth = 2,
    [Description ("Último trimestre"), Display (Name = "Último trimestre")]
    LastQuarter = 3,
    [Description ("Último semestre"), Display (Name = "Último semestre")]
    LastSemester = 4,
    [Description ("Último ano"), Display (Name = "Último ano")]
    LastYear = 5,
    [Description ("Entre datas"), Display (Name = "Entre datas")]
    BetweenDates = 6,
    [Description ("Data"), Display (Name = "Data")]
    Date = 7,
    [Description ("Fim do mês"), Display (Name = "Fim do mês")]
    EndOfMonth = 8,
    [Description ("no mês"), Display (Name = "no mês")]
    OnMonth = 9
  }

}
