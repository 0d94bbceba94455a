namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Longitude-axis holder of three strings (description, name and value) with no logic.
    /// </summary>
    class LongitudeAxisDTO
    {
        public string description { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }
}
