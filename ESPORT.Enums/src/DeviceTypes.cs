using ESPORT.Attributes;

namespace ESPORT.Enums
{
  // no C# for Xamarin, não funciona para COMBO BIND (MVC)
  // por este motivo, as enumerações que estão presente n os WEBSERVICES têm
  // [WebServiceIncluded]
  [WebServiceIncluded]
  public enum DeviceTypes
  {
    /// <summary>
    /// Marked for web services so clients receive it, as the note above says.
    /// </summary>
    Portal,
    SelfService
  }
}
