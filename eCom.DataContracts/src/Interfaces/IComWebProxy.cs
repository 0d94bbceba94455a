namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: The peer that a ComHttpClient holds for its operation calls
    /// </summary>
    public interface IComWebProxy
    {
    }
}
