namespace ESPORT.Enums
{
    /// <summary>
    /// Message models (spoconfmailsms.es_id) that the code sends by name. The value must match the
    /// model's id in the settings data.
    /// </summary>
    public enum Message
    {
        FirstLogin = 0
    }
}
