/*
 * _NULL, 0, has no Description, so GetEnumDescription returns "_NULL". The others return their own
 * names.
 */
using System.ComponentModel;

namespace ESPORT.Enums
{

  public enum DocumentType
  {
    _NULL = 0,
    
    [Description ("VD")]
    VD = 1,

    [Description ("FAC")]
    FAC = 2,

    [Description ("MA")]
    MA = 3,

    [Description ("RC")]
    RC = 4,

    [Description ("RS")]
    RS = 5
  }


}
