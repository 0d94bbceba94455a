/*
 * Sending-day modes stored as a short, with labels looked up by key in ESPORT.Resources.External.
 * NoDia and DiaDaSemana line up with the day-of-month and day-of-week options used elsewhere for
 * scheduling.
 */
namespace ESPORT.Interfaces.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum SendAtDaysType : short
    {
        /// <summary>
        /// Nenhum is 0, so a field never set reads as this member.
        /// </summary>
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Nenhum")]
        Nenhum = 0,
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "TodosOsDias")]
        TodosOsDias = 1,
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "NoDia")]
        NoDia = 2,
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "DiaDaSemana")]
        DiaDaSemana = 3,
    }
}
