/*
 * Reads news items by an optional GUID and checks news availability asynchronously, each through
 * its own disposable News business object.
 */
using ESPORT.Contracts;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static ESPORT.BLLv3.Financial.News;

namespace ESPORT.wscore
{
    public class NewsCore
    {
        public List<News> Read(string id, GeneralInputParameters request)
        {
            Guid? newsId = null;
            // An id that is not a GUID, including null, leaves the filter null.
            if (Guid.TryParse(id, out Guid guid))
            {
                newsId = guid;
            }

            List<News> ret = null;
            using (ESPORT.BLLv3.Financial.News data = new ESPORT.BLLv3.Financial.News())
            {
                ret = data.GetNews(newsId, request);
            }

            return ret;
        }

        public async Task<bool> CheckAvailabilityAsync()
        {
            bool ret = false;
            using (ESPORT.BLLv3.Financial.News data = new ESPORT.BLLv3.Financial.News())
            {
                // The await runs inside the using block, so the business object is disposed only
                // after the check finishes.
                ret = await data.CheckNewsAsync();
            }
            return ret;
        }
    }
}
