/*
 * Holds a party's name, postal address and VAT identification as a plain settable data object.
 */
using Shared.Integration.Interfaces;


namespace Shared.Integration.FEAP.Data
{
    public class AccountingParty : IAccountingParty
    {
        public string Name { get; set; }

        public string StreetName { get; set; }

        public string City { get; set; }

        public string Postal { get; set; }

        public string CountryId { get; set; }

        public string VAT { get; set; }

        /// <summary>
        /// Joined with no separator, so CountryId "ES" and VAT "123" give "ES123"; a null part adds
        /// nothing.
        /// </summary>
        public string CountryVAT { get { return CountryId+VAT; } }

    }
}
