using RALNENOR.BLLv3.Updates;
using RALNENOR.Contracts;
using System.Collections.Generic;

namespace RALNENOR.wscore
{
    /// <summary>
    /// Returns the list from GetMostRecentUpdate as it is, with no filtering here.
    /// </summary>
    public class UpdatesCore
    {
        public List<Update> Read(GeneralInputParameters request)
        {
            List<Update> resp = null;

            using (Updates bll = new Updates())
            {
                resp = bll.GetMostRecentUpdate(request);
            }

            return resp;
        }
    }
}
