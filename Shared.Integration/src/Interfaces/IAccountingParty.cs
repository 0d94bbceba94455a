/*
 * Contract for a supplier or customer on a document: name, address, country and VAT number, with
 * CountryVAT read-only.
 */
namespace Shared.Integration.Interfaces
{
    public interface IAccountingParty
    {
        string Name { get; set; }
        string StreetName { get; set; }
        string City { get; set; }
        string Postal { get; set; }
        string CountryId { get; set; }
        string VAT { get; set; }
        string CountryVAT { get;  }
    }
}
