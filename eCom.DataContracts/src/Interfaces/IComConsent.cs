namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: A blacklist consent as the messaging service knows it
    /// </summary>
    public interface IComConsent
    {
        int ID { get; set; }
        int InnerID { get; set; }
        int AppID { get; set; }
        string Title { get; set; }
        string Definition { get; set; }
        bool IsBlacked { get; set; }
        bool Implicit { get; set; }
        bool Status { get; set; }
    }
}
