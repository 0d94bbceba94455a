/*
 * User roles numbered with distinct powers of two (1, 2, 4, 16 and 32), so OR-ing any set of roles
 * gives a number unique to that set. Each role has a plural Display name, and all but TU add a
 * singular ShortName and a Description.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

namespace ESPORT.Enums
{
    public enum Role
    {
        [Display(Name = "Administradores", ShortName = "Administrador")]
        [Description("Administrador")]
        AD = 1,
        [Display(Name = "Super-Utilizadores", ShortName = "Super-Utilizador")]
        [Description("Super-Utilizador")]
        SU = 2,
        [Display(Name = "Utilizadores", ShortName = "Utilizador")]
        [Description("Utilizador")]
        UT = 4,

        [Display(Name = "Utentes", ShortName = "Utente")]
        [Description("Utente")]
        CO = 16,

        [Display(Name = "Todos os Utilizadores")]
        TU = 32
    }
}
