/*
 * Each redirect target keeps a Portuguese label in Description and a route such as User/Index in
 * its Display name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    public enum LoginRedirectPageTypes
    {
        [Description("Área Reservada")]
        [Display(Name = "User/Index")]
        UserArea = 0,
        [Description("Página Inicial")]
        [Display(Name = "Home/Index")]
        HomePage = 1
    }
}
