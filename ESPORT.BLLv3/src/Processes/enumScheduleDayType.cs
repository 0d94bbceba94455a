namespace Shared.Utils.Enums
{
    /// <summary>
    /// How a scheduled process (spoagendamentoprocessos.apr_scheduledaytype) repeats: 1 runs once,
    /// as the reminder jobs read it.
    /// </summary>
    public enum enumScheduleDayType
    {
        Once = 1,
        EveryDay = 2,
        Week = 3,
        Month = 4
    }
}
