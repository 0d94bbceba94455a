namespace ESPORT.Interfaces
{
    /// <summary>
    /// A PDF is signed with a signature image, a certificate, or both.
    /// </summary>
    public enum SignatureTypes
    {
        Electronic = 0,
        Certificate = 1,
        Both = 2
    }
}
