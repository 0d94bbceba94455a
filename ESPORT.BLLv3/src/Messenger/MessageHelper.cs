/*
 * Builds email and SMS messages from stored templates and sends them through the eComBox service,
 * optionally recording each send as a contact. Each Compose method loads a spoconfmailsms template
 * by id and rejects it when missing (404) or not enabled for the channel (401). It then fills a
 * placeholder dictionary from one record (user, individual, prospect, company or entity), caller
 * extras, the centre and the company preferences, and merges it into the template with
 * COM.MessageComposer. The matching send methods append portal CSS with SetMailStyles, hand the
 * message to ComBox, and on success pass the MessageContact built by the compose step to
 * InsertContact. All database work goes through the db context inherited from BaseManager.
 */
using ESPORT.DataModel;
using eCom.DataContracts;
using Shared.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using System.Web;

namespace ESPORT.BLLv3.Messenger
{
    /// <summary>
    /// Every template lookup, replacement query and contact insert runs on the inherited db
    /// context. ComBox instances are created per call and are not kept between calls.
    /// </summary>
    public class MessageHelper : BaseManager
    {
        /// <summary>
        /// Leaves db exactly as the BaseManager base constructor sets it up.
        /// </summary>
        public MessageHelper() { }

        /// <summary>
        /// Lets a caller pass its own context, so that record lookups and the inserts done by
        /// InsertContact run on that caller's context. A null ctx falls back to whatever context
        /// the base class provides.
        /// </summary>
        public MessageHelper(ESDataModel ctx)
        {
            // The null check keeps the base context in place rather than overwriting db with null.
            if (ctx != null)
            {
                db = ctx;
            }
        }

        #region Email
        /// <summary>
        /// Builds an email for a plain user, where only a name and address are known and no
        /// database record supplies placeholders. The name fills #USER_NAME#, and l selects the
        /// culture of any error text. No workflow contact is produced here, and the returned
        /// message has not yet been styled or sent.
        /// </summary>
        public ComWebMessage ComposeEmailMessage(int modelId, Guid operId, string mailTo, string name, string l, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            spoconfmailsms model = null;

            // Find looks the template up by its primary key. It returns null when no row has that
            // id, which the next check turns into a 404 fault.
            model = db.spoconfmailsms.Find(modelId);
            if (model == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoEncontrado, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.NotFound);
            }

            // A null es_podeenviar counts as not allowed. Only an explicit true lets the email be
            // built.
            if (model.es_podeenviar != true)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoPermiteEnvio, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.Unauthorized);
            }

            // The dictionary keys are the literal placeholders as they appear in the template
            // text, including the surrounding # signs.
            Dictionary<string, string> replacementValues = new Dictionary<string, string>()
            {
                { "#USER_NAME#", name}
            };

            // Extras are added with Add, so a key that is already present throws
            // ArgumentException. That includes #USER_NAME# and any of the #EMP.*# keys added just
            // below, so callers must not pass those keys.
            if (additionalReplacements != null)
            {
                foreach (var item in additionalReplacements)
                {
                    replacementValues.Add(item.Key, item.Value);
                }
            }

            // Company data always comes from the configured preferences and is never taken from
            // the database. These keys are added after the caller's extras and so cannot be
            // overridden by them.
            replacementValues.Add("#EMP.EMP_COMPANYNAME#", Interfaces.Config.Preferences.CompanyName);
            replacementValues.Add("#EMP.EMP_BUSINESSNAME#", Interfaces.Config.Preferences.CompanyBusinessName);
            replacementValues.Add("#EMP.EMP_ADDRESSDETAIL#", Interfaces.Config.Preferences.CompanyAddressDetail);
            replacementValues.Add("#EMP.EMP_POSTALCODE#", Interfaces.Config.Preferences.CompanyPostalCode);
            replacementValues.Add("#EMP.EMP_CITY#", Interfaces.Config.Preferences.CompanyCity);
            replacementValues.Add("#EMP.EMP_EMAIL#", Interfaces.Config.Preferences.CompanyEmail);
            replacementValues.Add("#EMP.EMP_TELEPHONE#", Interfaces.Config.Preferences.CompanyPhone);
            replacementValues.Add("#EMP.EMP_FAX#", Interfaces.Config.Preferences.CompanyFax);
            replacementValues.Add("#EMP.EMP_WEBSITE#", Interfaces.Config.Preferences.CompanyWebSite);
            replacementValues.Add("#EMP.EMP_LATITUDE#", Interfaces.Config.Preferences.CompanyLatitude);
            replacementValues.Add("#EMP.EMP_LONGITUDE#", Interfaces.Config.Preferences.CompanyLongitude);
            replacementValues.Add("#EMP.EMP_POLICY_LINK#", Interfaces.Config.Preferences.CompanyPrivacyPolicyLink);

            // The signature, unsubscribe footer and disclaimer from the preferences are passed
            // only when the matching template flag is exactly true. Otherwise an empty string is
            // passed for that part.
            string messageData = COM.MessageComposer.Compose(model.es_mensagem, replacementValues, model.es_assinatura == true ? Interfaces.Config.Preferences.CompanyMailSignature : "", model.es_unsubscribe == true ? Interfaces.Config.Preferences.CompanyMailUnsubscribe : "", model.es_disclaimer == true ? Interfaces.Config.Preferences.CompanyMailDisclaimer : "");

            // Emails from this method are always sent from the webmaster address. Unlike the
            // record-based variants, it has no #FROM_CENTRO# switch.
            string fromMail = Interfaces.Config.Preferences.CompanyWebmaster;

            // The marker is only expanded when the composed text contains it, so templates without
            // an unsubscribe marker are left unchanged.
            if (messageData.IndexOf("##UNSUBSCRIBE_LINK##") >= 0)
            {
                messageData = messageData.Replace("##UNSUBSCRIBE_LINK##", "##UNSUBSCRIBE_LINK:" + Interfaces.Config.Preferences.CompanyUnsubscribeLink + "?appid=" + Interfaces.Config.Preferences.CompanyEcomProduct.ToString() + "&emppais=" + Interfaces.Config.Preferences.CompanyCountry + "&empnif=" + Interfaces.Config.Preferences.CompanyVatNo + "&mail=" + mailTo + "##");
            }

            // The sending window opens now and closes three days later. For example, a call at
            // 10:00 on the 1st gives a window ending at 10:00 on the 4th.
            DateTime fromDate = DateTime.Now;
            DateTime untilDate = fromDate.AddDays(3);
            string sendingDate = COM.DateUtils.ToJsonDate(fromDate);
            string untilSendingDate = COM.DateUtils.ToJsonDate(untilDate);
            // Emails pass null start and end hours, whereas the SMS methods always pass an hour
            // range.
            string startSendingHour = null;
            string endSendinghour = null;

            // A null class or consid is sent as 0, and the priority is fixed at 2. Each message
            // gets a new GUID, and the recipient type is tagged "user".
            return new eComBox.ComBox().CreateMessage(fromMail, mailTo, model.es_assunto, messageData, model.es_classe != null ? (int)model.es_classe : 0, (short)eCom.Interfaces.ComMessageType.Email, Guid.NewGuid().ToString(), null, model.es_id, model.es_consid != null ? model.es_consid.Value : 0, Interfaces.Config.Preferences.CompanyEcomProduct, 0, sendingDate, untilSendingDate, startSendingHour, endSendinghour, 2, webAttachments, Interfaces.Config.Preferences.CompanyCountry, Interfaces.Config.Preferences.CompanyVatNo, operId.ToString(), name, "user", mailTo);
        }

        /// <summary>
        /// Synchronous compose and send for a plain user. It returns the result of
        /// ComBox.SendMessage, and no contact is recorded because ComposeEmailMessage never builds
        /// one.
        /// </summary>
        public bool ComposeSendEmailMessage(int modelId, Guid operId, string mailTo, string name, string l, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            // Composing happens outside the try block, so template faults (404, 401) reach the
            // caller unchanged. Only send-time failures are turned into the generic fault.
            ComWebMessage message = ComposeEmailMessage(modelId, operId, mailTo, name, l, additionalReplacements, webAttachments);

            try
            {
                eComBox.ComBox target = new eComBox.ComBox();
                // Styles are added just before sending and not during compose. A message returned
                // by a Compose method therefore carries no portal CSS.
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                return target.SendMessage(message);
            }
            catch (Exception)
            {
                // Any exception from sending becomes a 417 ExpectationFailed fault carrying the
                // localized "try again" text. The original exception is not passed on.
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }
        }

        /// <summary>
        /// Async twin of ComposeSendEmailMessage that awaits SendMessageAsync. Composition still
        /// runs synchronously before the first await.
        /// </summary>
        public async Task<bool> ComposeSendEmailMessageAsync(int modelId, Guid operId, string mailTo, string name, string l, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            ComWebMessage message = ComposeEmailMessage(modelId, operId, mailTo, name, l, additionalReplacements, webAttachments);

            try
            {
                eComBox.ComBox target = new eComBox.ComBox();
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                return await target.SendMessageAsync(message);
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }
        }

        /// <summary>
        /// Builds an email for an individual identified by indId. Placeholders come from the
        /// individual's fields and card, caller extras, the revenue centre and company preferences.
        /// When the template is linked to a workflow that accepts individuals, the contact record
        /// to log is returned through wkf. mailTo falls back to the individual's own email.
        /// </summary>
        public ComWebMessage ComposeIndEmailMessage(int modelId, Guid indId, Guid operId, string l, out MessageContact wkf, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null, bool useQrCode = false)
        {
            spoindividuos ind;
            spoconfmailsms model = null;

            // wkf is cleared first so that it stays null whenever no workflow record applies, and
            // the send methods then get true from InsertContact.
            wkf = null;

            model = db.spoconfmailsms.Find(modelId);
            if (model == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoEncontrado, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.NotFound);
            }

            if (model.es_podeenviar != true)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoPermiteEnvio, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.Unauthorized);
            }

            // This also loads the individual into ind, and the rest of the method reads from it.
            // With useQrCode set, card codes are turned into base64 QR images.
            Dictionary<string, string> replacementValues = CreateIndReplacements(indId, out ind, l, useQrCode);

            if (additionalReplacements != null)
            {
                foreach (var item in additionalReplacements)
                {
                    // Unlike the other compose methods, extras here override individual or card
                    // values of the same key instead of throwing. The centre and #EMP.*# keys
                    // below are still added with Add, so extras must not use those keys.
                    if (replacementValues.ContainsKey(item.Key))
                    {
                        replacementValues[item.Key] = item.Value;
                    }
                    else
                    {
                        replacementValues.Add(item.Key, item.Value);
                    }
                }
            }

            // Looks up the centre linked through ind_cenidreceita. When none matches, dor is null
            // and the three centre placeholders are filled with null.
            spocentros dor = db.spocentros.FirstOrDefault(e => e.cen_id == ind.ind_cenidreceita);

            replacementValues.Add("#CEN_ID.CEN_EMAIL#", dor?.cen_email);
            replacementValues.Add("#CEN_ID.CEN_DESCRICAO#", dor?.cen_descricao);
            replacementValues.Add("#CEN_ID.CEN_TELEFONE#", dor?.cen_telefone1);

            // These keys are added after the caller's extras, so an extra carrying any of these
            // names makes Add throw.
            replacementValues.Add("#EMP.EMP_COMPANYNAME#", Interfaces.Config.Preferences.CompanyName);
            replacementValues.Add("#EMP.EMP_BUSINESSNAME#", Interfaces.Config.Preferences.CompanyBusinessName);
            replacementValues.Add("#EMP.EMP_ADDRESSDETAIL#", Interfaces.Config.Preferences.CompanyAddressDetail);
            replacementValues.Add("#EMP.EMP_POSTALCODE#", Interfaces.Config.Preferences.CompanyPostalCode);
            replacementValues.Add("#EMP.EMP_CITY#", Interfaces.Config.Preferences.CompanyCity);
            replacementValues.Add("#EMP.EMP_EMAIL#", Interfaces.Config.Preferences.CompanyEmail);
            replacementValues.Add("#EMP.EMP_TELEPHONE#", Interfaces.Config.Preferences.CompanyPhone);
            replacementValues.Add("#EMP.EMP_FAX#", Interfaces.Config.Preferences.CompanyFax);
            replacementValues.Add("#EMP.EMP_WEBSITE#", Interfaces.Config.Preferences.CompanyWebSite);
            replacementValues.Add("#EMP.EMP_LATITUDE#", Interfaces.Config.Preferences.CompanyLatitude);
            replacementValues.Add("#EMP.EMP_LONGITUDE#", Interfaces.Config.Preferences.CompanyLongitude);
            replacementValues.Add("#EMP.EMP_POLICY_LINK#", Interfaces.Config.Preferences.CompanyPrivacyPolicyLink);

            string messageData = COM.MessageComposer.Compose(model.es_mensagem, replacementValues, model.es_assinatura == true ? Interfaces.Config.Preferences.CompanyMailSignature : "", model.es_unsubscribe == true ? Interfaces.Config.Preferences.CompanyMailUnsubscribe : "", model.es_disclaimer == true ? Interfaces.Config.Preferences.CompanyMailDisclaimer : "");
            string fromMail = Interfaces.Config.Preferences.CompanyWebmaster;

            // When the template asks for it, the marker is removed and the email is sent from the
            // centre's address, but only if that address passes IsValidEmail. In any other case
            // the marker is left in the text and the webmaster address stays the sender.
            if (messageData.IndexOf("#FROM_CENTRO#") >= 0 && dor != null && Shared.Utils.Utilities.StringUtilities.IsValidEmail(dor.cen_email))
            {
                messageData = messageData.Replace("#FROM_CENTRO#", "");
                fromMail = dor.cen_email;
            }

            // A blank or whitespace mailTo falls back to the individual's stored email.
            if (string.IsNullOrWhiteSpace(mailTo))
            {
                mailTo = ind.ind_email;
            }

            // This runs after mailTo is resolved, so the unsubscribe link carries the address the
            // email actually goes to.
            if (messageData.IndexOf("##UNSUBSCRIBE_LINK##") >= 0)
            {
                messageData = messageData.Replace("##UNSUBSCRIBE_LINK##", "##UNSUBSCRIBE_LINK:" + Interfaces.Config.Preferences.CompanyUnsubscribeLink + "?appid=" + Interfaces.Config.Preferences.CompanyEcomProduct.ToString() + "&emppais=" + Interfaces.Config.Preferences.CompanyCountry + "&empnif=" + Interfaces.Config.Preferences.CompanyVatNo + "&mail=" + mailTo + "##");
            }

            DateTime fromDate = DateTime.Now;
            DateTime untilDate = fromDate.AddDays(3);
            string sendingDate = COM.DateUtils.ToJsonDate(fromDate);
            string untilSendingDate = COM.DateUtils.ToJsonDate(untilDate);
            string startSendingHour = null;
            string endSendinghour = null;

            eComBox.ComBox target = new eComBox.ComBox();
            // The individual's name and the type "person" go with the recipient. The other values
            // follow the same rules as ComposeEmailMessage: class and consid default to 0,
            // priority is 2, and the window is three days with no hour range.
            ComWebMessage message = target.CreateMessage(fromMail, mailTo, model.es_assunto, messageData, model.es_classe != null ? (int)model.es_classe : 0, (short)eCom.Interfaces.ComMessageType.Email, Guid.NewGuid().ToString(), null, model.es_id, model.es_consid != null ? model.es_consid.Value : 0, Interfaces.Config.Preferences.CompanyEcomProduct, 0, sendingDate, untilSendingDate, startSendingHour, endSendinghour, 2, webAttachments, Interfaces.Config.Preferences.CompanyCountry, Interfaces.Config.Preferences.CompanyVatNo, operId.ToString(), ind.ind_nome, "person", mailTo);

            // A contact is only prepared when the template names a workflow. A template without
            // one returns wkf as null.
            if (model.es_wkfid != null)
            {
                spoworkflow wkfmodel = db.spoworkflow.FirstOrDefault(c => c.wkf_id == model.es_wkfid);
                string contactType = "I";

                // A workflow applies when its type, upper-cased, is "A" or equals the contact type
                // "I". Any other type, or a workflow id with no row, leaves wkf null.
                if (wkfmodel != null && (wkfmodel.wkf_tipo.ToUpper() == "A" || wkfmodel.wkf_tipo.ToUpper() == contactType))
                {
                    // The notes hold the full composed body without the styles. AgendaData is
                    // today plus wkf_proxcontactodias days, so 5 gives the date five days from
                    // today, and a null day count gives no agenda date. Anexos starts empty so
                    // that attachments can be appended below.
                    wkf = new MessageContact()
                    {
                        UserID = operId,
                        TipoContacto = contactType,
                        IndEntPrpID = indId,
                        DataContacto = DateTime.Now,
                        FormaContacto = ESPORT.Enums.FormaContacto.Plataforma,
                        Disc = ind.ind_disc,
                        DorId = ind.ind_dorid,
                        WorkflowId = wkfmodel.wkf_id,
                        Assunto = model.es_assunto,
                        Notas = messageData,
                        AgendaContacto = wkfmodel.wkf_proxcontacto,
                        AgendaData = wkfmodel.wkf_proxcontactodias == null ? (DateTime?)null : DateTime.Today.AddDays(wkfmodel.wkf_proxcontactodias.Value),
                        AgendaForma = wkfmodel.wkf_proxcontactoforma,
                        Anexos = new List<Attachment>()
                    };

                    // The attachments sent with the email are copied into the contact so that
                    // InsertContact can store them against the new contact id.
                    if (webAttachments != null)
                    {
                        foreach (ComWebAttachment webAttachment in webAttachments)
                        {
                            byte[] arrayAttachment = null;

                            if (webAttachment.AttachmentBase64 != null)
                            {
                                // Attachments whose base64 is null are skipped. Invalid base64
                                // makes Convert.FromBase64String throw FormatException, and the
                                // compose call fails.
                                arrayAttachment = Convert.FromBase64String(webAttachment.AttachmentBase64);
                                wkf.Anexos.Add(new Attachment() { Data = arrayAttachment, FileName = webAttachment.Name });
                            }
                        }
                    }
                }
            }

            return message;
        }

        /// <summary>
        /// Async compose and send for an individual. indId is given as both the individual and the
        /// operator argument. The result reflects the send only, because InsertContact's return
        /// value is not assigned to r.
        /// </summary>
        public async Task<bool> ComposeSendIndEmailMessageAsync(int modelId, Guid indId, string cultureName, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null, bool useQrCode = false)
        {
            MessageContact wkf;

            // Compose faults surface before the try block and are not wrapped into the generic
            // fault.
            ComWebMessage message = ComposeIndEmailMessage(modelId, indId, indId, cultureName, out wkf, mailTo, additionalReplacements, webAttachments, useQrCode);

            bool r = false;

            try
            {
                eComBox.ComBox target = new eComBox.ComBox();
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                r = await target.SendMessageAsync(message);

                // insert contact?
                if (r)
                {
                    // The contact is inserted only after a successful send. InsertContact catches
                    // its own errors, so a failed insert neither throws nor changes the returned
                    // value here.
                    InsertContact(wkf);
                }
            }
            catch (Exception)
            {
                // Wraps send errors into a 417 fault, using cultureName for the message.
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, cultureName, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return r;
        }

        /// <summary>
        /// Synchronous compose and send for an individual with an explicit operator. Like the async
        /// version, it returns the send result and ignores whether the contact insert worked.
        /// </summary>
        public bool ComposeSendIndEmailMessage(int modelId, Guid indId, Guid operId, string cultureName, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null, bool useQrCode = false)
        {
            MessageContact wkf;

            ComWebMessage message = ComposeIndEmailMessage(modelId, indId, operId, cultureName, out wkf, mailTo, additionalReplacements, webAttachments, useQrCode);

            bool r = false;

            try
            {
                eComBox.ComBox target = new eComBox.ComBox();
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                r = target.SendMessage(message);

                // insert contact?
                if (r)
                {
                    InsertContact(wkf);
                }
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, cultureName, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return r;
        }

        /// <summary>
        /// Compose and send for a prospect. Unlike the individual variants, r is overwritten by
        /// InsertContact, so the method returns false when the send worked but the contact row
        /// could not be written.
        /// </summary>
        public bool ComposeSendPrpEmailMessage(int modelId, Guid prpId, Guid operId, string l, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            MessageContact wkf;

            ComWebMessage message = ComposeProspectEmailMessage(modelId, prpId, operId, l, out wkf, mailTo, additionalReplacements, webAttachments);

            bool r = false;
            try
            {
                eComBox.ComBox target = new eComBox.ComBox();
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                r = target.SendMessage(message);

                // insert contact?
                if (r)
                {
                    // When no workflow applies, wkf is null and InsertContact returns true, so the
                    // result stays true.
                    r = InsertContact(wkf);
                }
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return r;
        }

        /// <summary>
        /// Compose and send for a company. ComposeCompanyEmailMessage never sets wkf, so
        /// InsertContact receives null and returns true, and the result equals the send result.
        /// </summary>
        public bool ComposeSendEmpEmailMessage(int modelId, int empId, Guid operId, string l, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            MessageContact wkf;
            ComWebMessage message = ComposeCompanyEmailMessage(modelId, empId, operId, l, out wkf, mailTo, additionalReplacements, webAttachments);
            bool r = false;
            try
            {
                eComBox.ComBox target = new eComBox.ComBox();
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                r = target.SendMessage(message);

                // insert contact?
                if (r)
                {
                    // For a company contact this call always returns true, because the contact
                    // passed in is null.
                    r = InsertContact(wkf);
                }
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return r;
        }

        /// <summary>
        /// Sends a message built earlier by one of the Compose methods, together with the contact
        /// that method returned. This lets a caller change the message between composing and
        /// sending. The styles are applied here, and a false insert result turns into a false
        /// return.
        /// </summary>
        public bool SendEmailMessage(ComWebMessage webMessage, string l, MessageContact wkf)
        {
            bool r = false;
            try
            {
                eComBox.ComBox target = new eComBox.ComBox();
                webMessage.Body = SetMailStyles((int)webMessage.MessageType, webMessage.Body);
                r = target.SendMessage(webMessage);

                // insert contact?
                if (r)
                {
                    // A null wkf means nothing needs to be recorded, and true is kept.
                    r = InsertContact(wkf);
                }
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return r;
        }
        #endregion

        #region SMS
        /// <summary>
        /// Composes and sends an SMS to an individual using the template's SMS text and subject.
        /// The caller can choose the priority, the date window and the hour range, and the number
        /// defaults to the individual's first mobile. A contact is recorded when the workflow rules
        /// below apply.
        /// </summary>
        public async Task<bool> ComposeSendSMSMessageAsync(int modelId, Guid indId, Guid operId, string l, string smsTo = null, Dictionary<string, string> additionalReplacements = null, int priority = 2, DateTime? fromDate = null, DateTime? untilDate = null, string startHour = "08:00", string endHour = "22:00")
        {
            spoconfmailsms model = null;
            MessageContact wkf = null;

            model = db.spoconfmailsms.Find(modelId);
            bool res = false;
            if (model == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoEncontrado, l, new List<string> { "SMS", modelId.ToString() }), System.Net.HttpStatusCode.NotFound);
            }

            // This uses the separate SMS permission flag. A template enabled only for email is
            // rejected here with 401.
            if (model.es_podeenviarsms != true)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoPermiteEnvio, l, new List<string> { "SMS", modelId.ToString() }), System.Net.HttpStatusCode.Unauthorized);
            }

            // useQrCode is not passed, so card codes stay as plain text in SMS messages.
            Dictionary<string, string> replacementValues = CreateIndReplacements(indId, out spoindividuos ind, l);

            if (additionalReplacements != null)
            {
                foreach (var item in additionalReplacements)
                {
                    // Extras are added with Add, so any key already produced for the individual or
                    // card makes this throw ArgumentException.
                    replacementValues.Add(item.Key, item.Value);
                }
            }

            // The SMS text is merged with the email signature, unsubscribe and disclaimer
            // preferences whenever the template flags ask for them.
            string messageData = COM.MessageComposer.Compose(model.es_mensagemsms, replacementValues, model.es_assinatura == true ? Interfaces.Config.Preferences.CompanyMailSignature : "", model.es_unsubscribe == true ? Interfaces.Config.Preferences.CompanyMailUnsubscribe : "", model.es_disclaimer == true ? Interfaces.Config.Preferences.CompanyMailDisclaimer : "");

            // The window defaults to now through now plus one day, which is shorter than the three
            // days used by the synchronous SMS methods.
            string startDate = COM.DateUtils.ToJsonDate(fromDate != null ? fromDate.Value : DateTime.Now);
            string endDate = COM.DateUtils.ToJsonDate(untilDate != null ? untilDate.Value : DateTime.Now.AddDays(1));

            // Null or whitespace hours fall back to 08:00–22:00, the same as the parameter
            // defaults, so an empty string from a caller does not clear the range.
            if (string.IsNullOrWhiteSpace(startHour))
            {
                startHour = "08:00";
            }
            if (string.IsNullOrWhiteSpace(endHour))
            {
                endHour = "22:00";
            }
            // A blank number falls back to ind_telemovel1. If that is also empty, the message is
            // built with an empty recipient.
            if (string.IsNullOrWhiteSpace(smsTo))
            {
                smsTo = ind.ind_telemovel1;
            }

            eComBox.ComBox target = new eComBox.ComBox();

            // The sender is the configured SMS originator rather than an email address. No
            // attachments are passed, and priority and hours come from the parameters.
            ComWebMessage message = target.CreateMessage(Interfaces.Config.Preferences.CompanySMSOriginator, smsTo, model.es_assuntosms, messageData, model.es_classe != null ? (int)model.es_classe : 0, (short)eCom.Interfaces.ComMessageType.SMS, Guid.NewGuid().ToString(), null, model.es_id, model.es_consid != null ? model.es_consid.Value : 0, Interfaces.Config.Preferences.CompanyEcomProduct, 0, startDate, endDate, startHour, endHour, priority, null, Interfaces.Config.Preferences.CompanyCountry, Interfaces.Config.Preferences.CompanyVatNo, operId.ToString(), ind.ind_nome, "person", smsTo);

            // The contact subject uses the template's email subject es_assunto, not es_assuntosms,
            // while the notes hold the SMS text.
            if (model.es_wkfid != null)
            {
                spoworkflow wkfmodel = db.spoworkflow.FirstOrDefault(c => c.wkf_id == model.es_wkfid);
                string contactType = "I";
                if (wkfmodel != null && (wkfmodel.wkf_tipo.ToUpper() == "A" || wkfmodel.wkf_tipo.ToUpper() == contactType))
                {
                    wkf = new MessageContact()
                    {
                        UserID = operId,
                        TipoContacto = contactType,
                        IndEntPrpID = indId,
                        DataContacto = DateTime.Now,
                        FormaContacto = ESPORT.Enums.FormaContacto.Plataforma,
                        Disc = ind.ind_disc,
                        DorId = ind.ind_dorid,
                        WorkflowId = wkfmodel.wkf_id,
                        Assunto = model.es_assunto,
                        Notas = messageData,
                        AgendaContacto = wkfmodel.wkf_proxcontacto,
                        AgendaData = wkfmodel.wkf_proxcontactodias == null ? (DateTime?)null : DateTime.Today.AddDays(wkfmodel.wkf_proxcontactodias.Value),
                        AgendaForma = wkfmodel.wkf_proxcontactoforma,
                        Anexos = null
                    };
                }
            }

            try
            {
                // SetMailStyles leaves SMS bodies unchanged apart from turning a null body into an
                // empty string, because it only styles email-type messages.
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                res = await target.SendMessageAsync(message);

                // insert contact?
                if (res && wkf != null)
                {
                    // Here res is replaced by the insert result, so a sent SMS whose contact
                    // insert fails returns false.
                    res = InsertContact(wkf);
                }
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return res;
        }

        /// <summary>
        /// Synchronous SMS to an individual. It works like the async version but always uses a
        /// three-day window from now, and it has no date parameters.
        /// </summary>
        public bool ComposeSendSMSMessage(int modelId, Guid indId, Guid operId, string l, string smsTo = null, Dictionary<string, string> additionalReplacements = null, int priority = 2, string startHour = "08:00", string endHour = "22:00")
        {
            spoconfmailsms model = null;
            MessageContact wkf = null;

            model = db.spoconfmailsms.Find(modelId);
            bool res = false;
            if (model == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoEncontrado, l, new List<string> { "SMS", modelId.ToString() }), System.Net.HttpStatusCode.NotFound);
            }

            if (model.es_podeenviarsms != true)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoPermiteEnvio, l, new List<string> { "SMS", modelId.ToString() }), System.Net.HttpStatusCode.Unauthorized);
            }

            Dictionary<string, string> replacementValues = CreateIndReplacements(indId, out spoindividuos ind, l);

            if (additionalReplacements != null)
            {
                foreach (var item in additionalReplacements)
                {
                    replacementValues.Add(item.Key, item.Value);
                }
            }

            string messageData = COM.MessageComposer.Compose(model.es_mensagemsms, replacementValues, model.es_assinatura == true ? Interfaces.Config.Preferences.CompanyMailSignature : "", model.es_unsubscribe == true ? Interfaces.Config.Preferences.CompanyMailUnsubscribe : "", model.es_disclaimer == true ? Interfaces.Config.Preferences.CompanyMailDisclaimer : "");

            // The window is fixed at three days from now.
            DateTime fromDate = DateTime.Now;
            DateTime untilDate = fromDate.AddDays(3);
            string sendingDate = COM.DateUtils.ToJsonDate(fromDate);
            string untilSendingDate = COM.DateUtils.ToJsonDate(untilDate);

            if (string.IsNullOrWhiteSpace(startHour))
            {
                startHour = "08:00";
            }
            if (string.IsNullOrWhiteSpace(endHour))
            {
                endHour = "22:00";
            }
            if (string.IsNullOrWhiteSpace(smsTo))
            {
                smsTo = ind.ind_telemovel1;
            }

            eComBox.ComBox target = new eComBox.ComBox();

            ComWebMessage message = target.CreateMessage(Interfaces.Config.Preferences.CompanySMSOriginator, smsTo, model.es_assuntosms, messageData, model.es_classe != null ? (int)model.es_classe : 0, (short)eCom.Interfaces.ComMessageType.SMS, Guid.NewGuid().ToString(), null, model.es_id, model.es_consid != null ? model.es_consid.Value : 0, Interfaces.Config.Preferences.CompanyEcomProduct, 0, sendingDate, untilSendingDate, startHour, endHour, priority, null, Interfaces.Config.Preferences.CompanyCountry, Interfaces.Config.Preferences.CompanyVatNo, operId.ToString(), ind.ind_nome, "person", smsTo);

            if (model.es_wkfid != null)
            {
                spoworkflow wkfmodel = db.spoworkflow.FirstOrDefault(c => c.wkf_id == model.es_wkfid);
                string contactType = "I";
                if (wkfmodel != null && (wkfmodel.wkf_tipo.ToUpper() == "A" || wkfmodel.wkf_tipo.ToUpper() == contactType))
                {
                    wkf = new MessageContact()
                    {
                        UserID = operId,
                        TipoContacto = contactType,
                        IndEntPrpID = indId,
                        DataContacto = DateTime.Now,
                        FormaContacto = ESPORT.Enums.FormaContacto.Plataforma,
                        Disc = ind.ind_disc,
                        DorId = ind.ind_dorid,
                        WorkflowId = wkfmodel.wkf_id,
                        Assunto = model.es_assunto,
                        Notas = messageData,
                        AgendaContacto = wkfmodel.wkf_proxcontacto,
                        AgendaData = wkfmodel.wkf_proxcontactodias == null ? (DateTime?)null : DateTime.Today.AddDays(wkfmodel.wkf_proxcontactodias.Value),
                        AgendaForma = wkfmodel.wkf_proxcontactoforma,
                        Anexos = null
                    };
                }
            }

            try
            {
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                res = target.SendMessage(message);

                // insert contact?
                if (res && wkf != null)
                {
                    res = InsertContact(wkf);
                }
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return res;
        }

        /// <summary>
        /// Composes and sends an SMS to an entity. No workflow contact is built or inserted, so the
        /// result is the raw send outcome.
        /// </summary>
        public bool ComposeSendEntitySMSMessage(int modelId, Guid entId, Guid operId, string l, string smsTo = null, Dictionary<string, string> additionalReplacements = null, int priority = 2, string startHour = "08:00", string endHour = "22:00")
        {
            spoconfmailsms model = null;

            model = db.spoconfmailsms.Find(modelId);
            bool res = false;
            if (model == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoEncontrado, l, new List<string> { "SMS", modelId.ToString() }), System.Net.HttpStatusCode.NotFound);
            }

            if (model.es_podeenviarsms != true)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoPermiteEnvio, l, new List<string> { "SMS", modelId.ToString() }), System.Net.HttpStatusCode.Unauthorized);
            }

            Dictionary<string, string> replacementValues = CreateEntityReplacements(entId, out spoentidades ent, l);

            if (additionalReplacements != null)
            {
                foreach (var item in additionalReplacements)
                {
                    replacementValues.Add(item.Key, item.Value);
                }
            }

            string messageData = COM.MessageComposer.Compose(model.es_mensagemsms, replacementValues, model.es_assinatura == true ? Interfaces.Config.Preferences.CompanyMailSignature : "", model.es_unsubscribe == true ? Interfaces.Config.Preferences.CompanyMailUnsubscribe : "", model.es_disclaimer == true ? Interfaces.Config.Preferences.CompanyMailDisclaimer : "");

            DateTime fromDate = DateTime.Now;
            DateTime untilDate = fromDate.AddDays(3);
            string sendingDate = COM.DateUtils.ToJsonDate(fromDate);
            string untilSendingDate = COM.DateUtils.ToJsonDate(untilDate);

            if (string.IsNullOrWhiteSpace(startHour))
            {
                startHour = "08:00";
            }
            if (string.IsNullOrWhiteSpace(endHour))
            {
                endHour = "22:00";
            }
            if (string.IsNullOrWhiteSpace(smsTo))
            {
                // A blank number falls back to the entity's ent_telefone, since entities have no
                // mobile field here.
                smsTo = ent.ent_telefone;
            }

            eComBox.ComBox target = new eComBox.ComBox();

            // The recipient is tagged "entity" with the entity's name.
            ComWebMessage message = target.CreateMessage(Interfaces.Config.Preferences.CompanySMSOriginator, smsTo, model.es_assuntosms, messageData, model.es_classe != null ? (int)model.es_classe : 0, (short)eCom.Interfaces.ComMessageType.SMS, Guid.NewGuid().ToString(), null, model.es_id, model.es_consid != null ? model.es_consid.Value : 0, Interfaces.Config.Preferences.CompanyEcomProduct, 0, sendingDate, untilSendingDate, startHour, endHour, priority, null, Interfaces.Config.Preferences.CompanyCountry, Interfaces.Config.Preferences.CompanyVatNo, operId.ToString(), ent.ent_nome, "entity", smsTo);

            try
            {
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                // No InsertContact follows, so entity SMS sends are never logged as contacts.
                res = target.SendMessage(message);
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return res;
        }
        #endregion

        #region Replacements
        /// <summary>
        /// Turns an individual and its "U" card into placeholder values keyed "#FIELDNAME#". Only
        /// properties listed in MESSAGE_IND_REPLACEMENT_FIELDS or MESSAGE_CARD_REPLACEMENT_FIELDS
        /// are used, and values are localized through l. The individual is returned through ind so
        /// that callers can read addresses, names and ids. The #LBL_ACOMPANHANTE# key is only
        /// present when a card was found.
        /// </summary>
        public Dictionary<string, string> CreateIndReplacements(Guid indId, out spoindividuos ind, string l, bool useQrCode = false)
        {
            spocartoes card = null;

            Dictionary<string, string> replacements = new Dictionary<string, string>();

            // FirstOrDefault gives null when no individual has this id. The property reads below
            // require an existing individual, so the caller must pass a valid id.
            ind = db.spoindividuos.FirstOrDefault(c => c.ind_id == indId);

            // Without a card collection, card stays null and only individual fields are returned.
            if (ind.spocartoes != null)
            {
                // Takes the first card whose type is "U", compared case-insensitively under the
                // current culture. Other card types are ignored.
                card = ind.spocartoes.FirstOrDefault(c => c.car_tipo.Equals("U", StringComparison.CurrentCultureIgnoreCase));
            }
            // Reflection goes over the runtime type's public instance properties and keeps only
            // those whose names are in the configured field list. As a result, adding a field to
            // that list is enough to expose it as a placeholder.
            foreach (var item in ind.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase).Where(e => Interfaces.Constants.MESSAGE_IND_REPLACEMENT_FIELDS.Contains(e.Name)).ToArray())
            {
                // A null property value stays as an empty string, so the placeholder is still
                // replaced, with nothing.
                string itemValue = string.Empty;
                var value = item.GetValue(ind);
                if (value != null)
                {
                    // "M" maps to the localized M text, and any other non-null value maps to the
                    // localized F text.
                    if (item.Name == "ind_sexo")
                    {
                        itemValue = (string)value == "M" ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.M, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.F, l, null);
                    }
                    else if (value.IsDateTimeType())
                    {
                        // Dates are written with ToShortDateString under the thread's current
                        // culture. l only affects the resource texts.
                        if (value.IsNullable())
                        {
                            DateTime? dv = (DateTime?)value;
                            itemValue = dv.HasValue ? dv.Value.ToShortDateString() : null;
                        }
                        else
                        {
                            itemValue = ((DateTime)value).ToShortDateString();
                        }
                    }
                    else if (value.GetType() == typeof(bool) || value.GetType() == typeof(bool?))
                    {
                        // Reflection boxes a bool? that has a value as a plain bool, so nullable
                        // booleans also end up in this branch. They are shown as the localized yes
                        // or no text.
                        if (value.IsNullable())
                        {
                            itemValue = ((bool?)value).Value ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Sim, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Nao, l, null);
                        }
                        else
                        {
                            itemValue = (bool)value ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Sim, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Nao, l, null);
                        }
                    }
                    else
                    {
                        itemValue = value.ToString();
                    }
                }
                // Keys are the property names upper-cased and wrapped in #. For example, ind_nome
                // becomes "#IND_NOME#".
                replacements.Add("#" + item.Name.ToUpper() + "#", itemValue);
            }

            // hasCompanion records whether the companion label was added, so that the label key is
            // added exactly once for every card.
            if (card != null)
            {
                bool hasCompanion = false;
                // Card properties go through the same reflection filter, using the card field
                // list.
                foreach (var item in card.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase).Where(e => Interfaces.Constants.MESSAGE_CARD_REPLACEMENT_FIELDS.Contains(e.Name)).ToArray())
                {
                    string itemValue = string.Empty;
                    var value = item.GetValue(card);
                    if (value != null)
                    {
                        // With useQrCode set, the barcode placeholder is replaced by a base64 QR
                        // image when either the barcode or the key is present. Without the flag,
                        // the raw value is kept.
                        if (item.Name.Equals("car_codbarras", StringComparison.InvariantCultureIgnoreCase) & useQrCode && (!string.IsNullOrWhiteSpace(card.car_codbarras) || !string.IsNullOrWhiteSpace(card.car_chave)))
                        {
                            string barCodeQrCodeBase64 = string.Empty;
                            try
                            {
                                BLLv3.Users.QRGenerator qrGenerator = new BLLv3.Users.QRGenerator();
                                // The barcode is encoded when present, and car_chave is used
                                // otherwise. Any error from the generator leaves the placeholder
                                // as an empty string instead of failing the message.
                                barCodeQrCodeBase64 = qrGenerator.QRCodeBase64(string.IsNullOrWhiteSpace(card.car_codbarras) ? card.car_chave : card.car_codbarras);
                            }
                            catch (Exception)
                            {
                            }

                            // When the barcode value itself is non-null, this branch can still run
                            // on car_chave alone. That happens when the barcode is blank but the
                            // key is set.
                            itemValue = barCodeQrCodeBase64;
                        }
                        else if (item.Name.Equals("car_acompanhante", StringComparison.InvariantCultureIgnoreCase) & useQrCode && !string.IsNullOrWhiteSpace(card.car_acompanhante))
                        {
                            string barCodeQrCodeBase64 = string.Empty;
                            try
                            {
                                // As with the barcode, a failed QR generation yields an empty
                                // string.
                                barCodeQrCodeBase64 = new BLLv3.Users.QRGenerator().QRCodeBase64(card.car_acompanhante);
                            }
                            catch (Exception)
                            {
                            }

                            itemValue = barCodeQrCodeBase64;
                            // The companion label text comes from configuration row 3050 when that
                            // row holds a non-blank value. Otherwise the built-in default text is
                            // used.
                            var conf = db.spoconf.Find(3050);
                            string fieldValue = string.Empty;
                            if ((conf != null) && (!string.IsNullOrWhiteSpace(conf.spo_valor)))
                            {
                                fieldValue = conf.spo_valor;
                            }
                            else
                            {
                                fieldValue = "Utilize este QRCode para o seu convidado";
                            }
                            // This label is added only in the QR companion case. The hasCompanion
                            // flag below adds an empty label in every other case.
                            replacements.Add("#LBL_ACOMPANHANTE#", fieldValue);
                            hasCompanion = true;
                        }
                        else
                        {
                            itemValue = value.ToString();
                        }
                    }
                    replacements.Add("#" + item.Name.ToUpper() + "#", itemValue);
                }

                // Ensures #LBL_ACOMPANHANTE# is always present, as an empty value, when a card
                // exists but no companion QR was produced.
                if (!hasCompanion)
                {
                    replacements.Add("#LBL_ACOMPANHANTE#", "");
                }
            }

            return replacements;
        }

        /// <summary>
        /// Builds an email for a prospect. It follows the individual flow, but the centre comes
        /// through the prospect's project link, the recipient is tagged "prospect", and workflow
        /// contacts use type "P". Extras are added with Add, so duplicate keys throw.
        /// </summary>
        public ComWebMessage ComposeProspectEmailMessage(int modelId, Guid prpId, Guid operId, string l, out MessageContact wkf, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            spoprospectind prp;
            spoconfmailsms model = null;

            wkf = null;

            model = db.spoconfmailsms.Find(modelId);
            if (model == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoEncontrado, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.NotFound);
            }

            if (model.es_podeenviar != true)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoPermiteEnvio, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.Unauthorized);
            }

            // Loads the prospect into prp. The method reads its email, name, disc, dorid and
            // project link further down.
            Dictionary<string, string> replacementValues = CreateProspectReplacements(prpId, out prp, l);

            if (additionalReplacements != null)
            {
                foreach (var item in additionalReplacements)
                {
                    replacementValues.Add(item.Key, item.Value);
                }
            }

            spocentros dor = null;

            // The centre is reached through spocenproj.cpr_cenid. Without a project link, dor
            // stays null and the centre placeholders are null.
            if (prp.spocenproj != null)
            {
                dor = db.spocentros.FirstOrDefault(e => e.cen_id == prp.spocenproj.cpr_cenid);
            }


            replacementValues.Add("#CEN_ID.CEN_EMAIL#", dor?.cen_email);
            replacementValues.Add("#CEN_ID.CEN_DESCRICAO#", dor?.cen_descricao);
            replacementValues.Add("#CEN_ID.CEN_TELEFONE#", dor?.cen_telefone1);

            replacementValues.Add("#EMP.EMP_COMPANYNAME#", Interfaces.Config.Preferences.CompanyName);
            replacementValues.Add("#EMP.EMP_BUSINESSNAME#", Interfaces.Config.Preferences.CompanyBusinessName);
            replacementValues.Add("#EMP.EMP_ADDRESSDETAIL#", Interfaces.Config.Preferences.CompanyAddressDetail);
            replacementValues.Add("#EMP.EMP_POSTALCODE#", Interfaces.Config.Preferences.CompanyPostalCode);
            replacementValues.Add("#EMP.EMP_CITY#", Interfaces.Config.Preferences.CompanyCity);
            replacementValues.Add("#EMP.EMP_EMAIL#", Interfaces.Config.Preferences.CompanyEmail);
            replacementValues.Add("#EMP.EMP_TELEPHONE#", Interfaces.Config.Preferences.CompanyPhone);
            replacementValues.Add("#EMP.EMP_FAX#", Interfaces.Config.Preferences.CompanyFax);
            replacementValues.Add("#EMP.EMP_WEBSITE#", Interfaces.Config.Preferences.CompanyWebSite);
            replacementValues.Add("#EMP.EMP_LATITUDE#", Interfaces.Config.Preferences.CompanyLatitude);
            replacementValues.Add("#EMP.EMP_LONGITUDE#", Interfaces.Config.Preferences.CompanyLongitude);
            replacementValues.Add("#EMP.EMP_POLICY_LINK#", Interfaces.Config.Preferences.CompanyPrivacyPolicyLink);


            string messageData = COM.MessageComposer.Compose(model.es_mensagem, replacementValues, model.es_assinatura == true ? Interfaces.Config.Preferences.CompanyMailSignature : "", model.es_unsubscribe == true ? Interfaces.Config.Preferences.CompanyMailUnsubscribe : "", model.es_disclaimer == true ? Interfaces.Config.Preferences.CompanyMailDisclaimer : "");
            string fromMail = Interfaces.Config.Preferences.CompanyWebmaster;

            // The sender switch works as in the individual email: the marker is removed and the
            // centre email is used only when that address is valid.
            if (messageData.IndexOf("#FROM_CENTRO#") >= 0 && dor != null && Shared.Utils.Utilities.StringUtilities.IsValidEmail(dor.cen_email))
            {
                messageData = messageData.Replace("#FROM_CENTRO#", "");
                fromMail = dor.cen_email;
            }

            if (string.IsNullOrWhiteSpace(mailTo))
            {
                // A blank mailTo falls back to the prospect's prp_email.
                mailTo = prp.prp_email;
            }

            if (messageData.IndexOf("##UNSUBSCRIBE_LINK##") >= 0)
            {
                messageData = messageData.Replace("##UNSUBSCRIBE_LINK##", "##UNSUBSCRIBE_LINK:" + Interfaces.Config.Preferences.CompanyUnsubscribeLink + "?appid=" + Interfaces.Config.Preferences.CompanyEcomProduct.ToString() + "&emppais=" + Interfaces.Config.Preferences.CompanyCountry + "&empnif=" + Interfaces.Config.Preferences.CompanyVatNo + "&mail=" + mailTo + "##");
            }

            DateTime fromDate = DateTime.Now;
            DateTime untilDate = fromDate.AddDays(3);
            string sendingDate = COM.DateUtils.ToJsonDate(fromDate);
            string untilSendingDate = COM.DateUtils.ToJsonDate(untilDate);
            string startSendingHour = null;
            string endSendinghour = null;

            eComBox.ComBox target = new eComBox.ComBox();
            // The prospect's name and the type "prospect" go with the recipient.
            ComWebMessage message = target.CreateMessage(fromMail, mailTo, model.es_assunto, messageData, model.es_classe != null ? (int)model.es_classe : 0, (short)eCom.Interfaces.ComMessageType.Email, Guid.NewGuid().ToString(), null, model.es_id, model.es_consid != null ? model.es_consid.Value : 0, Interfaces.Config.Preferences.CompanyEcomProduct, 0, sendingDate, untilSendingDate, startSendingHour, endSendinghour, 2, webAttachments, Interfaces.Config.Preferences.CompanyCountry, Interfaces.Config.Preferences.CompanyVatNo, operId.ToString(), prp.prp_nome, "prospect", mailTo);


            if (model.es_wkfid != null)
            {
                spoworkflow wkfmodel = db.spoworkflow.FirstOrDefault(c => c.wkf_id == model.es_wkfid);
                // Prospect contacts use type "P", so only workflows of type "A" or "P" produce a
                // contact.
                string contactType = "P";

                if (wkfmodel != null && (wkfmodel.wkf_tipo.ToUpper() == "A" || wkfmodel.wkf_tipo.ToUpper() == contactType))
                {
                    wkf = new MessageContact()
                    {
                        UserID = operId,
                        TipoContacto = contactType,
                        IndEntPrpID = prpId,
                        DataContacto = DateTime.Now,
                        FormaContacto = ESPORT.Enums.FormaContacto.Plataforma,
                        Disc = prp.prp_disc,
                        DorId = prp.prp_dorid,
                        WorkflowId = wkfmodel.wkf_id,
                        Assunto = model.es_assunto,
                        Notas = messageData,
                        AgendaContacto = wkfmodel.wkf_proxcontacto,
                        AgendaData = wkfmodel.wkf_proxcontactodias == null ? (DateTime?)null : DateTime.Today.AddDays(wkfmodel.wkf_proxcontactodias.Value),
                        AgendaForma = wkfmodel.wkf_proxcontactoforma,
                        Anexos = new List<Attachment>()
                    };

                    if (webAttachments != null)
                    {
                        foreach (ComWebAttachment webAttachment in webAttachments)
                        {
                            byte[] arrayAttachment = null;

                            if (webAttachment.AttachmentBase64 != null)
                            {
                                arrayAttachment = Convert.FromBase64String(webAttachment.AttachmentBase64);
                                wkf.Anexos.Add(new Attachment() { Data = arrayAttachment, FileName = webAttachment.Name });
                            }
                        }
                    }
                }
            }

            return message;
        }

        /// <summary>
        /// Builds "#FIELDNAME#" placeholders from the prospect's properties listed in
        /// MESSAGE_PRP_REPLACEMENT_FIELDS. It uses the same formatting rules as the individual
        /// version but has no card handling. The prospect is returned through prp, and the id must
        /// exist for the reflection call to work.
        /// </summary>
        public Dictionary<string, string> CreateProspectReplacements(Guid prpId, out spoprospectind prp, string l)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();

            prp = db.spoprospectind.FirstOrDefault(c => c.prp_id == prpId);
            foreach (var item in prp.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase).Where(e => Interfaces.Constants.MESSAGE_PRP_REPLACEMENT_FIELDS.Contains(e.Name)).ToArray())
            {
                string itemValue = string.Empty;
                var value = item.GetValue(prp);
                if (value != null)
                {
                    // prp_sexo is localized like ind_sexo: "M" maps to the M text, and any other
                    // value maps to the F text.
                    if (item.Name == "prp_sexo")
                    {
                        itemValue = (string)value == "M" ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.M, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.F, l, null);
                    }
                    else if (value.IsDateTimeType())
                    {
                        if (value.IsNullable())
                        {
                            DateTime? dv = (DateTime?)value;
                            itemValue = dv.HasValue ? dv.Value.ToShortDateString() : null;
                        }
                        else
                        {
                            itemValue = ((DateTime)value).ToShortDateString();
                        }
                    }
                    else if (value.GetType() == typeof(bool) || value.GetType() == typeof(bool?))
                    {
                        if (value.IsNullable())
                        {
                            itemValue = ((bool?)value).Value ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Sim, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Nao, l, null);
                        }
                        else
                        {
                            itemValue = (bool)value ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Sim, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Nao, l, null);
                        }
                    }
                    else
                    {
                        itemValue = value.ToString();
                    }
                }
                // For example, prp_nome becomes "#PRP_NOME#". Names repeat no key, so Add cannot
                // collide here.
                replacements.Add("#" + item.Name.ToUpper() + "#", itemValue);
            }

            return replacements;
        }

        /// <summary>
        /// Builds an email for a company record identified by an integer id. There are no centre
        /// placeholders, no #FROM_CENTRO# switch and no workflow contact, so wkf is always null.
        /// The recipient defaults to the company email.
        /// </summary>
        public ComWebMessage ComposeCompanyEmailMessage(int modelId, int empId, Guid operId, string l, out MessageContact wkf, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            spoconfmailsms model = null;

            wkf = null;

            model = db.spoconfmailsms.Find(modelId);
            if (model == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoEncontrado, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.NotFound);
            }

            if (model.es_podeenviar != true)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoPermiteEnvio, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.Unauthorized);
            }

            // Loads the company into emp. Its emp_email and emp_businessname are used further
            // down.
            Dictionary<string, string> replacementValues = CreateCompanyReplacements(empId, out empresa emp, l);

            if (additionalReplacements != null)
            {
                foreach (var item in additionalReplacements)
                {
                    replacementValues.Add(item.Key, item.Value);
                }
            }

            string messageData = COM.MessageComposer.Compose(model.es_mensagem, replacementValues, model.es_assinatura == true ? Interfaces.Config.Preferences.CompanyMailSignature : "", model.es_unsubscribe == true ? Interfaces.Config.Preferences.CompanyMailUnsubscribe : "", model.es_disclaimer == true ? Interfaces.Config.Preferences.CompanyMailDisclaimer : "");

            // Company emails always go out from the webmaster address.
            string fromMail = Interfaces.Config.Preferences.CompanyWebmaster;
            if (string.IsNullOrWhiteSpace(mailTo))
            {
                mailTo = emp.emp_email;
            }

            if (messageData.IndexOf("##UNSUBSCRIBE_LINK##") >= 0)
            {
                messageData = messageData.Replace("##UNSUBSCRIBE_LINK##", "##UNSUBSCRIBE_LINK:" + Interfaces.Config.Preferences.CompanyUnsubscribeLink + "?appid=" + Interfaces.Config.Preferences.CompanyEcomProduct.ToString() + "&emppais=" + Interfaces.Config.Preferences.CompanyCountry + "&empnif=" + Interfaces.Config.Preferences.CompanyVatNo + "&mail=" + mailTo + "##");
            }

            DateTime fromDate = DateTime.Now;
            DateTime untilDate = fromDate.AddDays(3);
            string sendingDate = COM.DateUtils.ToJsonDate(fromDate);
            string untilSendingDate = COM.DateUtils.ToJsonDate(untilDate);
            string startSendingHour = null;
            string endSendinghour = null;

            eComBox.ComBox target = new eComBox.ComBox();
            // The business name is used as the recipient name, with type "company".
            return target.CreateMessage(fromMail, mailTo, model.es_assunto, messageData, model.es_classe != null ? (int)model.es_classe : 0, (short)eCom.Interfaces.ComMessageType.Email, Guid.NewGuid().ToString(), null, model.es_id, model.es_consid != null ? model.es_consid.Value : 0, Interfaces.Config.Preferences.CompanyEcomProduct, 0, sendingDate, untilSendingDate, startSendingHour, endSendinghour, 2, webAttachments, Interfaces.Config.Preferences.CompanyCountry, Interfaces.Config.Preferences.CompanyVatNo, operId.ToString(), emp.emp_businessname, "company", mailTo);
        }

        /// <summary>
        /// Builds "#FIELDNAME#" placeholders from the company properties listed in
        /// MESSAGE_EMP_REPLACEMENT_FIELDS. Dates and booleans are formatted as in the other
        /// builders. The company must exist, because FirstOrDefault gives null for an unknown id.
        /// </summary>
        public Dictionary<string, string> CreateCompanyReplacements(int empId, out empresa company, string l)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();

            company = db.empresa.FirstOrDefault(c => c.emp_id == empId);
            foreach (var item in company.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase).Where(e => Interfaces.Constants.MESSAGE_EMP_REPLACEMENT_FIELDS.Contains(e.Name)).ToArray())
            {
                string itemValue = string.Empty;
                var value = item.GetValue(company);
                if (value != null)
                {
                    // Companies have no sex field, so only date, boolean and plain ToString
                    // formatting apply.
                    if (value.IsDateTimeType())
                    {
                        if (value.IsNullable())
                        {
                            DateTime? dv = (DateTime?)value;
                            itemValue = dv.HasValue ? dv.Value.ToShortDateString() : null;
                        }
                        else
                        {
                            itemValue = ((DateTime)value).ToShortDateString();
                        }
                    }
                    else if (value.GetType() == typeof(bool) || value.GetType() == typeof(bool?))
                    {
                        if (value.IsNullable())
                        {
                            itemValue = ((bool?)value).Value ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Sim, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Nao, l, null);
                        }
                        else
                        {
                            itemValue = (bool)value ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Sim, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Nao, l, null);
                        }
                    }
                    else
                    {
                        itemValue = value.ToString();
                    }
                }
                replacements.Add("#" + item.Name.ToUpper() + "#", itemValue);
            }

            return replacements;
        }

        /// <summary>
        /// Compose and send for an entity. ComposeEntityEmailMessage never sets wkf, so the
        /// InsertContact call receives null, and the result is the send outcome.
        /// </summary>
        public bool ComposeSendEntityEmailMessage(int modelId, Guid entId, Guid operId, string l, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            MessageContact wkf;

            ComWebMessage message = ComposeEntityEmailMessage(modelId, entId, operId, l, out wkf, mailTo, additionalReplacements, webAttachments);

            bool r = false;
            try
            {
                eComBox.ComBox target = new eComBox.ComBox();
                message.Body = SetMailStyles((int)message.MessageType, message.Body);
                r = target.SendMessage(message);

                // insert contact?
                if (r)
                {
                    // With a null contact, this call only returns true and writes nothing.
                    InsertContact(wkf);
                }
            }
            catch (Exception)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), System.Net.HttpStatusCode.ExpectationFailed);
            }

            return r;
        }

        /// <summary>
        /// Builds an email for an entity. It uses the entity's placeholders, caller extras (added
        /// with Add, so duplicates throw) and the webmaster sender, and tags the recipient
        /// "entity". No centre or company preference placeholders are added, unlike the other
        /// record-based email builders.
        /// </summary>
        public ComWebMessage ComposeEntityEmailMessage(int modelId, Guid entId, Guid operId, string l, out MessageContact wkf, string mailTo = null, Dictionary<string, string> additionalReplacements = null, List<ComWebAttachment> webAttachments = null)
        {
            spoconfmailsms model = null;

            wkf = null;

            model = db.spoconfmailsms.Find(modelId);
            if (model == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoEncontrado, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.NotFound);
            }

            if (model.es_podeenviar != true)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.ModeloNaoPermiteEnvio, l, new List<string> { "Email", modelId.ToString() }), System.Net.HttpStatusCode.Unauthorized);
            }

            Dictionary<string, string> replacementValues = CreateEntityReplacements(entId, out spoentidades ent, l);

            if (additionalReplacements != null)
            {
                foreach (var item in additionalReplacements)
                {
                    replacementValues.Add(item.Key, item.Value);
                }
            }

            string messageData = COM.MessageComposer.Compose(model.es_mensagem, replacementValues, model.es_assinatura == true ? Interfaces.Config.Preferences.CompanyMailSignature : "", model.es_unsubscribe == true ? Interfaces.Config.Preferences.CompanyMailUnsubscribe : "", model.es_disclaimer == true ? Interfaces.Config.Preferences.CompanyMailDisclaimer : "");

            string fromMail = Interfaces.Config.Preferences.CompanyWebmaster;
            if (string.IsNullOrWhiteSpace(mailTo))
            {
                // A blank mailTo falls back to the entity's ent_email.
                mailTo = ent.ent_email;
            }

            if (messageData.IndexOf("##UNSUBSCRIBE_LINK##") >= 0)
            {
                messageData = messageData.Replace("##UNSUBSCRIBE_LINK##", "##UNSUBSCRIBE_LINK:" + Interfaces.Config.Preferences.CompanyUnsubscribeLink + "?appid=" + Interfaces.Config.Preferences.CompanyEcomProduct.ToString() + "&emppais=" + Interfaces.Config.Preferences.CompanyCountry + "&empnif=" + Interfaces.Config.Preferences.CompanyVatNo + "&mail=" + mailTo + "##");
            }

            DateTime fromDate = DateTime.Now;
            DateTime untilDate = fromDate.AddDays(3);
            string sendingDate = COM.DateUtils.ToJsonDate(fromDate);
            string untilSendingDate = COM.DateUtils.ToJsonDate(untilDate);
            string startSendingHour = null;
            string endSendinghour = null;

            // The entity's name is used as the recipient name.
            return new eComBox.ComBox().CreateMessage(fromMail, mailTo, model.es_assunto, messageData, model.es_classe != null ? (int)model.es_classe : 0, (short)eCom.Interfaces.ComMessageType.Email, Guid.NewGuid().ToString(), null, model.es_id, model.es_consid != null ? model.es_consid.Value : 0, Interfaces.Config.Preferences.CompanyEcomProduct, 0, sendingDate, untilSendingDate, startSendingHour, endSendinghour, 2, webAttachments, Interfaces.Config.Preferences.CompanyCountry, Interfaces.Config.Preferences.CompanyVatNo, operId.ToString(), ent.ent_nome, "entity", mailTo);
        }

        /// <summary>
        /// Builds "#FIELDNAME#" placeholders from the entity properties listed in
        /// MESSAGE_ENT_REPLACEMENT_FIELDS, using the same date and boolean formatting as the other
        /// builders.
        /// </summary>
        public Dictionary<string, string> CreateEntityReplacements(Guid entId, out spoentidades entity, string l)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();

            // Find goes through the primary key and returns null for an unknown id, and the
            // reflection below then needs a non-null entity.
            entity = db.spoentidades.Find(entId);
            foreach (var item in entity.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase).Where(e => Interfaces.Constants.MESSAGE_ENT_REPLACEMENT_FIELDS.Contains(e.Name)).ToArray())
            {
                string itemValue = string.Empty;
                var value = item.GetValue(entity);
                if (value != null)
                {
                    if (value.IsDateTimeType())
                    {
                        if (value.IsNullable())
                        {
                            DateTime? dv = (DateTime?)value;
                            itemValue = dv.HasValue ? dv.Value.ToShortDateString() : null;
                        }
                        else
                        {
                            itemValue = ((DateTime)value).ToShortDateString();
                        }
                    }
                    else if (value.GetType() == typeof(bool) || value.GetType() == typeof(bool?))
                    {
                        if (value.IsNullable())
                        {
                            itemValue = ((bool?)value).Value ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Sim, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Nao, l, null);
                        }
                        else
                        {
                            itemValue = (bool)value ? ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Sim, l, null) : ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.Nao, l, null);
                        }
                    }
                    else
                    {
                        itemValue = value.ToString();
                    }
                }
                replacements.Add("#" + item.Name.ToUpper() + "#", itemValue);
            }

            return replacements;
        }

        /// <summary>
        /// Records a contact through the spo_insertContacto procedure and stores its attachments
        /// against the new contact id. It returns true when there is nothing to record (null
        /// contact) or when the insert returned an id. It returns false when no id came back or
        /// when anything threw, and no exception leaves this method.
        /// </summary>
        public bool InsertContact(MessageContact contact)
        {
            bool r = false;
            try
            {
                // A null contact is the normal case for sends with no applicable workflow, and it
                // counts as success.
                if (contact != null)
                {
                    Guid? contactId = null;
                    // The procedure writes the new contact id into this output parameter. The
                    // attachment rows depend on it as their foreign key.
                    ObjectParameter rid = new ObjectParameter("IDCONTACTO", typeof(Guid));
                    // The two pairs of nulls and the practice fields are passed through as given.
                    // Message-built contacts never set PratDesp values, so they go in as their
                    // defaults.
                    db.spo_insertContacto(
                                contact.UserID
                                , contact.TipoContacto
                                , contact.IndEntPrpID
                                , contact.DataContacto
                                , contact.FormaContacto.ToString()
                                , null
                                , null
                                , contact.PratDesp
                                , contact.PratDespTempo
                                , contact.PratDespForma
                                , contact.Disc
                                , contact.DorId
                                , contact.WorkflowId
                                , contact.Assunto
                                , contact.Notas
                                , contact.AgendaContacto
                                , contact.AgendaData
                                , contact.AgendaForma
                                , null
                                , null
                                , rid);

                    // When the procedure returns no id, nothing further is stored and r stays
                    // false.
                    if (rid.Value != null)
                    {
                        // The id is parsed from its string form. A value that is not a GUID
                        // throws, and the catch then returns false.
                        contactId = new Guid(rid.Value.ToString());

                        if (contact.Anexos != null && contact.Anexos.Count > 0)
                        {
                            foreach (Attachment att in contact.Anexos)
                            {
                                // Each attachment becomes its own row with a new id, stamped with
                                // the contact's user and the current time.
                                spomensanexos newMsgAttach = new spomensanexos();
                                newMsgAttach.max_id = Guid.NewGuid();
                                // Links the attachment to the contact created just above.
                                newMsgAttach.max_msgid = contactId;
                                newMsgAttach.max_anexo = att.Data;
                                newMsgAttach.max_nomeficheirocomextensao = att.FileName;
                                newMsgAttach.max_opinsert = contact.UserID;
                                newMsgAttach.max_dtinsert = DateTime.Now;

                                db.spomensanexos.Add(newMsgAttach);
                            }
                            // SaveChanges runs once after all attachments are added, so they are
                            // written in a single save. It only runs when at least one attachment
                            // exists.
                            db.SaveChanges();
                        }
                        // This is reached only after the id was read and any attachments were
                        // saved.
                        r = true;
                    }

                }
                else
                {
                    // Having no contact to record is treated as success, so callers that assign
                    // this result keep their true send result.
                    r = true;
                }
            }
            catch (Exception)
            {
                // Any failure, from the procedure, from parsing or from SaveChanges, gives false.
                // The exception itself is discarded.
                r = false;
            }

            return r;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Formats a value as literal text: null becomes "null", numbers and booleans are written
        /// without quotes, and anything else is wrapped in single quotes.
        /// </summary>
        static private string ArgToString(object o)
        {
            string r = string.Empty;

            if (o == null)
            {
                r = "null";
            }
            else if (o.IsNumericType())
            {
                r = o.ToString();
            }
            else if (o.GetType() == typeof(Boolean))
            {
                // true becomes "1" and false becomes "0", through Convert.ToByte.
                r = Convert.ToByte((bool)o).ToString();
            }
            else if (o.IsDateTimeType())
            {
                DateTime dt = (DateTime)o;
                // For example, 5 March 2024 at 14:07:09 becomes '2024-03-05 14:07:09', always in
                // 24-hour ISO-like order regardless of culture.
                r = "'" + dt.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            }
            else
            {
                r = "'" + o.ToString() + "'";
            }

            return r;
        }

        /// <summary>
        /// Appends the portal's email CSS, taken from the Footer of the MessageEmail portal section
        /// and wrapped in a style tag, to email bodies. Other message types come back unchanged. A
        /// null body is first turned into an empty string.
        /// </summary>
        private string SetMailStyles(int t, string msg)
        {
            if (msg == null)
            {
                // This lets SMS and email callers always get a non-null body back.
                msg = "";
            }
            // Only messages whose type equals ComMessageType.Email are styled. The int passed in
            // comes from the message's own MessageType.
            if (t == (int)eCom.Interfaces.ComMessageType.Email)
            {
                BLLv3.PortalSections.PortalSections psm = new BLLv3.PortalSections.PortalSections();
                Contracts.PortalSection ps = null;
                try
                {
                    // Only the first listed section is used. Any error while loading sections is
                    // swallowed, and the body is then sent without styles.
                    ps = psm.GetPortalSections(null, new Contracts.PortalSectionsInputParameters() { Action = Contracts.Actions.List, Form = ESPORT.Enums.EnumExtensions.GetEnumDescription(ESPORT.Enums.FormViewTypes.MessageEmail) }).FirstOrDefault();
                }
                catch (Exception)
                {

                }
                if (ps != null)
                {
                    // The style block goes after the body. An email with no matching portal
                    // section gets no style block.
                    msg += "<style>" + ps.Footer + "</style>";
                }
            }

            return msg;
        }

        #endregion
    }
}
