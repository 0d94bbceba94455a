namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: Kind of message. Callers pass it as a short: 1 for e-mail, 2 for SMS.
    /// </summary>
    public enum ComMessageType
    {
        Email = 1,
        SMS = 2
    }
}
