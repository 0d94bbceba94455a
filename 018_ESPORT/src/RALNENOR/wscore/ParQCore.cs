using RALNENOR.BLLv3.ParQ;
using RALNENOR.Contracts;
using System;

namespace RALNENOR.wscore
{
    /// <summary>
    /// Updates the health questionnaire, recording FirstUser with the change.
    /// </summary>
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
