/*
 * Handles three user-account tasks: saving an individual's IBAN with an optional direct-debit
 * reference, building registration forms, and saving a self-registration with its health
 * questionnaire and welcome email. The IBAN and form methods read and write through the shared
 * `this.db` context. The anonymous form path keeps centers, segments and consents in static
 * properties, so they are shared by every instance and filled on first use. `UpdateFreeUser` runs
 * the person update and the questionnaire save in one database transaction. It sends the
 * first-login email only after that transaction has committed successfully.
 */
namespace ESPORT.BLLv3.ManageUser
{
    using Enums = ESPORT.Enums;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Net;
    using ESPORT.Contracts;
    using ESPORT.DataModel;
    using ESPORT.Interfaces;
    using ESPORT.Resources;
    using Shared.SSO.SSOInterfaces;
    using Shared.Utils.Interfaces;
    using Shared.Utils.Utilities;
    using eCom.DataContracts;
    using eCom.Interfaces;
    using ESPORT.Enums;
    using System.ServiceModel.Web;
    using Shared.Printing.EPrint.Interfaces;
    using System.Threading.Tasks;
    using ESPORT.BLL;
    using System.Data.Entity;
    using Shared.Utils.Extensions;

    public partial class ManageUser : BaseManager
    {
        /// <summary>
        /// Validates the request, then stores the IBAN on the individual and may assign a
        /// direct-debit reference. It returns an `AppUser` echoing the request. Validation faults
        /// are thrown before the try block, so they keep their specific messages. Any exception
        /// inside the try, including from `SaveChanges`, becomes the generic "try again" fault.
        /// </summary>
        public AppUser UpdateIBAN(IBANInputParameters request, Guid operId)
        {
            // The connection is opened explicitly, so the EF context stays on one open connection
            // for the lookups, the reference generation and the save.
            if (this.db.Database.Connection.State != ConnectionState.Open)
            {
                this.db.Database.Connection.Open();
            }

            if (request == null)
            {
                // `request` is null here, so `request?.Language` passes a null language to the
                // resource lookup.
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request?.Language, new List<string>() { "request" }), HttpStatusCode.ExpectationFailed);
            }

            if (!request.IndId.HasValue)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string>() { "IndId" }), HttpStatusCode.ExpectationFailed);
            }

            if (string.IsNullOrEmpty(request.IBAN))
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string>() { "IndNib" }), HttpStatusCode.ExpectationFailed);
            }

            // A non-empty IBAN must also pass `StringUtilities.ValidateIBAN`; a failure uses a
            // different message from the missing-value case above.
            if (!StringUtilities.ValidateIBAN(request.IBAN))
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OIBANIndicadoNaoEValido, request.Language, new List<string>() { "IndNib" }), HttpStatusCode.ExpectationFailed);
            }

            Guid indId = request.IndId.Value;
            spoindividuos ind = this.db.spoindividuos.Find(indId);

            if (ind == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, request.Language, null), HttpStatusCode.ExpectationFailed);
            }

            try
            {
                // The stored IBAN is normalised, for example "pt50 0002 0123" becomes
                // "PT5000020123". The returned `AppUser.IBAN` is still the raw `request.IBAN`.
                ind.ind_nib = request.IBAN.RemoveWhitespace().ToUpperInvariant();
                // A new reference is generated whenever `SDD` is set, even if one exists. Without
                // `SDD`, one is created only when the individual has none and `CreateIfNotExists`
                // is true. Example: `SDD`=false, `ind_refsdd`="", `CreateIfNotExists`=true gives a
                // new reference; with an existing reference, nothing changes.
                if (request.SDD || (string.IsNullOrEmpty(ind.ind_refsdd) && request.CreateIfNotExists))
                {
                    string reference = "";
                    // The center comes from the request's `IndCenIdInsc` when given, otherwise
                    // from the individual's own registration center.
                    var centro = this.db.spocentros.Find(request.IndCenIdInsc ?? ind.ind_cenidinsc);
                    string sibsIDCred = null;
                    // The center's `cen_sibsIDCred` is passed only when it is non-blank; a missing
                    // center or a blank value sends null to `GetSetNewSddRef`.
                    if(centro != null && !string.IsNullOrWhiteSpace(centro.cen_sibsIDCred))
                    {
                        sibsIDCred = centro.cen_sibsIDCred;
                    }
                    reference = ESPORT.BLL.Financial.GetSetNewSddRef(this.db, operId.ToString(), sibsIDCred);
                    ind.ind_refsdd = reference;
                }
              
              
                ind.ind_opmodified = operId;
                // Audit fields use local server time and the calling operator.
                ind.ind_dtmodified = DateTime.Now;

                this.db.SaveChanges();

                AppUser appUser = new AppUser();

                appUser.IBAN = request.IBAN;
                appUser.UserName = ind.ind_nome;
                appUser.Result = true;
                appUser.IndId = request.IndId;

                return appUser;
            }
            catch
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, request.Language, null), HttpStatusCode.ExpectationFailed);
            }
        }

        /// <summary>
        /// Same rules and fault messages as `UpdateIBAN`, using async EF calls. It does not open
        /// the connection beforehand. The reference generation in `GetSetNewSddRef` is still a
        /// synchronous call on the same context.
        /// </summary>
        public async Task<AppUser> UpdateIBANAsync(IBANInputParameters request, Guid operId)
        {
            if (request == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request?.Language, new List<string>() { "request" }), HttpStatusCode.ExpectationFailed);
            }

            if (!request.IndId.HasValue)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string>() { "IndId" }), HttpStatusCode.ExpectationFailed);
            }

            if (string.IsNullOrEmpty(request.IBAN))
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string>() { "IndNib" }), HttpStatusCode.ExpectationFailed);
            }

            if (!StringUtilities.ValidateIBAN(request.IBAN))
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OIBANIndicadoNaoEValido, request.Language, new List<string>() { "IndNib" }), HttpStatusCode.ExpectationFailed);
            }

            Guid indId = request.IndId.Value;
            spoindividuos ind = await this.db.spoindividuos.FindAsync(indId);

            if (ind == null)
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, request.Language, null), HttpStatusCode.ExpectationFailed);
            }

            try
            {
                ind.ind_nib = request.IBAN.RemoveWhitespace().ToUpperInvariant();
                if (request.SDD || (string.IsNullOrEmpty(ind.ind_refsdd) && request.CreateIfNotExists))
                {
                    string reference = "";
                    var centro = await this.db.spocentros.FindAsync(request.IndCenIdInsc ?? ind.ind_cenidinsc);
                    string sibsIDCred = null;
                    if (centro != null && !string.IsNullOrWhiteSpace(centro.cen_sibsIDCred))
                    {
                        sibsIDCred = centro.cen_sibsIDCred;
                    }
                    reference = ESPORT.BLL.Financial.GetSetNewSddRef(this.db, operId.ToString(), sibsIDCred);
                    ind.ind_refsdd = reference;
                }

                ind.ind_opmodified = operId;
                ind.ind_dtmodified = DateTime.Now;

                await this.db.SaveChangesAsync();

                AppUser appUser = new AppUser();

                appUser.IBAN = request.IBAN;
                appUser.UserName = ind.ind_nome;
                appUser.Result = true;
                appUser.IndId = request.IndId;

                return appUser;
            }
            catch
            {
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, request.Language, null), HttpStatusCode.ExpectationFailed);
            }
        }

        /// <summary>
        /// Static caches for the anonymous registration form. Once set they are reused by every
        /// later call that does not set `NotUseCache`, and nothing shown here resets them.
        /// </summary>
        public static IEnumerable<ESPORT.Contracts.Center> CachedCenters { get; set; }

        public static IEnumerable<ESPORT.Contracts.Segment> CachedSegments { get; set; }

        public static IEnumerable<ESPORT.DataModel.spoconsentimento> CachedSpoConsents { get; set; }

        public static IEnumerable<ESPORT.Contracts.ConsentField> CachedConsents { get; set; }

        /// <summary>
        /// When non-blank, this value overrides the PARQ setting read from the `spoconf` table in
        /// `GetRegisterForm`.
        /// </summary>
        public static string UseParQ { get; set; }

        /// <summary>
        /// Builds a registration form: for an existing individual it delegates to the `indId`
        /// overload, otherwise it builds an empty form with lookup lists.
        /// </summary>
        public ESPORT.Contracts.RegisterForm GetRegisterForm(ESPORT.Contracts.RegisterForm request)
        {
            ESPORT.Contracts.RegisterForm form = null;

            // The form id is chosen by priority: `Family`, then `GetForm10`, then a present
            // `DeviceId`, else the portal form. Example: `Family`=false, `GetForm10`=false,
            // `DeviceId`=5 selects `formSA`; `Family`=true wins even if the others are set.
            int formId = request.Family ? this.formFamily : request.GetForm10 ? this.formGeral : request.DeviceId.HasValue ? this.formSA : this.formPortal;
            if (request.IndId.HasValue)
            {
                form = GetRegisterForm(request.IndId.Value, formId, request.Language);
                // The email-change fields are copied from the request because the overload builds
                // its form from the database only.
                form.NeedChangeEmail = request.NeedChangeEmail;
                form.OldEmail = request.OldEmail;
            }
            else
            {
                string consentTypeForeign = Enums.ConsentTypes.Estrageiro.ToString();
                form = new ESPORT.Contracts.RegisterForm();
                form.Language = request.Language;

                // This is the same filter as `GetFormDetails`: fields of the chosen form marked
                // self-service and listed in `Constants.REGISTER_FIELDS`.
                List<spoformularios_detalhe> details = this.db.spoformularios_detalhe.Where(e => e.frd_frmid == formId && e.frd_selfservice == true && Constants.REGISTER_FIELDS.Contains(e.frd_nomecampo)).ToList();
                // A null individual is passed, since no existing record supplies field values
                // here.
                FillFormField(form, details, null);

                bool notUseCache = request.NotUseCache;
                // With `NotUseCache` every list is read fresh and the static caches are neither
                // read nor updated.
                if (notUseCache)
                {
                    using (var bllCenter = new Centers.Centers())
                    {
                        form.Centers = bllCenter.GetCenters(null, new CenterInputParameters { AppType = request.AppType, DeviceId = request.DeviceId, Language = request.Language });
                    }
                    List<Contracts.Segment> lstSegments = this.db.sposegmentos.Where(e => e.seg_status == true && e.seg_selfservice == true).Select(e => new Contracts.Segment { Id = e.seg_id, EntityType = e.seg_tipoentidade, Description = e.seg_descricao, RequiresProof = e.seg_comprovativo == true }).ToList();
                    form.Segments = lstSegments;

                    // Consents of the foreign type are excluded, as are inactive or invisible
                    // ones. Null implicit/mandatory flags become false and a null order becomes 0
                    // before sorting.
                    List<spoconsentimento> lstConsents = this.db.spoconsentimento.Where(e => e.cons_status == true && e.cons_visible && e.cons_tipoconsentimento != consentTypeForeign).ToList();
                    List<ESPORT.Contracts.ConsentField> lstConsentsToSend = lstConsents.Select(e => new ESPORT.Contracts.ConsentField
                    {
                        Id = e.cons_id,
                        Definition = e.cons_definicao,
                        IsImplicit = e.cons_implicito ?? false,
                        IsVisible = e.cons_visible,
                        Order = e.cons_order ?? 0,
                        Title = e.cons_titulo,
                        Value = false,
                        IsMandatory = e.cons_obrigatorio ?? false
                    }).ToList();
                    form.Consents = lstConsentsToSend.OrderBy(c => c.Order);
                }
                else
                {
                    // Each cache is filled only while null. The first request to fill
                    // `CachedCenters` decides the `AppType`, `DeviceId` and `Language` of the
                    // centers every later cached call receives.
                    if (BLLv3.ManageUser.ManageUser.CachedCenters == null)
                    {
                        using (var bllCenter = new Centers.Centers())
                        {
                            BLLv3.ManageUser.ManageUser.CachedCenters = bllCenter.GetCenters(null, new CenterInputParameters { AppType = request.AppType, DeviceId = request.DeviceId, Language = request.Language });
                        }
                    }
                    form.Centers = BLLv3.ManageUser.ManageUser.CachedCenters;

                    if (BLLv3.ManageUser.ManageUser.CachedSegments == null)
                    {
                        // `ToArray` materialises the query now, so the cached value does not
                        // depend on this context after it is disposed.
                        BLLv3.ManageUser.ManageUser.CachedSegments = this.db.sposegmentos.Where(e => e.seg_status == true && e.seg_selfservice == true).Select(e => new Contracts.Segment { Id = e.seg_id, EntityType = e.seg_tipoentidade, Description = e.seg_descricao, RequiresProof = e.seg_comprovativo == true }).ToArray();
                    }
                    form.Segments = BLLv3.ManageUser.ManageUser.CachedSegments;

                    if (BLLv3.ManageUser.ManageUser.CachedConsents == null)
                    {
                        // Here ordering by `cons_order` runs in the database before nulls are
                        // mapped to 0. The uncached branch sorts in memory after that mapping.
                        BLLv3.ManageUser.ManageUser.CachedConsents = this.db.spoconsentimento
                            .Where(e => e.cons_status == true && e.cons_visible && e.cons_tipoconsentimento != consentTypeForeign)
                            .OrderBy(c => c.cons_order)
                            .Select(c => new ESPORT.Contracts.ConsentField
                            {
                                Id = c.cons_id,
                                Definition = c.cons_definicao,
                                IsImplicit = c.cons_implicito ?? false,
                                IsVisible = c.cons_visible,
                                Order = c.cons_order ?? 0,
                                Title = c.cons_titulo,
                                Value = false,
                                IsMandatory = c.cons_obrigatorio ?? false
                            }).ToArray();
                    }
                    form.Consents = BLLv3.ManageUser.ManageUser.CachedConsents;
                }

                bool usePARQ;
                // The PARQ flag comes from `UseParQ` when set, otherwise from the config row with
                // `spo_id` 90104. A missing row gives null.
                string usePARQSpo = !string.IsNullOrWhiteSpace(UseParQ) ? UseParQ : this.db.spoconf.FirstOrDefault(e => e.spo_id == 90104)?.spo_valor;
                // If the value is null or not "true"/"false" (case-insensitive), `UsePARQ` is left
                // as the contract default. The flag is only set on this anonymous path.
                if (bool.TryParse(usePARQSpo, out usePARQ))
                {
                    form.UsePARQ = usePARQ;
                }
            }

            return form;
        }

        /// <summary>
        /// Builds the form for an existing individual, filling field values from their record. It
        /// always reads centers, segments and consents fresh, never from the static caches.
        /// </summary>
        public ESPORT.Contracts.RegisterForm GetRegisterForm(Guid indId, int formId, string l)
        {
            ESPORT.Contracts.RegisterForm form = new ESPORT.Contracts.RegisterForm { Language = l };

            spoindividuos ind = this.db.spoindividuos.Find(indId);

            if (ind == null)
            {
                // A missing individual raises a fault, so callers like `GetRegisterForm(request)`
                // never receive a null form from this overload.
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.OUtenteIndicadoNaoExiste, l, null), HttpStatusCode.ExpectationFailed);
            }

            List<spoformularios_detalhe> details = GetFormDetails(formId);
            FillFormField(form, details, ind);

            using (var bllCenter = new Centers.Centers())
            {
                // `AppType` and `DeviceId` are read from the form being built, so they hold
                // whatever it carries after `FillFormField`, not values from the caller's request.
                form.Centers = bllCenter.GetCenters(null, new CenterInputParameters { AppType = form.AppType, DeviceId = form.DeviceId, Language = l });
            }

            List<Contracts.Segment> lstSegments = this.db.sposegmentos.Where(e => e.seg_status == true && e.seg_selfservice == true).Select(e => new Contracts.Segment { Id = e.seg_id, EntityType = e.seg_tipoentidade, Description = e.seg_descricao, RequiresProof = e.seg_comprovativo == true }).ToList();
            form.Segments = lstSegments;

            string consentTypeForeign = Enums.ConsentTypes.Estrageiro.ToString();
            List<spoconsentimento> lstConsents = this.db.spoconsentimento.Where(e => e.cons_status == true && e.cons_visible && e.cons_tipoconsentimento != consentTypeForeign).ToList();
            // These are the individual's stored consent answers, limited to active, visible
            // consents, and used below to preset each consent's `Value`.
            List<spoindividuosconsentimentos> lstUser = this.db.spoindividuosconsentimentos.Where(e => e.icons_indid == indId && e.spoconsentimento.cons_status == true && e.spoconsentimento.cons_visible).ToList();
            List<ESPORT.Contracts.ConsentField> lstConsentsToSend = lstConsents.Select(e => new ESPORT.Contracts.ConsentField
            {
                Id = e.cons_id,
                Definition = e.cons_definicao,
                IsImplicit = e.cons_implicito.GetValueOrDefault(),
                IsVisible = e.cons_visible,
                Order = e.cons_order.GetValueOrDefault(),
                Title = e.cons_titulo,
                Value = lstUser.FirstOrDefault(c => c.icons_consid == e.cons_id) != null ? lstUser.FirstOrDefault(c => c.icons_consid == e.cons_id).icons_value.GetValueOrDefault(false) : false,
            }).ToList();
            form.Consents = lstConsentsToSend.OrderBy(c => c.Order);

            return form;
        }

        /// <summary>
        /// Returns the self-service fields of the given form that appear in
        /// `Constants.REGISTER_FIELDS`.
        /// </summary>
        private List<spoformularios_detalhe> GetFormDetails(int formId)
        {
            return this.db.spoformularios_detalhe.Where(e => e.frd_frmid == formId && e.frd_selfservice == true && Constants.REGISTER_FIELDS.Contains(e.frd_nomecampo)).ToList();
        }

        /// <summary>
        /// Saves a self-registered individual and their default PARQ inside one transaction, then
        /// sends the first-login email only if that succeeded. `codeLength` is not used in this
        /// method.
        /// </summary>
        public ESPORT.Contracts.RegisterForm UpdateFreeUser(ESPORT.Contracts.RegisterForm request, Guid operId, int codeLength, ILogger logger)
        {
            // The result always carries the request's `IndId` and `Language`; `IsSucceded` is set
            // only after a commit.
            var ret = new ESPORT.Contracts.RegisterForm { IndId = request.IndId, Language = request.Language };

            // The connection is opened before `BeginTransaction`, so the transaction and the later
            // saves run on the same connection.
            if (this.db.Database.Connection.State != ConnectionState.Open)
            {
                this.db.Database.Connection.Open();
            }

            using (var transaction = this.db.Database.BeginTransaction())
            {
                try
                {
                    // `db` is passed by reference, so `UpdatePerson` may replace the context this
                    // instance uses for the rest of the method.
                    bool success = UpdatePerson(ref this.db, operId, request, logger);
                    if (success)
                    {//in a separate try catch to avoid aborting transaction in case of error saving PARQ
                        try
                        {
                            // No values are passed, so all seven PARQ answers are saved as false.
                            // A null `IndId` becomes `Guid.Empty`.
                            UpdateParQ(request.IndId.GetValueOrDefault(), operId, request.Language);
                        }
                        catch (Exception ex)
                        {
                            if (logger != null)
                            {
                                logger.LogException(ex);
                            }
                        }
                    }
                    // The commit also runs when UpdatePerson returns false, and IsSucceded then
                    // stays false.
                    transaction.Commit();
                    ret.IsSucceded = success;
                }
                catch (Exception ex)
                {
                    if (logger != null)
                    {
                        logger.LogException(ex);
                    }
                }
            }

            if (ret.IsSucceded)
            {//in a separate try catch to avoid aborting transaction in case of error sending email
                // The email is sent after the transaction is disposed, so a mail failure cannot
                // undo the saved data. `SendRegistrationEmail` logs its own errors and its result
                // is not used here.
                SendRegistrationEmail(request, operId, logger);
            }

            return ret;
        }

        /// <summary>
        /// Sends the first-login message to the individual, replacing the `#URL#` and
        /// `#RESET_PASS_URL#` placeholders with the request's URLs. It returns the helper's result,
        /// or false when an exception is caught and logged.
        /// </summary>
        public bool SendRegistrationEmail(ESPORT.Contracts.RegisterForm request, Guid operId, ILogger logger)
        {
            bool success = false;
            var replaces = new Dictionary<string, string>
            {
                { "#URL#", request.URL },
                { "#RESET_PASS_URL#", request.ResetPassURL }
            };
            using (var message = new BLLv3.Messenger.MessageHelper())
            {
                try
                {
                    success = message.ComposeSendIndEmailMessage((int)ESPORT.Enums.Message.FirstLogin, request.IndId.GetValueOrDefault(), operId, request.Language, null, replaces, null);
                }
                catch (Exception ex)
                {
                    if (logger != null)
                    {
                        logger.LogException(ex);
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// Creates or updates the individual's PARQ health questionnaire and saves it at once. A
        /// fault is raised if the save fails.
        /// </summary>
        public void UpdateParQ(Guid indId, Guid operId, string l, bool[] values = null)
        {
            var parq = this.db.spoPARQ.FirstOrDefault(e => e.parq_indid == indId);
            if (parq == null)
            {
                // A new record gets insert and modified audit fields. An existing record keeps its
                // audit fields unchanged here.
                parq = new spoPARQ
                {
                    parq_indid = indId,
                    parq_data = DateTime.Now,
                    parq_opinsert = operId,
                    parq_dtinsert = DateTime.Now,
                    parq_opmodified = operId,
                    parq_dtmodified = DateTime.Now
                };
            }
            // Answers are taken only when exactly seven values are given, in a fixed order from
            // `parq_cardio` to `parq_outra`. With null or any other count, for example six values,
            // all seven flags are set to false.
            parq.parq_cardio = values != null && values.Count() == 7 ? values[0] : false;
            parq.parq_peitocom = values != null && values.Count() == 7 ? values[1] : false;
            parq.parq_peitosem = values != null && values.Count() == 7 ? values[2] : false;
            parq.parq_equilibrio = values != null && values.Count() == 7 ? values[3] : false;
            parq.parq_ossos = values != null && values.Count() == 7 ? values[4] : false;
            parq.parq_pressao = values != null && values.Count() == 7 ? values[5] : false;
            parq.parq_outra = values != null && values.Count() == 7 ? values[6] : false;

            try
            {
                // Only a record created above is detached and needs `Add`. A record found by the
                // query is already tracked, so saving writes its changed flags.
                if (this.db.Entry(parq).State == System.Data.Entity.EntityState.Detached) this.db.spoPARQ.Add(parq);
                this.db.SaveChanges();
            }
            catch (Exception)
            {
                // The original exception is replaced by the generic localized fault. Inside
                // `UpdateFreeUser`, that fault is logged and does not stop the commit.
                throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l, null), HttpStatusCode.ExpectationFailed);
            }
        }
    }
}
