/*
 * Adds a trimmed e-mail address to the newsletter list, refusing invalid addresses and ones
 * already listed.
 */
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Resources;
using Shared.Utils.Utilities;
using System;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Newsletter
{
    public class Newsletter : BaseManager
    {
        /// <summary>
        /// Adds the e-mail given as id to the newsletter mailing list.
        /// </summary>
        public Result InsertMail(string id, GeneralInputParameters request)
        {
            string email = id?.Trim();
            // Surrounding spaces are removed before both the validity check and the duplicate
            // check, so an address typed with extra spaces matches the stored one.
            if (!StringUtilities.IsValidEmail(email))
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.EmailInvalido, request?.Language), HttpStatusCode.BadRequest);
            }

            // A duplicate is answered with ExpectationFailed, while invalid input gets BadRequest.
            if (db.spomails_newsletter.Any(p => p.news_email == email))
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OEmailJaExisteNaLista, request?.Language), HttpStatusCode.ExpectationFailed);
            }

            db.spomails_newsletter.Add(new spomails_newsletter() { news_email = email, news_dtinsert = DateTime.Now });
            db.SaveChanges();

            return new Result() { Success = true };
        }
    }
}
