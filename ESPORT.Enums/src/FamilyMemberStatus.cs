/*
 * Statuses for adding a family member, numbered 0 to 5. GetEnumDescription returns their
 * Portuguese texts.
 */
using System.ComponentModel;

namespace ESPORT.Enums
{
  public enum FamilyMemberStatus
  {
    [Description("Pode criar familiar")] CanCreate = 0,
    [Description("Necessita de código de confirmação")] RequiresCode = 1,
    [Description("Não pode adicionar")] CantAdd = 2,
    [Description("Existe")] Exist = 3,
    [Description("Não existe")] NotExist = 4,
    [Description("A aguardar aprovação")] ToAppprove = 5,
  }

}
