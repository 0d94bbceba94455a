/*
 * Inserts a mail through a new Newsletter business object, passing id and request through
 * unchanged and returning its Result after disposal.
 */
using ESPORT.Contracts;
using ESPORT.BLLv3.Newsletter;

namespace ESPORT.wscore
{
    public class NewsletterCore
    {
        #region Creates

        public Result
                Create(string id, GeneralInputParameters request)
        {
            Result resp = null;

            using (Newsletter bll = new Newsletter())
            {
                resp = bll.InsertMail(id, request);
            }

            return resp;
        }
        #endregion
    }
}
