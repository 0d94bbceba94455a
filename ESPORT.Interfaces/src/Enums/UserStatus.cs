/*
 * Account states stored as a short, with labels looked up by key in ESPORT.Resources.External.
 */
namespace ESPORT.Interfaces.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum UserStatus : short
    {
        /// <summary>
        /// Anulado is 0, so a default or unset status reads as Anulado rather than Ativo. Check
        /// this before relying on the default of a new record.
        /// </summary>
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Anulado")]
        Anulado = 0,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Ativo")]
        Ativo = 1,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Anonimizado")]
        Anonimizado = 2,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Banido")]
        Banido = 3,
    }
}
