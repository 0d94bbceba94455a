/*
 * Contract for a sales prospect in which every field, including birthday and gender, is a string.
 * Parsing and validation are therefore left to whoever reads or fills it, and the names are lower
 * camel case.
 */
namespace Shared.Integration.Interfaces.Data
{
    public interface IDataProspect
    {
        string id { get; set; }
        string center { get; set; }
        string name { get; set; }
        string address { get; set; }
        string zipCode { get; set; }
        string phone { get; set; }
        string mobilePhone { get; set; }
        string eMail { get; set; }
        string comeTrough { get; set; }
        string notes { get; set; }
        string gender { get; set; }
        string birthday { get; set; }
        string status { get; set; }
        string tag { get; set; }
    }
}
