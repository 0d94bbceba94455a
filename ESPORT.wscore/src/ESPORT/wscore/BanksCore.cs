/*
 * Lists banks by passing the id string and the request to a business-layer Banks object, which is
 * disposed once the result is captured.
 */
using System.Collections.Generic;
using ESPORT.BLLv3.Banks;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class BanksCore
    {
        public IEnumerable<Bank> Read(string id, GeneralInputParameters request)
        {
            IEnumerable<Bank> result = null;
            using (Banks banks = new Banks())
            {
                result = banks.GetBanks(id, request);
            }
            return result;
        }
    }
}
