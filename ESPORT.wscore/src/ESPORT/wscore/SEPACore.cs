/*
 * Reads SEPA information for a request through a fresh SEPA business object, which is disposed
 * before its result is returned.
 */
using ESPORT.BLLv3.SEPA;
using ESPORT.Contracts;

namespace ESPORT.wscore
{
    public class SEPACore
    {
        public SEPAInfo Read(SEPAInputParameters request)
        {
            SEPAInfo result = null;

            using (SEPA bll = new SEPA())
            {
                result = bll.GetSEPAInfo(request);
            }

            return result;
        }
    }
}
