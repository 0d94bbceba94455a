namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: Message queue statistics of one group
    /// </summary>
    public interface IComStatistics
    {
        int ID { get; set; }
        string Group { get; set; }
        int EmpID { get; set; }
        int EsID { get; set; }
        int Total { get; set; }
        int Success { get; set; }
        int Failed { get; set; }
        int BlackListed { get; set; }
    }
}
