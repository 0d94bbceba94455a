using ESPORT.BLLv3.Forms;
using ESPORT.Contracts;
using ESPORT.Resources;
using Shared.Utils.Interfaces;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.ManageUser
{
    public partial class ManageUser : BaseManager
    {
        #region Register

        /// <summary>
        /// The form whose fields apply to the request, chosen as UpdatePerson does.
        /// </summary>
        private int RegisterFormId(RegisterForm request)
        {
            return !request.Family ? (!request.GetForm10 ? (request.DeviceId != null ? formSA : formPortal) : formGeral) : formFamily;
        }

        /// <summary>
        /// Registers a new member in one transaction: person and login (InsertNewPerson), card
        /// (InsertNewCard) and consents (InsertConsents). The registration e-mail is sent after the
        /// commit when the request asks for it.
        /// </summary>
        public RegisterForm CreateNewUser(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            var ret = new RegisterForm { Language = request.Language };
            Guid newIndId = request.IndId ?? Guid.NewGuid();

            InsertMember(request, operId, codeLength, logger, newIndId);

            ret.IndId = newIndId;
            ret.IsSucceded = true;
            request.IndId = newIndId;

            if (request.SendRegisterEmail)
            {
                ret.MessageSent = SendRegistrationEmail(request, operId, logger);
            }

            return ret;
        }

        /// <summary>
        /// Registers the prospect request.PrpId as a member, as CreateNewUser does; when the form
        /// brings no consents, the consents the prospect gave pass to the new member.
        /// </summary>
        public RegisterForm UpdateFromProspect(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            var prp = db.spoprospectind.Find(request.PrpId);
            if (prp == null)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new System.Collections.Generic.List<string> { nameof(request.PrpId) }), HttpStatusCode.BadRequest);
            }

            var ret = CreateNewUser(request, operId, codeLength, logger);

            if (request.Consents == null)
            {
                foreach (var cons in db.spoindividuosconsentimentos.Where(c => c.icons_prpid == prp.prp_id).ToList())
                {
                    cons.icons_indid = ret.IndId;
                    cons.icons_prpid = null;
                }
            }
            prp.prp_opmodified = operId;
            prp.prp_dtmodified = DateTime.Now;
            db.SaveChanges();

            ret.PrpId = prp.prp_id;
            return ret;
        }

        /// <summary>
        /// Registers a new member as CreateNewUser does, then stores the answers of the dynamic form
        /// through FormsManager.EditIndForm.
        /// </summary>
        public RegisterForm CreateNewUserDyn(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            var ret = CreateNewUser(request, operId, codeLength, logger);
            ret.IsSucceded = UpdateUserDyn(request, operId, codeLength, logger);
            return ret;
        }

        /// <summary>
        /// Registers a new entity (spoentidades) through InsertNewEntity in one transaction.
        /// </summary>
        public RegisterForm CreateNewEntity(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            var ret = new RegisterForm { Language = request.Language };
            Guid newEntId = request.EntId ?? Guid.NewGuid();

            if (db.Database.Connection.State != ConnectionState.Open)
            {
                db.Database.Connection.Open();
            }

            using (var transaction = db.Database.BeginTransaction())
            {
                try
                {
                    InsertNewEntity(ref db, operId, request, newEntId);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    logger?.LogException(ex);
                    if (ex is WebFaultException<string>) throw;
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, request.Language), HttpStatusCode.ExpectationFailed);
                }
            }

            ret.EntId = newEntId;
            ret.IsSucceded = true;
            return ret;
        }

        /// <summary>
        /// Updates the member request.IndId from the form's visible fields (UpdatePerson) in one
        /// transaction.
        /// </summary>
        public bool UpdateUser(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            bool result;

            if (db.Database.Connection.State != ConnectionState.Open)
            {
                db.Database.Connection.Open();
            }

            using (var transaction = db.Database.BeginTransaction())
            {
                try
                {
                    result = UpdatePerson(ref db, operId, request, logger);
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    logger?.LogException(ex);
                    throw;
                }
            }

            return result;
        }

        /// <summary>
        /// Stores the answers of a dynamic form for the member request.IndId through
        /// FormsManager.EditIndForm: the form is ActivityForm.FormId when given, else the
        /// registration form of the request. A request without answers changes nothing.
        /// </summary>
        public bool UpdateUserDyn(RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            if (string.IsNullOrWhiteSpace(request.DynamicFormDynamicAnswers))
            {
                return true;
            }

            try
            {
                using (var forms = new FormsManager())
                {
                    return forms.EditIndForm(new FormModel
                    {
                        Id = (request as ActivityForm)?.FormId ?? RegisterFormId(request),
                        IndId = request.IndId,
                        OperatorId = operId,
                        DynamicFormDynamicAnswers = request.DynamicFormDynamicAnswers,
                    });
                }
            }
            catch (Exception ex)
            {
                logger?.LogException(ex);
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(External), External.NaoFoiPossivelEfectuarAOperacaoDesejada, request.Language), HttpStatusCode.ExpectationFailed);
            }
        }

        /// <summary>
        /// Person, login, card and consents of a new member, committed together or not at all.
        /// </summary>
        private void InsertMember(RegisterForm request, Guid operId, int codeLength, ILogger logger, Guid newIndId)
        {
            if (db.Database.Connection.State != ConnectionState.Open)
            {
                db.Database.Connection.Open();
            }

            using (var transaction = db.Database.BeginTransaction())
            {
                try
                {
                    InsertNewPerson(ref db, operId, request, request.Password, newIndId, RegisterFormId(request));

                    if (!InsertNewCard(ref db, operId, newIndId, request.IndCenIdInsc, codeLength, request.Language, request.Companhion))
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ErroAoInserirOCartao, request.Language), HttpStatusCode.ExpectationFailed);
                    }

                    if (request.Consents != null && !InsertConsents(ref db, operId, newIndId, request.Consents, request.Language))
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ErroAoInserirOsConsentimentos, request.Language), HttpStatusCode.ExpectationFailed);
                    }

                    db.SaveChanges();
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    logger?.LogException(ex);
                    if (ex is WebFaultException<string>) throw;
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, request.Language), HttpStatusCode.ExpectationFailed);
                }
            }
        }

        #endregion
    }
}
