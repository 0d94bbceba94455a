/*
 * Six status values, 0 to 5, each carrying Portuguese text in a Description attribute that display
 * code can read in place of the member name.
 */
using ESPORT.Resources;
using System.ComponentModel;
namespace ESPORT.Enums
{
    public enum UserStatusTypes
    {
        [Description("Pré-inscrição")]
        Pre = 0,
        [Description("Ativos")]
        Active = 1,
        [Description("Standby")]
        StandBy = 2,
        [Description("Desistentes")]
        Cancelled = 3,
        [Description("Utentes")]
        Consumers = 4,
        [Description("Todos")]
        All = 5
    }
}
