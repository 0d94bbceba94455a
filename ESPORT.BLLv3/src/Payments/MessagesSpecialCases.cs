namespace ESPORT.BLLv3
{
    /// <summary>
    /// Message models (spoconfmailsms) sent for special cases, beside the payment ones 9005
    /// (document by e-mail) and 9006 (document by SMS).
    /// </summary>
    public enum MessagesSpecialCases : short
    {
        PaymentMBWayReference = 9007
    }
}
