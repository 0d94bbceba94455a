namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Social network link: a url string plus a socialNetworkTypeId reference.
    /// </summary>
    class SocialNetworkClientDTO
    {
        public int socialNetworkTypeId { get; set; }
        public string url { get; set; }
    }
}
