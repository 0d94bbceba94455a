/*
 * Sends one of two templated emails to a person looked up by id, with the mail type in the input
 * choosing which. The public method checks that the id is given and that the person exists, maps
 * the type to a template number and its QR and code settings, then hands off to a private helper.
 * The helper finds a sender record, composes the message through MessageHelper and sends it. The
 * returned contract carries the helper's true or false outcome as Success.
 */
using ESPORT.BLLv3.Messenger;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Utilities;
using eCom.DataContracts;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Web;

namespace ESPORT.BLLv3.Users
{
    public class UserSendMail : BaseManager
    {
        public Contracts.UserSendMail UserSendEMail(Guid? id, UserSendMailInputParameters input)
        {
            #region Validations

            if (id == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }

            spoindividuos individuos = db.spoindividuos.Find(id);

            if (individuos == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, input.Language), HttpStatusCode.NotFound);
            }
            #endregion

            // The parse result is ignored, so an unparseable type leaves userMailType at the
            // enum's default value and the switch branches on that value.
            Enum.TryParse(input.UserMailType, out UserMailTypes userMailType);
            
            switch(userMailType)
            {
                // Ticket mail uses template 3600 with a QR code and no security code, so the
                // #CODE# token maps to null.
                case UserMailTypes.Ticket:
                    {
                        return new Contracts.UserSendMail
                        {
                            Success = SendEmail(individuos, null, 3600, true, null, input.Language)
                        };
                    }
                // NIP mail uses template 9103 without a QR code and passes the caller's
                // SecurityCode in for the #CODE# token.
                case UserMailTypes.NIP:
                    {
                        return new Contracts.UserSendMail
                        {
                            Success = SendEmail(individuos, null, 9103, false, input.SecurityCode, input.Language)
                        };
                    }
                default:
                    // Any other type raises the same ExpectationFailed fault used for a missing
                    // id.
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);
            }
        }

        private bool SendEmail(spoindividuos user, List<ComWebAttachment> lstAttachments, int mailId, bool sendQRCode, string securityCode, string l)
        {
            bool result = false;
            // An address that fails validation returns false without composing or sending
            // anything.
            if (StringUtilities.IsValidEmail(user.ind_email))
            {
                // The sender is the first person whose linked sposaft record has saft_id 2.
                spoindividuos sndr = db.spoindividuos.FirstOrDefault(p => p.sposaft.saft_id == 2);

                var dicTokens = new Dictionary<string, string>() { { "#CODE#", securityCode } };
                using (MessageHelper message = new MessageHelper())
                {
                    // Composing also outputs the MessageContact mc, which must be passed to
                    // SendEmailMessage together with the message.
                    ComWebMessage mail = message.ComposeIndEmailMessage(mailId, user.ind_id, sndr.ind_id, l, out MessageContact mc, null, dicTokens, lstAttachments, sendQRCode);
                    // A null composed message leaves result false.
                    if (mail != null)
                        result = message.SendEmailMessage(mail, l, mc);
                }
            }

            return result;
        }
    }

}
