namespace Shared.Integration.IPDJ_BDU.DTO
{
    /// <summary>
    /// Locality record: id, localityName and localityFullCode, plus countyName and districtName
    /// strings.
    /// </summary>
    class LocalityClientDTO
    {
        public string countyName { get; set; }
        public string districtName { get; set; }
        public int id { get; set; }
        public string localityFullCode { get; set; }
        public string localityName { get; set; }
    }
}
