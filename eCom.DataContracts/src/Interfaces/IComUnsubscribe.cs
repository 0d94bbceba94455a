namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: An unsubscribe reason offered by a blacklist policy
    /// </summary>
    public interface IComUnsubscribe
    {
        int ID { get; set; }
        bool IsActive { get; set; }
        int Order { get; set; }
        string Description { get; set; }
    }
}
