/*
 * Portuguese labels for the seven weekdays, numbered from Sunday = 0 to Saturday = 6. This is the
 * same numbering as System.DayOfWeek, so an integer cast between the two types keeps the day.
 */
namespace ESPORT.Interfaces.Enums
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;

    public enum DayOfWeek
    {
        [Description("Domingo")]
        [Display(Name = "Domingo")]
        Sunday = 0,

        [Description("Segunda feira")]
        [Display(Name = "Segunda feira")]
        Monday = 1,

        [Description("Terça feira")]
        [Display(Name = "Terça feira")]
        Tuesday = 2,

        [Description("Quarta feira")]
        [Display(Name = "Quarta feira")]
        Wednesday = 3,

        [Description("Quinta feira")]
        [Display(Name = "Quinta feira")]
        Thursday = 4,

        [Description("Sexta feira")]
        [Display(Name = "Sexta feira")]
        Friday = 5,

        [Description("Sábado")]
        [Display(Name = "Sábado")]
        Saturday = 6,
    }
}
