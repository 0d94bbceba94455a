/*
 * Names the kinds of access a user record can carry, from entering and leaving the premises to
 * attending scheduled or group classes, the gym or free use, each with a fixed number from 0 to 10
 * and a DescriptionAttribute label.
 */
using ESPORT.Attributes;
using ESPORT.Resources;
using System.ComponentModel;
namespace ESPORT.Enums
{
    /// <summary>
    /// Exposed to web service clients, so numbers and names are part of the public contract.
    /// </summary>
    [WebServiceIncluded]
    public enum UserAccessTypes
    {
        [Description("Entradas e Saídas do estabelecimento")]
        Normal = 0,
        [Description("Frequência de aulas com horários")]
        Schedule = 1,
        [Description("Frequência de aulas de grupo")]
        Group = 2,
        [Description("Frequência do ginásio")]
        Gym = 3,
        [Description("Utilização Livre")]
        UL = 4,
        [Description("Outros")]
        Other = 5,
        [Description("Clubs")]
        Clubs = 6,
        [Description("Group Sports")]
        GroupSports = 7,
        /// <summary>
        /// Scheduled (8) and Schedule (1) differ by one letter, so names must match exactly.
        /// </summary>
        [Description("Scheduled")]
        Scheduled = 8,
        [Description("Unexpected")]
        Unexpected = 9,
        [Description("Unexpected With Pass")]
        UnexpectedWithPass = 10,
    }
}
