/*
 * Updates an existing member record from a registration request, writing only the fields that the
 * selected form marks as visible. UpdatePerson picks a form id from the request flags and loads
 * that form's detail rows. It copies each visible column onto the tracked spoindividuos entity and
 * sends visible extra answers through InsertIndAditional, which adds or updates spoindadicionais
 * rows on the same context. Photo, bank number, email and audit fields are set next. One
 * SaveChanges then persists all of it before DataIntegrationEntity runs on the saved person, and a
 * save failure is logged and raised as an ExpectationFailed web fault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.ServiceModel.Web;
using ESPORT.Attributes;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Microsoft.AspNet.Identity;
using QRCoder;
using Shared.SSO.SSOInterfaces;
using System.Drawing.Imaging;
using Microsoft.Owin.Security;
using System.Data.Entity;
using Shared.Utils.Extensions;
using ESPORT.COM;
using Shared.Utils.Utilities;
using QRCoder.Exceptions;
using ESPORT.BLL;
using Shared.Pagamentos.SIBS;
using Shared.Pagamentos.EasyPay;
using Shared.Pagamentos.MEO;
using eCom.DataContracts;
using eComBox;
using Shared.Pagamentos.HiPay;
using System.Web;
using System.Data.Entity.Core.Objects;

namespace ESPORT.BLLv3.ManageUser
{
    public partial class ManageUser : BaseManager
    {
        #region Updates

        /// <summary>
        /// Whenever this method returns, it returns true, because result only becomes true after
        /// SaveChanges succeeds. A failed save throws a WebFaultException, and an exception from
        /// the field handling above propagates uncaught.
        /// </summary>
        private bool UpdatePerson(ref ESDataModel db, Guid operId, RegisterForm request, Shared.Utils.Interfaces.ILogger logger)
        {
            bool result = false;

            // Family takes precedence, then GetForm10, then the presence of DeviceId. For example,
            // with Family false and GetForm10 false, a request with a DeviceId uses formSA and one
            // without uses formPortal.
            int formID = !request.Family ? (!request.GetForm10 ? (request.DeviceId != null ? formSA : formPortal) : formGeral) : formFamily;

            // Find returns an entity already tracked by db if there is one, otherwise it queries
            // by key. A missing member becomes a 404 whose localized text carries the id, or the
            // word "null" when IndId has no value.
            spoindividuos person = db.spoindividuos.Find(request.IndId);
            if (person == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(External), External.UtilizadorNaoEncontrado_0_1_,
                                                                 request.Language, new List<string>() { "ID:", request.IndId != null ? request.IndId.ToString() : "null" }), HttpStatusCode.NotFound);

            // These rows decide which columns are written. The `is { frd_visivel: true }` pattern
            // fails both when no row names the field and when the row is hidden, and in either
            // case the stored value is left unchanged.
            List<spoformularios_detalhe> formDetails = GetFormDetails(formID);

            if (formDetails.FirstOrDefault(e => "ind_codpostal".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is { frd_visivel: true })
                person.ind_codpostal = request.IndCodPostal;

            if (formDetails.FirstOrDefault(e => "ind_docnum".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is { frd_visivel: true })
                person.ind_docnum = request.IndDocNum;

            if (formDetails.FirstOrDefault(e => "ind_dtnasc".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is { frd_visivel: true })
                person.ind_dtnasc = DateUtils.FromJsonNullableDate(request.IndDtNasc);

            if (formDetails.FirstOrDefault(e => "ind_enceducacao".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true })
                person.ind_enceducacao = request.IndEncEducacao;

            if (formDetails.FirstOrDefault(e => "ind_morada1".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true })
                person.ind_morada1 = request.IndMorada1;

            if (formDetails.FirstOrDefault(e => "ind_morada2".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true })
                person.ind_morada2 = request.IndMorada2;

            if (formDetails.FirstOrDefault(e => "ind_nome".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true })
                person.ind_nome = request.IndNome;

            // Any IndSexo other than Gender.Male is stored as "F".
            if (formDetails.FirstOrDefault(e => "ind_sexo".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true })
                person.ind_sexo = request.IndSexo == Gender.Male ? "M" : "F";

            // Inner spaces are stripped, so "912 345 678" is stored as "912345678"; a null phone
            // stays null because of the null-conditional call.
            if (formDetails.FirstOrDefault(e => "ind_telemovel1".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true })
                person.ind_telemovel1 = request.IndTelemovel1?.RemoveWhitespace();

            if (formDetails.FirstOrDefault(e => "ind_telurgencia".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is { frd_visivel: true })
                person.ind_telurgencia = request.IndTelUrgencia;

            if (formDetails.FirstOrDefault(e => "ind_sexo".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true })
                person.ind_sexo = request.IndSexo == Gender.Male ? "M" : "F";
            
            // The account holder column takes its value from IndNibTitular.
            if (formDetails.FirstOrDefault(e => "ind_titular".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true })
                person.ind_titular = request.IndNibTitular;
                
            // Unlike the gated assignment above, the name is written here whatever the form shows,
            // but only when the request carries one, so a request without IndNome keeps it. The
            // card name is derived from the same value.
            if (!string.IsNullOrWhiteSpace(request.IndNome))
            {
                person.ind_nome = request.IndNome;
                person.ind_nomecartao = StringUtilities.GetFirstAndLastName(request.IndNome);
            }

            // An extra answer is written only when its field is visible and the value is
            // non-blank. A blank answer therefore never clears an answer already stored. The
            // fromDevice argument is true exactly when the request carries a DeviceId.
            if (formDetails.FirstOrDefault(e => "ind_texto1".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndText1))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_texto1", request.IndText1, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_texto2".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndText2))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_texto2", request.IndText2, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_texto3".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndText3))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_texto3", request.IndText3, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_opcao1".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndChoice1))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao1", request.IndChoice1, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_opcao2".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndChoice2))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao2", request.IndChoice2, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_opcao3".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndChoice3))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao3", request.IndChoice3, request.DeviceId != null, request.Family, request.Language);

            // The option fields four to nine read from the IndAddition4 to IndAddition9
            // properties, not from IndChoice properties.
            if (formDetails.FirstOrDefault(e => "ind_opcao4".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndAddition4))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao4", request.IndAddition4, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_opcao5".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndAddition5))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao5", request.IndAddition5, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_opcao6".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndAddition6))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao6", request.IndAddition6, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_opcao7".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndAddition7))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao7", request.IndAddition7, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_opcao8".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndAddition8))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao8", request.IndAddition8, request.DeviceId != null, request.Family, request.Language);

            if (formDetails.FirstOrDefault(e => "ind_opcao9".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                !string.IsNullOrWhiteSpace(request.IndAddition9))
                InsertIndAditional(ref db, person.ind_id, formID, operId, logger, "ind_opcao9", request.IndAddition9, request.DeviceId != null, request.Family, request.Language);

            // The bank number is only filled when the stored one is blank, so an existing number
            // is never overwritten by this method.
            if (formDetails.FirstOrDefault(e => "ind_nib".Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase)) is  { frd_visivel: true } &&
                string.IsNullOrWhiteSpace(person.ind_nib))
            {
                // Spaces are removed and the text is upper-cased, so "pt50 0002 01" becomes
                // "PT50000201". A null IndNib leaves ind_nib null.
                person.ind_nib = request.IndNib?.RemoveWhitespace().ToUpperInvariant();
                var refsdd = "";
                string crede = null;
                // A reference is requested only when the person is linked to a spocentros1 record.
                // Its cen_sibsIDCred value and the operator id are passed to GetSetNewSddRef, and
                // the returned text is stored in ind_refsdd.
                if (person.spocentros1 != null)
                {
                    crede = person.spocentros1.cen_sibsIDCred;
                    refsdd = ESPORT.BLL.Financial.GetSetNewSddRef(db, operId.ToString(), crede);
                    person.ind_refsdd = refsdd;
                }
            }

            if (!string.IsNullOrWhiteSpace(request.IndFotoBase64))
            {
                // When no photo is linked, a new spoindfotos row is created, added to the context
                // and linked through ind_foto before the bytes are set. The link therefore exists
                // even if decoding fails below.
                var foto = person.spoindfotos;
                if (foto == null)
                {
                    foto = new spoindfotos() { ifo_id = Guid.NewGuid(), ifo_dtinsert = DateTime.Now, ifo_opinsert = operId };
                    db.spoindfotos.Add(foto);
                    person.ind_foto = foto.ifo_id;
                }
                try
                {

                    // Convert.FromBase64String throws FormatException on text that is not valid
                    // Base64. The catch below swallows it, leaving the photo bytes and modified
                    // stamps unchanged, while the rest of the update still saves.
                    foto.ifo_foto = !string.IsNullOrWhiteSpace(request.IndFotoBase64) ? Convert.FromBase64String(request.IndFotoBase64) : null;
                    foto.ifo_dtmodified = DateTime.Now;
                    foto.ifo_opmodified = operId;
                }
                catch
                {
                    // Just to be sure...
                }

            }

            // The email changes only when NeedChangeEmail is set, and then it takes IndEmail as
            // given, even if it is null.
            if (request.NeedChangeEmail)
                person.ind_email = request.IndEmail;

            // The audit stamps are set on every call with local time, so SaveChanges always sees
            // the person as modified.
            person.ind_opmodified = operId;
            person.ind_dtmodified = DateTime.Now;

            try
            {
                // This single SaveChanges commits the person, any new photo row and the
                // spoindadicionais rows added or changed by InsertIndAditional.
                db.SaveChanges();
                result = true;

                try
                {
                    // This runs only after a successful save. Its exceptions are ignored, so
                    // result stays true even if it fails.
                    DataIntegrationEntity(ref db, person);

                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // The static logger is null-checked so that a missing logger does not hide the
                // localized fault thrown next.
                BaseManager.Logger?.LogException(ex);
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof (External), External.NaoFoiPossivelEfectuarAOperacaoDesejada,
                    request.Language), HttpStatusCode.ExpectationFailed);
            }

            return result;
        }

        /// <summary>
        /// Keeps an extra answer (a form field that is no column of spoindividuos) in spoindadicionais,
        /// one row per member and form detail row of the field.
        /// </summary>
        private void InsertIndAditional(ref ESDataModel db, Guid indId, int formID, Guid operId, Shared.Utils.Interfaces.ILogger logger, string fieldName, string value, bool fromDevice, bool family, string language)
        {
            // First throws InvalidOperationException when no detail row matches. UpdatePerson only
            // calls this after finding a visible row for the same formID and field name, so the
            // match exists on that path. The form details are reloaded on every call.
            var frd = GetFormDetails(formID).First(e => fieldName.Equals(e.frd_nomecampo, StringComparison.InvariantCultureIgnoreCase));
            // The lookup key is the member plus the form detail row id. This query reads the
            // database, so a row added earlier in the same unit of work and not yet saved is not
            // found here.
            var iad = db.spoindadicionais.FirstOrDefault(c => c.iad_indid == indId && c.iad_frdid == frd.frd_id);
            if (iad == null)
            {
                // Insert stamps are set only on creation. The value and modified stamps below are
                // set for both new and existing rows.
                iad = new spoindadicionais() { iad_id = Guid.NewGuid(), iad_frdid = frd.frd_id, iad_indid = indId, iad_opinsert = operId, iad_dtinsert = DateTime.Now };
                db.spoindadicionais.Add(iad);
            }
            // The previous answer is replaced outright. Nothing is saved here, because the
            // caller's SaveChanges persists the change.
            iad.iad_valor = value;
            iad.iad_opmodified = operId;
            iad.iad_dtmodified = DateTime.Now;
        }
        #endregion
    }
}
