namespace eCom.Interfaces
{
    /// <summary>
    /// Title.: Who originates a blacklist record; sent as a short in BlackListLink.Originator
    /// </summary>
    public enum BlackListOriginator : short
    {
        OWN
    }
}
