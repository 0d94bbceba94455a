/*
 * Maps company rows from the data context into Company contracts, either all of them or the one
 * matching an id, converting each portal logo to Base64 and attaching the stored mail signature
 * only to the company whose id is 1.
 */
using System.Collections.Generic;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Companies
{
    public class Companies : BaseManager
    {
        /// <summary>
        /// A null id returns every company. An id with no match returns an empty list.
        /// </summary>
        public IEnumerable<Company> GetCompanies(int? id)
        {
            var returnValue = new List<Company>();
            var companies = db.empresa.Where(e => id == null || e.emp_id == id);

            if(companies != null)
            {
                // Read once before the loop. It falls back to an empty string when no Signature
                // row exists or its text is null.
                var mailSignature = db.mailconfig.FirstOrDefault(e => e.mail_id == (int)ESPORT.Enums.MailLayoutTypes.Signature)?.mail_text ?? string.Empty;

                // Enumerating here runs the filter built above.
                foreach (var company in companies)
                {
                    returnValue.Add(new Company
                    {
                        Id = company.emp_id,
                        Name = company.emp_businessname,
                        Email = company.emp_email,
                        PhoneNumber = company.emp_telephone,
                        Website = CheckLink(company.emp_website),
                        VatNo = company.emp_taxregistrationnumber,
                        VatCountry = company.emp_taxregistrationcountry,
                        AddressDetail = company.emp_addressdetail,
                        PostalCode = company.emp_postalcode,
                        SoftwareCertificateNumber = company.emp_softwarecertificatenumber,
                        Region = company.emp_region,
                        Logo = FileUtilities.ToBase64(company.emp_logoportal),
                        MailSignature = company.emp_id == 1 ? mailSignature : null
                    });
                }
            }

            return returnValue;
        }
    }
}
