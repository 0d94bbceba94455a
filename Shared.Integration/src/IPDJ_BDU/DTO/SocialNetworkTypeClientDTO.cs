namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Social network type: an integer id with name and description strings.
    /// </summary>
    class SocialNetworkTypeClientDTO
    {
        public string description { get; set; }
        public int id { get; set; }
        public string name { get; set; }
    }
}
