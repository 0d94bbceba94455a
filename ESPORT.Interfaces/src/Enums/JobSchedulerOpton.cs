/*
 * Modes for repeating a scheduled job: once, every day, on a DayOfMonth or on a DayOfWeek. The
 * last two match the enums of those names.
 */
namespace ESPORT.Interfaces.Enums
{
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Values start at 1, so a zero default matches no member.
    /// </summary>
    public enum JobSchedulerOpton
    {
        [Display(Name = "Unico")]
        [Description("Unico")]
        Unique = 1,

        [Display(Name = "Todos os dias")]
        [Description("Todos os dias")]
        EveryDay = 2,

        [Display(Name = "Dia do mês")]
        [Description("Dia do mês")]
        DayOfMonth = 3,

        [Display(Name = "Dia da semana")]
        [Description("Dia da semana")]
        DayOfWeek = 4,
    }
}
