namespace ESPORT.Enums
{
    /// <summary>
    /// E-mail models (ids of spoconfmailsms rows) that the code sends by name.
    /// </summary>
    public enum EmailMessage
    {
        ChangeEmail = 1,
        AnonymizationIndividual = 2
    }

    /// <summary>
    /// SMS models (ids of spoconfmailsms rows) that the code sends by name.
    /// </summary>
    public enum SMSMessage
    {
        AuthenticationSMS = 3
    }
}
