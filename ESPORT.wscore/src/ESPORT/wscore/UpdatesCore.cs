/*
 * Returns the list that GetMostRecentUpdate builds from the request, using a fresh Updates object
 * that is disposed before the list is returned.
 */
using ESPORT.BLLv3.Updates;
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.wscore
{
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
