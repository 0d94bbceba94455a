/*
 * Two enums describe when a scheduled job runs. JobScheduleProcessDayType picks the kind of rule,
 * and JobScheduleProcessDay picks a day of the month. Every member of both enums carries the same
 * Portuguese text twice, once as Display(Name) and once as Description, so a reader of either
 * attribute gets the same label.
 */
using ESPORT.Attributes;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
    /// <summary>
    /// Day numbers run from -2 to 28 with no gaps. Positive values are calendar days, while 0, -1
    /// and -2 are labelled the last, second-to-last and third-to-last day of the month. By those
    /// labels, in a 31-day month they name days 31, 30 and 29, and in February of a common year
    /// days 28, 27 and 26.
    /// </summary>
    public enum JobScheduleProcessDay
    {
        [Display(Name = "Antepenultimo dia do mês")]
        [Description("Antepenultimo dia do mês")]
        Diam2 = -2,
        [Display(Name = "Penultimo dia do mês")]
        [Description("Penultimo dia do mês")]
        Diam1 = -1,
        [Display(Name = "Último dia do mês")]
        [Description("Último dia do mês")]
        Dia0 = 0,
        [Display(Name = "1º dia do mês")]
        [Description("1º dia do mês")]
        Dia1 = 1,
        [Display(Name = "Dia 2")]
        [Description("Dia 2")]
        Dia2 = 2,
        [Display(Name = "Dia 3")]
        [Description("Dia 3")]
        Dia3 = 3,
        [Display(Name = "Dia 4")]
        [Description("Dia 4")]
        Dia4 = 4,
        [Display(Name = "Dia 5")]
        [Description("Dia 5")]
        Dia5 = 5,
        [Display(Name = "Dia 6")]
        [Description("Dia 6")]
        Dia6 = 6,
        [Display(Name = "Dia 7")]
        [Description("Dia 7")]
        Dia7 = 7,
        [Display(Name = "Dia 8")]
        [Description("Dia 8")]
        Dia8 = 8,
        [Display(Name = "Dia 9")]
        [Description("Dia 9")]
        Dia9 = 9,
        [Display(Name = "Dia 10")]
        [Description("Dia 10")]
        Dia10 = 10,
        [Display(Name = "Dia 11")]
        [Description("Dia 11")]
        Dia11 = 11,
        [Display(Name = "Dia 12")]
        [Description("Dia 12")]
        Dia12 = 12,
        [Display(Name = "Dia 13")]
        [Description("Dia 13")]
        Dia13 = 13,
        [Display(Name = "Dia 14")]
        [Description("Dia 14")]
        Dia14 = 14,
        [Display(Name = "Dia 15")]
        [Description("Dia 15")]
        Dia15 = 15,
        [Display(Name = "Dia 16")]
        [Description("Dia 16")]
        Dia16 = 16,
        [Display(Name = "Dia 17")]
        [Description("Dia 17")]
        Dia17 = 17,
        [Display(Name = "Dia 18")]
        [Description("Dia 18")]
        Dia18 = 18,
        [Display(Name = "Dia 19")]
        [Description("Dia 19")]
        Dia19 = 19,
        [Display(Name = "Dia 20")]
        [Description("Dia 20")]
        Dia20 = 20,
        [Display(Name = "Dia 21")]
        [Description("Dia 21")]
        Dia21 = 21,
        [Display(Name = "Dia 22")]
        [Description("Dia 22")]
        Dia22 = 22,
        [Display(Name = "Dia 23")]
        [Description("Dia 23")]
        Dia23 = 23,
        [Display(Name = "Dia 24")]
        [Description("Dia 24")]
        Dia24 = 24,
        [Display(Name = "Dia 25")]
        [Description("Dia 25")]
        Dia25 = 25,
        [Display(Name = "Dia 26")]
        [Description("Dia 26")]
        Dia26 = 26,
        [Display(Name = "Dia 27")]
        [Description("Dia 27")]
        Dia27 = 27,
        /// <summary>
        /// 28 is the highest calendar day listed, and every month has a 28th. Later days of a month
        /// can be named in this enum only through the 0, -1 and -2 members, which count back from
        /// the month's end.
        /// </summary>
        [Display(Name = "Dia 28")]
        [Description("Dia 28")]
        Dia28 = 28,
    }

    /// <summary>
    /// Numbering starts at 1, so default(JobScheduleProcessDayType), which is 0, matches no member.
    /// An unset field of this type therefore holds a value with no label.
    /// </summary>
    public enum JobScheduleProcessDayType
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
