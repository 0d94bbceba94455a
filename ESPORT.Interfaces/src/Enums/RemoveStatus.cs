/*
 * Two-way choice stored as a short, with Desativar = 0 and DeixarAtivo = 1. Labels are looked up
 * by key in ESPORT.Resources.External.
 */
namespace ESPORT.Interfaces.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum RemoveStatus : short
    {
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Desativar")]
        Desativar = 0,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "DeixarAtivo")]
        DeixarAtivo = 1,
    }
}
