/*
 * Plain serializable record of a centre code, a project id and name, further ids and a decimal
 * price; every id and the price are nullable, so absent values stay null.
 */
using System;

namespace ESPORT.BLL
{
    [System.SerializableAttribute()]
    public class ProjectWaitListEnrollment
    {
        public string CenId { get; set; }
        public Guid? ProId { get; set; }
        public string ProNome { get; set; }
        public Guid? HomId { get; set; }
        public Guid? EspId { get; set; }
        public Guid? TaxId { get; set; }
        public int? DesId { get; set; }
        public decimal? TaxPreco { get; set; }
    }
}
