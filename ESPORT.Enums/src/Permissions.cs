/*
 * Four permission levels numbered 0 to 3, with None at 0 so that a default value is a named
 * member.
 */
using System.ComponentModel;

namespace ESPORT.Enums
{
    public enum Permissions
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
