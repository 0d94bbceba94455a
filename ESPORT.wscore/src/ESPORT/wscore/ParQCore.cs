/*
 * Updates a ParQ record by passing id, request and FirstUser to a fresh ParQ object, then returns
 * its Result once the object is disposed.
 */
using ESPORT.BLLv3.ParQ;
using ESPORT.Contracts;
using System;

namespace ESPORT.wscore
{
    public  class ParQCore
    {
        #region Updates
        public Result
                Update(string id, ParQInputParameters request, Guid FirstUser)
        {

            Result result = null;

            using (ParQ bll = new ParQ())
            {
                result = bll.UpdateParQ(id, request, FirstUser);
            }

            return result;
        }
        #endregion

    }
}
