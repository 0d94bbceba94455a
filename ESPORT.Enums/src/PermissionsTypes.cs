/*
 * Holds the same names, numbers and labels as Permissions, so a cast between the two enums keeps
 * each member's name.
 */
using System.ComponentModel;

namespace ESPORT.Enums
{
    public enum PermissionsTypes
    {
        [Description("Nenhuma")]
        None = 0,
        [Description("Administrador")]
        Administrator = 1,
        [Description("Utilizador")]
        User = 2,
        [Description("Auditor")]
        Auditor = 3
    }
}
