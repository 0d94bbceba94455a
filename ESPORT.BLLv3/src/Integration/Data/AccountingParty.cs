/*
 * Holds the name, address and tax number of one party to an invoice. PrepareInvoice fills one of
 * these for the supplier and one for the customer.
 */
using Shared.Integration.Interfaces;

namespace ESPORT.BLLv3.Integration.Data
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
        /// Joins country and VAT with no separator, so "PT" and "123" give "PT123"; a null part
        /// adds nothing.
        /// </summary>
        public string CountryVAT { get { return CountryId + VAT; } }
    }
}
