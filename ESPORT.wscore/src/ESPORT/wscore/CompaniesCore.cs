/*
 * Parses an optional numeric company id and returns the matching companies from a per-call
 * Companies business object as a list.
 */
using ESPORT.BLLv3.Companies;
using ESPORT.Contracts;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.wscore
{
    public class CompaniesCore
    {
        /// <summary>
        /// Retorna a Lista das Companhias.
        /// </summary>
        /// <param name="request">Recebe o ID que pretende filtrar</param>
        public IEnumerable<Company> GetCompanies(string id, GeneralInputParameters request)
        {
            List<Company> ret = new List<Company>();
            int? companyId = null;
            if (int.TryParse(id, out int intId))
            {
                companyId = intId;
            }
            using (Companies bll = new Companies())
            {
                // A null result from the business layer becomes an empty list, so callers always
                // get a non-null list. A non-numeric id means no filter.
                ret = bll.GetCompanies(companyId)?.ToList() ?? new List<Company>();
            }
            return ret;
        }
    }
}
