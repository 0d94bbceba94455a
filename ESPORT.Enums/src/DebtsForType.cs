/*
 * Lists the ways a debt can be collected, numbered 0 to 3. Each has the same label for Description
 * and Display.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
  public enum DebtsForType
  {
    [Description ("Cobrança"), Display (Name = "Cobrança")]
    Charge = 0,
    [Description ("Multibanco/MBWay"), Display (Name = "Multibanco/MBWay")]
    ATM_MBWay = 1,
    [Description ("Multibanco/MBWay recorrentes"), Display (Name = "Multibanco/MBWay recorrentes")]
    ATM_MBWay_Recurrent = 2,
    [Description ("SEPA"), Display (Name = "SEPA")]
    SEPA = 3
  }

}
