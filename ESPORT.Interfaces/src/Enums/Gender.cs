/*
 * Gender choices stored as short values 0 to 2. Each label is taken from ESPORT.Resources.External
 * using the Name key rather than literal text.
 */
namespace ESPORT.Interfaces.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum Gender : short
    {
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Masculino")]
        Masculino = 0,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Feminino")]
        Feminino = 1,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "PrefiroNaoDizer")]
        PrefiroNaoDizer = 2,
    }
}
