/*
 * Registers a new trial ("try me free") user. It creates the person, login row and card, the
 * optional consents, and a cart enrolment for each trial package fee of the registration centre,
 * all in one database transaction. A welcome email is sent only after the commit. The shared
 * context `db` is passed by ref to each helper, so every insert joins the open transaction.
 * Failures surface as WebFaultException with a localized message in the request's language.
 */
using ESPORT.Contracts;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Shared.Integration.Common;
using Shared.Utils.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using System.Web;
using static ESPORT.Interfaces.Constants;

namespace ESPORT.BLLv3.ManageUser
{
    public partial class ManageUser : BaseManager
    {
        #region Create new user
        public RegisterTryMeFreeForm CreateTryMeFreeNewUser(RegisterTryMeFreeForm request, Guid operId, List<ESPORT.DataModel.spoepocas> LstEpo, Shared.Utils.Interfaces.ILogger logger, int codeLength)
        {
            // The response echoes the request language. IsSucceded and IndId are filled only after
            // the commit succeeds.
            RegisterTryMeFreeForm response = new RegisterTryMeFreeForm();
            response.Language = request.Language;
            bool bRet = false;

            // Opens the shared connection only when it is not already open, because calling Open
            // on an open connection throws.
            if (db.Database.Connection.State != ConnectionState.Open)
            {
                db.Database.Connection.Open();
            }

            using (var db_transaction = db.Database.BeginTransaction())
            {
                // The duplicate-email check comes before the try block. An existing user with this
                // email rolls back and returns Unauthorized with its own message, not the generic
                // one.
                if (GetUserByEMail(request.IndEmail) != null)
                {
                    db_transaction.Rollback();
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                        Internal.EsteUtilizadorJaEUtenteOuJaExperimentouGratuitamente, request.Language), HttpStatusCode.Unauthorized);
                }

                // A caller-supplied IndId is kept. Otherwise a fresh Guid becomes the key used by
                // the person, card, consents and enrolments.
                Guid newIndId = request.IndId ?? Guid.NewGuid();

                try
                {
                    // As written, InsertTryMeFreeNewPerson either returns true or throws, so a
                    // failure reaches the catch below.
                    bRet = InsertTryMeFreeNewPerson(ref db, operId, request, newIndId);

                    if (bRet)
                    {
                        // The card is tied to the registration centre, and codeLength is passed
                        // through to InsertNewCard.
                        bRet = InsertNewCard(ref db, operId, newIndId, request.IndCenIdInsc, codeLength, request.Language);
                    }
                    else
                    {
                        db_transaction.Rollback();
                    }

                    if (bRet)
                    {
                        // Consents are optional. A null list skips this step, while a failed
                        // insert aborts the whole registration.
                        if (request.Consents != null)
                        {
                            bRet = InsertConsents(ref db, operId, newIndId, request.Consents, request.Language);
                            if (!bRet)
                            {
                                db_transaction.Rollback();
                                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), 
                                Internal.ErroAoInserirOsConsentimentos, request.Language), HttpStatusCode.ExpectationFailed);
                            }
                        }
                    }
                    else
                    {
                        db_transaction.Rollback();
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), 
                            Internal.ErroAoInserirOCartao, request.Language), HttpStatusCode.ExpectationFailed);
                    }

                    //Adicionar item ao carrinho de compras
                    foreach (var pactax in db.portalpacotes_taxas.Where(c => c.spotaxas.spocenproj.cpr_cenid == request.IndCenIdInsc && c.portalpacotes.pac_trymefree).Select(c => c.spotaxas))
                    {
                        // Each matching fee produces one enrolment. When no trial package fee
                        // exists for the centre, the loop does nothing and the registration still
                        // commits.
                        Guid? add2cart = null;
                        // DateTime.Today has no time part, so every enrolment from one request
                        // carries the same insert date.
                        DateTime datIns = DateTime.Today;
                        
                        // The payment method is the fee's own tax_mp when it is set. Otherwise the
                        // first spomeiospagamento row is used. The fallback argument is evaluated
                        // on every iteration, so at least one payment-method row must exist or
                        // First throws.
                        add2cart = ESPORT.BLL.Enrollments.InsertPackageActivityEnrollments(
                                ref db, 
                                pactax.tax_id, 
                                pactax.tax_mp.GetValueOrDefault(db.spomeiospagamento.First().mp_id), 
                                pactax.tax_unidmedEnum,
                                pactax.tax_tipoEnum,
                                pactax.tax_unidutEnum,
                                datIns, newIndId, operId, 
                                LstEpo);
                        // A null enrolment id counts as a failure to add the item.
                        if (add2cart == null)
                        {
                            throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                                typeof(Internal), Internal.NaoFoiPossivelAdicionarOitem, request.Language),
                                HttpStatusCode.ExpectationFailed);
                        }
                    }
                    //Transaction commit
                    db_transaction.Commit();

                    response.IsSucceded = true;
                    response.IndId = newIndId;
                }
                catch (Exception ex)
                {
                    // Any exception in the block rolls back every insert made through `db` in this
                    // transaction.
                    db_transaction.Rollback();

                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(
                        typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, request.Language),
                        HttpStatusCode.ExpectationFailed);
                }

                // Send mail to the new user
                var puridreg = new Dictionary<string, string>() { { "#URL#", request.URL } };
                // This runs after Commit. If sending fails, the caller gets a fault, but the
                // person, card and enrolments stay stored.
                using (Messenger.MessageHelper msg = new Messenger.MessageHelper())
                {
                    try
                    {
                        // Template 6001 is sent with the #URL# key mapped to request.URL. The cast
                        // is safe because IndId was assigned just before the commit.
                        msg.ComposeSendIndEmailMessage(6001, (Guid)response.IndId, operId, request.Language, null, puridreg, null, true);
                    }
                    catch (Exception)
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, request.Language),
                            HttpStatusCode.ExpectationFailed);
                    }
                }
            }

            return response;
        }
        #endregion New user

        /// <summary>
        /// Adds the person row, then a login row, and saves both. It then sets the person's state
        /// to EnrollPayd, saves a second time, and finally calls DataIntegrationEntity. All of this
        /// uses ctxTrx, so it stays inside the caller's transaction.
        /// </summary>
        private bool InsertTryMeFreeNewPerson(ref ESPORT.DataModel.ESDataModel ctxTrx, Guid operId, RegisterTryMeFreeForm request, Guid indId)
        {
            try
            {
                Guid newIndId = indId;
                var spocentros = ctxTrx.spocentros.Find(request.IndCenIdInsc);

                // Both the registration and revenue centres are the request's IndCenIdInsc. The
                // card name is derived from the full name. The mobile number is parsed and
                // stripped of whitespace, and the null-conditional leaves it null when parsing
                // yields null.
                ESPORT.DataModel.spoindividuos indiv = new ESPORT.DataModel.spoindividuos()
                {
                    ind_id = newIndId,
                    ind_cenidinsc = request.IndCenIdInsc,
                    ind_cenidreceita = request.IndCenIdInsc,
                    ind_email = request.IndEmail,
                    ind_telemovel1 = ParsePhone(request.IndTelemovel1)?.RemoveWhitespace(),
                    ind_sexo = "M", // Homem por omissão
                    ind_pais = "PT", // Portugal por omissão
                    ind_ncont = "999999990", // Por omissão indica que não é contribuinte português 
                    ind_nome = request.IndNome,
                    ind_nomecartao = Shared.Utils.Utilities.StringUtilities.GetFirstAndLastName(request.IndNome),
                    ind_segid = TRY_ME_FREE_SEGID,
                    ind_opinsert = operId,
                    ind_dtinsert = DateTime.Now,
                    ind_dtmodified = DateTime.Now,
                };
                // Campaign fields are copied only when AnalyticalData is present. Otherwise they
                // keep their defaults.
                if (request.AnalyticalData != null)
                {
                    indiv.ind_analytics_uri = request.AnalyticalData.Uri;
                    indiv.ind_analytics_utm_source = request.AnalyticalData.Source;
                    indiv.ind_analytics_utm_campaign = request.AnalyticalData.Campaign;
                    indiv.ind_analytics_utm_medium = request.AnalyticalData.Medium;
                    indiv.ind_analytics_utm_term = request.AnalyticalData.Term;
                    indiv.ind_analytics_utm_content = request.AnalyticalData.Content;
                }
                ctxTrx.spoindividuos.Add(indiv);


                //Utilizador por omissão
                ESPORT.DataModel.spoindusers ind_users = new ESPORT.DataModel.spoindusers();
                // The login row shares the person's id. It starts active but not registered, with
                // the password date set to now.
                ind_users.inu_indid = newIndId;
                ind_users.inu_status = true;
                ind_users.inu_ultpasswd = DateTime.Now;
                ind_users.inu_registado = false;
                ind_users.inu_opinsert = operId;
                ind_users.inu_opmodified = operId;
                ind_users.inu_dtinsert = DateTime.Now;
                ind_users.inu_dtmodified = DateTime.Now;
                ctxTrx.spoindusers.Add(ind_users);
                ctxTrx.SaveChanges();

                //Aceitação do pacote com o cartão válido
                indiv.ind_estado = (int)ESPORT.BLL.EnrollState.EnrollPayd;
                indiv.ind_opmodified = operId;
                indiv.ind_dtmodified = DateTime.Now;
                ctxTrx.SaveChanges();

                //dataIntegration
                DataIntegrationEntity(ref ctxTrx, indiv);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return true;
        }

        /// <summary>
        /// Keeps a literal plus sign through URL decoding, since UrlDecode turns '+' into a space.
        /// For example, "+351-912.345" becomes "§351912345", decodes unchanged, and ends as
        /// "+351912345". Blank input returns null.
        /// </summary>
        private string ReturnPhoneUrlDecode(string valor)
        {
            string decoded = null;
            if (!string.IsNullOrWhiteSpace(valor))
            {
                // The '-', '/', ':' and '.' separators are removed before decoding, so only
                // digits, the protected plus and any percent-escapes remain.
                valor = valor.Replace("+", "§").Replace("-", "").Replace("/", "").Replace(":", "").Replace(".", "");
                decoded = HttpUtility.UrlDecode(valor);
                if (!string.IsNullOrWhiteSpace(decoded))
                {
                    decoded = decoded.Replace("§", "+");
                }
            }
            return decoded;
        }

        /// <summary>
        /// These are instance fields marked readonly, so each ManageUser carries its own copy.
        /// Their values are fixed at construction.
        /// </summary>
        public readonly int formPortal = 50;
        public readonly int formSA = 40;
        public readonly int formFamily = 45;
        public readonly int formGeral = 10;
    }
}
