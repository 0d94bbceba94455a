/*
 * Forwards a debts read for the given id and request to a new DebtsManager, which is disposed once
 * GetDebts returns or throws.
 */
using ESPORT.BLLv3.Centers;
using ESPORT.Contracts;
using ESPORT.BLLv3.Debts;

namespace ESPORT.wscore
{
    public class DebtsCore
    {

        public Debts Read(string id, DebtsInputParameters request)
        {
            Debts resp = null;

            using (DebtsManager bll = new DebtsManager())
            {
                resp = bll.GetDebts(id, request);
            }

            return resp;
        }
   
    }
}
