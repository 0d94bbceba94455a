/*
 * Weekdays numbered from Domingo = 1 to Sabado = 7 and stored as a short, with labels looked up by
 * key in ESPORT.Resources.External. Each value is one above the matching DayOfWeek member. For
 * example, DayOfWeek.Monday, labelled Segunda feira, is 1, while SegundaFeira here is 2.
 * Converting between the two therefore needs a plus or minus one, not a plain cast.
 */
namespace ESPORT.Interfaces.Enums
{
    using System.ComponentModel.DataAnnotations;

    public enum WeekDays : short
    {
        /// <summary>
        /// There is no zero member, so a default short of 0 matches no day.
        /// </summary>
        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Domingo")]
        Domingo = 1,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "SegundaFeira")]
        SegundaFeira = 2,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "TercaFeira")]
        TercaFeira = 3,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "QuartaFeira")]
        QuartaFeira = 4,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "QuintaFeira")]
        QuintaFeira = 5,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "SextaFeira")]
        SextaFeira = 6,

        [Display(ResourceType = typeof(ESPORT.Resources.External), Name = "Sabado")]
        Sabado = 7,
    }
}
