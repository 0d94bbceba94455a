/*
 * Reads politics and terms entries for an id and request from a PoliticsAndTerms business object
 * and returns them as MailConfig items. The object is disposed before the result is returned, and
 * no entries are kept here between calls.
 */
using ESPORT.BLLv3.PoliticsAndTerms;
using ESPORT.Contracts;
using static ESPORT.Interfaces.Config;
using System.Collections.Generic;

namespace ESPORT.wscore
{
    public  class PoliticsAndTermsCore
    {
        #region Reads
        /// <summary>
        /// Read Politics and Terms.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        public  IEnumerable<MailConfig> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<MailConfig> resp = null;
            using (PoliticsAndTerms bll = new PoliticsAndTerms())
            {
                resp = bll.GetPoliticsAndTerms(id, request);
            }

            return resp;
        }

        #endregion
    
    }
}
