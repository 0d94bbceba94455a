/*
 * Lists the kinds of application the system knows, with values fixed at 0 to 12. The labels come
 * from Description and Display attributes, and GetEnumDescription returns the Description text. SA
 * and ControloDeAcessos have a longer Description than Display name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
  public enum AppTypes
  {
    [Description ("Portal"), Display (Name = "Portal")] Portal = 0,
    [Description ("Secretaria Automatica"), Display (Name = "Secretaria")] SA = 1,
    [Description ("ESPORT"), Display (Name = "ESPORT")] ESPORT = 2,
    [Description ("iOS"), Display (Name = "iOS")] iOS = 3,
    [Description ("Android"), Display (Name = "Android")] Android = 4,
    [Description ("PortalAdmin"), Display (Name = "PortalAdmin")] PortalAdmin = 5,
    [Description ("Terceiros"), Display (Name = "Terceiros")] Terceiros = 6,
    [Description ("Controlo de Acessos"), Display (Name = "Acessos")] ControloDeAcessos = 7,
    [Description ("Profissional"), Display (Name = "Profissional")] Profissional = 8,
    [Description ("IoT"), Display (Name = "IoT")] IoT = 9,
    /// <summary>
    /// These two members have no attributes, so GetEnumDescription returns the member name itself,
    /// such as "IxreVik_Android".
    /// </summary>
    IxreVik_Android = 10,
    IxreVik_iPhone = 11,
    [Description ("One to One"), Display (Name = "One to One")] ONE_TO_ONE_APP = 12
  }

}
