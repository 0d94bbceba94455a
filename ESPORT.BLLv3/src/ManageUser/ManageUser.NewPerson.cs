/*
 * Creates the database rows for a new registration and keeps an external data integrator in step
 * with them. InsertNewPerson builds an individual row with an optional photo, SDD reference, form
 * defaults, PARQ answers and a login row. It saves twice, setting the enrollment state only after
 * the first insert, and then calls DataIntegrationEntity to find or create the matching external
 * entity and store its ID. InsertNewEntity fills a spoentidades row the same way, InsertNewCard
 * assigns a card number through a stored procedure before making a QR code, and InsertConsents
 * stores consent rows and sends an inverted opt-out list to the messaging service.
 * DataIntegrationConsents and DataIntegrationContract open their own context, resolve a missing
 * external ID through DataIntegrationEntity, and upload a PDF document. Insert failures reach
 * callers as WebFaultException with ExpectationFailed, while the integration methods log their
 * errors instead of throwing.
 */
namespace ESPORT.BLLv3.ManageUser
{
    using ESPORT.Contracts;
    using ESPORT.DataModel;
    using ESPORT.BLLv3.Users;
    using ESPORT.BLLv3.Consents;
    using ESPORT.Enums;
    using System.ServiceModel.Web;


    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Web.Hosting;

    using QRCoder;

    using eCom;
    using eCom.DataContracts;
    using eCom.Interfaces;
    using ESPORT.COM;
    using ESPORT.Interfaces;
    using ESPORT.Resources;

    using Newtonsoft.Json;

    using Shared.Integration.Common;
    using Shared.Integration.Enums;
    using Shared.Integration.Interfaces;
    using Shared.Integration.Interfaces.Data;
    using ESPORT.BLLv3.Integration.Data;
    using Shared.Utils.Extensions;
    using Shared.Utils.Utilities;

    using static BLL.Financial;


    /// <summary>
    ///     The manage user.
    /// </summary>
    public partial class ManageUser : BaseManager
    {  
        #region Methods



        /// <summary>
        /// The insert new person.
        /// </summary>
        /// <param name="ctxTrx">
        /// The CTX TRX.
        /// </param>
        /// <param name="operId">
        /// The OPER ID.
        /// </param>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="inuPassword">
        /// The INU PASSWORD.
        /// </param>
        /// <param name="indId">
        /// The IND ID.
        /// </param>
        /// <param name="frmID">
        /// is a fprm Id
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        /// <exception cref="WebFaultException{T}">
        /// </exception>
        private bool InsertNewPerson(ref ESDataModel ctxTrx, Guid operId, RegisterForm request, string inuPassword, Guid indId, int frmID)
        {
            try
            {

                // The caller-supplied indId becomes both ind_id and inu_indid, so the person row
                // and the login row share one key.
                Guid indID = indId;
                var newPerson = new spoindividuos();

                // The center is looked up by the registration center key before anything is added
                // to the context, so a bad center leaves nothing pending in ctxTrx.
                var regCenter = ctxTrx.spocentros.Find(request.IndCenIdInsc);

                if (regCenter == null)
                {
                    // The message names the form field ind_cenidinsc and is localized to
                    // request.Language; every fault thrown in this class uses ExpectationFailed.
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string> { "ind_cenidinsc" }), HttpStatusCode.ExpectationFailed);
                }
                
                // A Base64 photo, when present, replaces any bytes already in IndFoto. If decoding
                // throws, the exception is ignored and IndFoto keeps its earlier value.
                if (!string.IsNullOrWhiteSpace(request.IndFotoBase64))
                {
                    try
                    {
                        request.IndFoto = Convert.FromBase64String(request.IndFotoBase64);
                    }
                    catch (Exception ex)
                    {

                    }
                }
                
                // Photo bytes go to a separate spoindfotos row keyed by a fresh GUID, and the
                // person only stores that GUID in ind_foto. The stored file name is the GUID plus
                // .jpg whatever the bytes contain.
                if (request.IndFoto != null)
                {
                    Guid ifo_id = Guid.NewGuid();
                    spoindfotos spoindfotos = new spoindfotos();
                    spoindfotos.ifo_id = ifo_id;
                    spoindfotos.ifo_nomeficheirocomextensao = ifo_id.ToString() + ".jpg";
                    spoindfotos.ifo_opinsert = operId;
                    spoindfotos.ifo_dtinsert = DateTime.Now;
                    spoindfotos.ifo_opmodified = operId;
                    spoindfotos.ifo_dtmodified = DateTime.Now;
                    spoindfotos.ifo_foto = request.IndFoto;
                    ctxTrx.spoindfotos.Add(spoindfotos);
                    newPerson.ind_foto = ifo_id;
                }

                // Whitespace is stripped and letters upper-cased, so " pt50 0002 " becomes
                // "PT500002"; a null IndNib stays null.
                newPerson.ind_nib = request.IndNib?.RemoveWhitespace().ToUpperInvariant();

                // An SDD reference is generated only when a non-blank NIB remains. The center's
                // cen_sibsIDCred is passed as CredID when it is set, and null otherwise.
                if (!string.IsNullOrWhiteSpace(newPerson.ind_nib))
                {
                    var refsdd = "";
                    string CredID = null;
                    if (regCenter != null && !string.IsNullOrWhiteSpace(regCenter.cen_sibsIDCred))
                        CredID = regCenter.cen_sibsIDCred;
                    refsdd = GetSetNewSddRef(ctxTrx, operId.ToString(), CredID);
                    newPerson.ind_refsdd = refsdd;
                }

                newPerson.ind_id = indID;
                // Both ind_cenidinsc and ind_cenidreceita start as the registration center.
                newPerson.ind_cenidinsc = request.IndCenIdInsc;
                newPerson.ind_cenidreceita = request.IndCenIdInsc;
                newPerson.ind_email = request.IndEmail;
                // ParsePhone may prefix nine-character numbers; the result is stripped of any
                // remaining whitespace, and blank input stays null.
                newPerson.ind_telemovel1 = ParsePhone(request.IndTelemovel1)?.RemoveWhitespace();
                newPerson.ind_morada1 = request.IndMorada1;
                newPerson.ind_morada2 = request.IndMorada2;
                newPerson.ind_codpostal = request.IndCodPostal;
                newPerson.ind_dtnasc = DateUtils.FromJsonNullableDate(request.IndDtNasc);
                newPerson.ind_enceducacao = request.IndEncEducacao;
                newPerson.ind_telurgencia = request.IndTelUrgencia;
                // Any value other than Gender.Male is stored as "F".
                newPerson.ind_sexo = request.IndSexo == Gender.Male ? "M" : "F";
                newPerson.ind_docnum = request.IndDocNum;
                newPerson.ind_titular = request.IndNibTitular;
                // A blank country defaults to "PT".
                newPerson.ind_pais = string.IsNullOrWhiteSpace(request.IndPais) ? "PT" : request.IndPais;
                newPerson.ind_ncont = request.IndNcont;
                newPerson.ind_nome = request.IndNome;
                newPerson.ind_nomecartao = StringUtilities.GetFirstAndLastName(request.IndNome);
                // IndSegId arrives as a string; a value that does not parse as an int leaves
                // ind_segid unset instead of failing.
                if (int.TryParse(request.IndSegId, out var segId))
                {
                    newPerson.ind_segid = segId;
                }

                // The six analytics columns are filled only when AnalyticalData is present and are
                // otherwise left unset.
                if (request.AnalyticalData != null)
                {
                    newPerson.ind_analytics_uri = request.AnalyticalData.Uri;
                    newPerson.ind_analytics_utm_source = request.AnalyticalData.Source;
                    newPerson.ind_analytics_utm_campaign = request.AnalyticalData.Campaign;
                    newPerson.ind_analytics_utm_medium = request.AnalyticalData.Medium;
                    newPerson.ind_analytics_utm_term = request.AnalyticalData.Term;
                    newPerson.ind_analytics_utm_content = request.AnalyticalData.Content;
                }


                // ind_opmodified is not set here; it is filled after the first save, together with
                // the state.
                newPerson.ind_opinsert = operId;
                newPerson.ind_dtinsert = DateTime.Now;
                newPerson.ind_dtmodified = DateTime.Now;


                // The query runs on the class's db context and picks details of form frmID that
                // are mandatory (null counts as not mandatory), not self-service (null counts as
                // not self-service), and named in REGISTER_ADDITIONAL_FIELDS.
                var formAdicionais = (from e in db.spoformularios_detalhe where e.frd_frmid == frmID
                                                                                && e.frd_selfservice != true
                                                                                && e.frd_mandatorio == true
                                                                                && Constants.REGISTER_ADDITIONAL_FIELDS.Contains(e.frd_nomecampo) 
                                      select e).ToList();
                // Defaults are copied onto the person before it is added, so they are part of the
                // first insert.
                FillAdditions(newPerson, formAdicionais, request.Language);
                ctxTrx.spoindividuos.Add(newPerson);

                // PARQ answers are read by position: indices 0 to 6 map to the seven parq_
                // columns, so request.PARQ must hold at least seven entries or indexing throws.
                if (request.UsePARQ && request.PARQ != null)
                {
                    spoPARQ PARQ = new spoPARQ();
                    PARQ.parq_indid = newPerson.ind_id;
                    PARQ.parq_data = DateTime.Now;
                    PARQ.parq_cardio = request.PARQ[0];
                    PARQ.parq_peitocom = request.PARQ[1];
                    PARQ.parq_peitosem = request.PARQ[2];
                    PARQ.parq_equilibrio = request.PARQ[3];
                    PARQ.parq_ossos = request.PARQ[4];
                    PARQ.parq_pressao = request.PARQ[5];
                    PARQ.parq_outra = request.PARQ[6];
                    PARQ.parq_opinsert = operId;
                    PARQ.parq_dtinsert = DateTime.Now;
                    PARQ.parq_opmodified = operId;
                    PARQ.parq_dtmodified = DateTime.Now;
                    // The PARQ row is added through db, not ctxTrx.
                    db.spoPARQ.Add(PARQ);
                }

                // A login row is always added. Without a password only inu_indid is set, and the
                // other columns keep their defaults.
                var user = new spoindusers();
                user.inu_indid = indID;

                if (!string.IsNullOrWhiteSpace(inuPassword))
                {
                    user.inu_passwd = inuPassword;
                    user.inu_status = true;
                    user.inu_ultpasswd = DateTime.Now;
                    user.inu_registado = true;
                    user.inu_opinsert = operId;
                    user.inu_opmodified = operId;
                    user.inu_dtinsert = DateTime.Now;
                    user.inu_dtmodified = DateTime.Now;
                }

                ctxTrx.spoindusers.Add(user);
                // The first save stores the photo, person and login rows together; the EnrollWait
                // state and the modifier are then applied and saved in a second round trip.
                ctxTrx.SaveChanges();

                newPerson.ind_estado = (int)ESPORT.BLL.EnrollState.EnrollWait;
                newPerson.ind_opmodified = operId;
                newPerson.ind_dtmodified = DateTime.Now;

                ctxTrx.SaveChanges();

                // Integration runs synchronously after the state is saved. DataIntegrationEntity
                // logs its own errors and returns null instead of throwing, so a failed external
                // sync does not stop the registration.
                DataIntegrationEntity(ref ctxTrx, newPerson);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Every path that does not throw returns true.
            return true;
        }


        /// <summary>
        /// Only one specific integrator type is consulted: a match exists when listing by nif and
        /// numSoc returns a first entity with a non-null ExternalID. Any other integrator, or none
        /// at all (the is check is false for null), yields true.
        /// </summary>
        public bool CheckIfPartner(string nif, string numSoc)
        {
            try
            {
                var di = Integration.Integration.DataIntegrator;
                if (di is Shared.Integration.FCP.FCPDataIntegrator)
                    return di.DataEntityIntegrator.List(nif, numSoc)?.FirstOrDefault()?.ExternalID != null;
                return true;                 
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// The insert new entity.
        /// </summary>
        /// <param name="ctxTrx">
        /// The CTX TRX.
        /// </param>
        /// <param name="operId">
        /// The OPER ID.
        /// </param>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <param name="indId">
        /// The IND ID.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        /// <exception cref="WebFaultException{T}">
        /// </exception>
        private bool InsertNewEntity(ref ESDataModel ctxTrx, Guid operId, RegisterForm request, Guid indId)
        {
            try
            {

                Guid indID = indId;
                var newPerson = new spoentidades();

                // The same center check as for individuals applies before the entity row is built.
                var regCenter = ctxTrx.spocentros.Find(request.IndCenIdInsc);

                if (regCenter == null)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.ParametroInvalido_0_, request.Language, new List<string> { "ind_cenidinsc" }), HttpStatusCode.ExpectationFailed);
                }

                // Unlike the individual path, no SDD reference is generated here, even when a NIB
                // is given.
                newPerson.ent_nib = request.IndNib?.RemoveWhitespace()?.ToUpperInvariant();

                newPerson.ent_id = indID;
                newPerson.ent_cenidinsc = request.IndCenIdInsc;
                newPerson.ent_cenidreceita = request.IndCenIdInsc;
                newPerson.ent_email = request.IndEmail;
                newPerson.ent_telefone = ParsePhone(request.IndTelemovel1)?.RemoveWhitespace();
                newPerson.ent_morada1 = request.IndMorada1;
                newPerson.ent_morada2 = request.IndMorada2;
                newPerson.ent_codpostal = request.IndCodPostal;
                newPerson.ent_nome = request.IndNome;
                newPerson.ent_ncont = request.IndNcont;
                // The default country is the name of the PT member of LanguageTypes.
                newPerson.ent_pais = string.IsNullOrWhiteSpace(request.IndPais) ? LanguageTypes.PT.ToString() : request.IndPais;

                if (int.TryParse(request.IndSegId, out int segId))
                {
                    newPerson.ent_segid = segId;
                }

                newPerson.ent_opinsert = operId;
                newPerson.ent_dtinsert = DateTime.Now;

                ctxTrx.spoentidades.Add(newPerson);
                // The first save inserts the row, and the enrollment state is then written to
                // ent_estid and saved again.
                ctxTrx.SaveChanges();

                // set status
                newPerson.ent_estid = (int)ESPORT.BLL.EnrollState.EnrollWait;
                newPerson.ent_opmodified = operId;
                newPerson.ent_dtmodified = DateTime.Now;

                ctxTrx.SaveChanges();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return true;
        }

        /// <summary>
        /// Only plus signs and spaces are removed, and a result of exactly nine characters gets 351
        /// prefixed. For example, "912 345 678" becomes "912345678" and then "351912345678", while
        /// "+351 912 345 678" becomes "351912345678" with twelve characters and is kept. Blank
        /// input gives null, and other characters such as dashes are kept.
        /// </summary>
        private string ParsePhone(string phone)
        {
            string p = null;
            if (!string.IsNullOrWhiteSpace(phone))
            {
                p = phone.Replace("+", "").Replace(" ", "");
                if (p.Length == 9)
                {
                    p = "351" + p;
                }
            }
            return p;
        }

        /// <summary>
        /// The fill additions.
        /// </summary>
        /// <param name="newPerson">
        /// The new person.
        /// </param>
        /// <param name="formAdicionais">
        /// The form adicionais.
        /// </param>
        /// <exception cref="WebFaultException{T}">
        /// </exception>
        private void FillAdditions(spoindividuos newPerson, List<spoformularios_detalhe> formAdicionais, string l)
        {
            // Each detail is matched to a property by name, ignoring case and looking only at
            // public instance properties declared on spoindividuos. Names with no matching
            // property are skipped.
            foreach (var detalhe in formAdicionais)
            {
                PropertyInfo prop = typeof(spoindividuos).GetProperty(detalhe.frd_nomecampo, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.IgnoreCase);
                if (prop != null)
                {
                    // A matching field with a blank default stops the whole registration with a
                    // fault that names the field, localized to l.
                    if (string.IsNullOrWhiteSpace(detalhe.frd_default))
                    {
                        throw new WebFaultException<string>(
                            Utilities.GetResourceWithCulture(typeof(Internal), Internal.ValorPorDefinicaoNaoEspecificado_0_, 
                            l,
                            new List<string> { detalhe.frd_nomecampo }), HttpStatusCode.ExpectationFailed);
                    }
                    // The default is assigned as a string, so the target property must accept a
                    // string or SetValue throws ArgumentException.
                    prop.SetValue(newPerson, detalhe.frd_default);
                }
            }
        }


        /// <summary>
        /// The insert new card.
        /// </summary>
        /// <param name="ctxTrx">
        /// The CTX TRX.
        /// </param>
        /// <param name="operId">
        /// The OPER ID.
        /// </param>
        /// <param name="indId">
        /// The IND ID.
        /// </param>
        /// <param name="codeLength">
        /// The code Length.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        /// <exception cref="WebFaultException{T}">
        /// </exception>
        private bool InsertNewCard(ref ESDataModel ctxTrx, Guid operId, Guid indId, string cenId, int codeLength, string l, bool companhion = false)
        {
            bool hasCard = false;
            try
            {
                // The output parameter CAR_NUMERO receives the number assigned by the stored
                // procedure in its Value.
                var card = new ObjectParameter("CAR_NUMERO", typeof(int));
                var dtHoje = DateTime.Now;

                // Validity starts at the current time with milliseconds cut off and ends on a
                // fixed date; the three empty strings and the null are passed as they stand.
                ctxTrx.spo_assignIDCard(operId, indId, "", "", "", new DateTime(dtHoje.Year, dtHoje.Month, dtHoje.Day, dtHoje.Hour, dtHoje.Minute, dtHoje.Second), new DateTime(2099, 12, 31), null, cenId, card);

                if (card != null)
                {
                    // A QR code is made only when the procedure left an int in CAR_NUMERO, so
                    // hasCard otherwise stays false.
                    if ((card.Value as int?).HasValue)
                    {
                        using (ESPORT.BLLv3.Users.Users users = new ESPORT.BLLv3.Users.Users())
                        {
                            // The QR code call receives the class's db context by reference, not
                            // ctxTrx.
                            hasCard = users.GenerateQRCodeIndCard(ref db, indId, codeLength, companhion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the procedure or from QR generation, is replaced by a generic
                // localized try-again fault, so the response carries no original exception detail.
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l), HttpStatusCode.ExpectationFailed);
            }

            return hasCard;
        }


        /// <summary>
        /// The messaging service keeps opt-outs: a consent given is sent as not blacked, and the reverse.
        /// </summary>
        private static List<BlackListConsent> InvertValues(List<BlackListConsent> consents)
        {
            // The flip happens in place, so the list passed in is changed and the same list is
            // returned.
            consents.ForEach(c => c.IsBlacked = !c.IsBlacked);
            return consents;
        }

        /// <summary>
        /// The insert consents.
        /// </summary>
        /// <param name="ctxTrx">
        /// The context Trx.
        /// </param>
        /// <param name="operId">
        /// The oper id.
        /// </param>
        /// <param name="indId">
        /// The ind id.
        /// </param>
        /// <param name="consents">
        /// The consents.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        /// <exception cref="WebFaultException{T}">
        /// </exception>
        private bool InsertConsents(ref ESDataModel ctxTrx, Guid operId, Guid indId, IEnumerable<ConsentField> consents, string l)
        {
            // Each field yields both an entry for the messaging policy and a stored consent row.
            var specificConsents = new List<BlackListConsent>();
            var markGlobalBlack = false;
            foreach (var field in consents)
            {
                specificConsents.Add(new BlackListConsent { ID = field.Id, IsBlacked = field.Value });
                // Id -1 with Value true sets GlobalBlack on the link; that field still gets its
                // own row and list entry.
                if (field.Id == -1 && field.Value) // global black
                {
                    markGlobalBlack = true;
                }

                var cInsert = new spoindividuosconsentimentos();
                cInsert.icons_id = Guid.NewGuid();
                cInsert.icons_indid = indId;
                cInsert.icons_consid = field.Id;
                cInsert.icons_data = DateTime.Now;
                cInsert.icons_dtinsert = DateTime.Now;
                cInsert.icons_dtmodified = DateTime.Now;
                cInsert.icons_opinsert = operId;
                cInsert.icons_opmodified = operId;
                // Each stored consent is valid for one year from now.
                cInsert.icons_validade = DateTime.Now.AddYears(1);
                // Implicit consents are stored as given even when Value is false, while the list
                // sent to the messaging service uses Value only.
                cInsert.icons_value = field.IsImplicit || field.Value;
                db.spoindividuosconsentimentos.Add(cInsert);
            }

            try 
            {
                var link = new BlackListLink
                {
                    AppID = 100,                    
                    EmpPais = Config.Preferences.CompanyCountry,
                    EmpNIF = Config.Preferences.CompanyVatNo,
                    Email = Config.Preferences.CompanyEmail,
                    GlobalBlack = markGlobalBlack,
                    Originator = (short)BlackListOriginator.OWN,
                    Consents = InvertValues(specificConsents)
                };

                var pol = new BlackListPolicy();

                // The policy call runs on a separate task that is not awaited, so the method goes
                // on to SaveChanges at once and does not wait for the service.
                Task.Factory.StartNew(async () =>
                {
                    pol = await new eComBox.ComBox().SetPolicyAsync(link);
                });
                // This persists the consent rows added to db in the loop above.
                db.SaveChanges();
                var success = true;

                // The consent document upload is queued as a hosting background work item after
                // the save; it loads the person through its own context.
                HostingEnvironment.QueueBackgroundWorkItem(ct => 
                {
                    DataIntegrationConsents(indId);
                });
                return success;
            }
            catch (Exception ex)
            {
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, l), HttpStatusCode.ExpectationFailed);
            }
        }

        /// <summary>
        /// This is a find-or-create against the integrator. It updates by the entity's ExternalID
        /// first, and if that is blank or the update fails, it lists by VatNo and MemberID and
        /// updates the first match, or else inserts. On success it saves the new ID and any segment
        /// through the caller's context. It returns null when there is no integrator, when the
        /// entity data is null, or when an exception occurs.
        /// </summary>
        public static string DataIntegrationEntity(ref ESDataModel db, spoindividuos newPerson)
        {
            string externalId = null;
            try
            {
                var di = Integration.Integration.DataIntegrator;
                if (di != null)
                {
                    using (var integration = new Integration.Integration())
                    {
                        var data = integration.GetDataEntity(newPerson);

                        IOperationResult result = null;
                        IDataEntity existing = null;
                        bool updated = false;
                        if (data != null)
                        {                            
                            if (!string.IsNullOrWhiteSpace(data.ExternalID))
                            {
                                externalId = data.ExternalID;
                                result = di.DataEntityIntegrator.Update(data);
                                // updated is true only when the direct update by an existing
                                // ExternalID succeeded.
                                updated = result != null && result.IsSuccess;
                            }

                            if (!updated)
                            {
                                // A match by VatNo and MemberID is reused and updated, so an
                                // entity created earlier is not inserted a second time.
                                existing = di.DataEntityIntegrator.List(data.VatNo, data.MemberID)?.FirstOrDefault();
                                if (existing != null)
                                {
                                    // externalId is assigned before each update, so it is returned
                                    // whether or not that update succeeds.
                                    externalId = existing.ExternalID;
                                    data.ExternalID = externalId;
                                    result = di.DataEntityIntegrator.Update(data);
                                }
                                else
                                {
                                    result = di.DataEntityIntegrator.Insert(data);
                                    if (result != null && result.IsSuccess)
                                    {
                                        // Result is read with as string, so a result of any other
                                        // type gives a null ID.
                                        externalId = result?.Result as string;
                                    }
                                }
                            }
                        }

                        if (result != null && result.IsSuccess)
                        {
                            // existing is null on the direct-update and insert paths, so ind_segid
                            // changes only when a listed entity was matched.
                            var segment = existing?.Segment;
                            // After a successful direct update the ID is not written back to
                            // ind_externalid.
                            if (!updated)
                            {
                                newPerson.ind_externalid = externalId;
                            }
                            if (segment != null)
                            {
                                newPerson.ind_segid = (int)segment;
                            }
                            // The new ID and segment are saved through the caller's context.
                            db.SaveChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including in SaveChanges, is logged and turns the result into null.
                externalId = null;
                Logger?.LogException(ex);
            }

            return externalId;
        }

        public static void DataIntegrationConsents(Guid indId)
        {
            var di = Integration.Integration.DataIntegrator;
            if (di != null)
            {
                ESDataModel db = null;
                try
                { 
                    // The method opens its own context through EFLoader, and the finally block
                    // disposes it whatever happens.
                    db = EFLoader.LoadInstance();
                    var member = db.spoindividuos.Find(indId);
                    if (member != null)
                    {
                        // find the entity/member Id
                        var externalId = member.ind_externalid;
                        // With no external ID yet, DataIntegrationEntity is called first to create
                        // or find one; if that still yields nothing, no document is sent.
                        if (string.IsNullOrWhiteSpace(externalId))
                        {
                            externalId = DataIntegrationEntity(ref db, member);
                        }
                        if (!string.IsNullOrWhiteSpace(externalId))
                        {                            
                            using (Consents consents = new Consents())
                            {
                                var updatedList = consents.GetConsents(indId.ToString(), "2");
                                var repWriter = new ESPORT.BLL.ConsentReportWriter();
                                // PDF bytes are built from the current consent list, the person's
                                // name, the first card number and ind_socion.
                                var bytes = repWriter.GenerateConsentReportFile(updatedList, member?.ind_nome, member.spocartoes?.FirstOrDefault()?.car_numero.ToString(), member.ind_socion?.ToString(), DateTime.Now, "ESPORT");

                                // The document ID is the local person GUID, EntityID is the
                                // external ID, and ConsentValues carries the same consent list
                                // converted to DataConsent objects.
                                IDataDocument document = new DataDocument
                                {
                                    DocumentType = DocumentClass.ConsentsDeclaration,
                                    Description = "Declaração de Consentimento. PORTAL",
                                    Date = DateTime.Now,
                                    ExternalDate = DateTime.Now,
                                    ID = indId.ToString(),
                                    EntityID = externalId,
                                    ContentName = $"Declaração de Consentimento - {externalId}.pdf",
                                    ContentMimeType = "application/pdf",
                                    ContentBytes = bytes,
                                    ConsentValues = ConvertConsentValues(updatedList)
                                };

                                // Upload failures are logged here, while the outer catch handles
                                // failures in the lookup and in report building.
                                try
                                {
                                    var ret = di.DataDocumentIntegrator.Insert(document);
                                }
                                catch (Exception ex)
                                {
                                    Logger?.LogException(ex);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger?.LogException(ex);
                }
                finally
                {
                    db?.Dispose();
                }
            }
        }

        public static void DataIntegrationContract(Guid indId, byte[] bytes, string docType)
        {
            var di = Integration.Integration.DataIntegrator;
            if (di != null)
            {
                ESDataModel db = null;
                try
                {
                    // Like the consent upload, this opens its own context and resolves the
                    // external ID first when it is missing.
                    db = EFLoader.LoadInstance();
                    var member = db.spoindividuos.Find(indId);
                    if (member != null)
                    {
                        // find the entity/member Id
                        var externalId = member.ind_externalid;
                        if (string.IsNullOrWhiteSpace(externalId))
                        {
                            externalId = DataIntegrationEntity(ref db, member);
                        }
                        if (!string.IsNullOrWhiteSpace(externalId))
                        {
                            // docType "INS" maps to Contract, "SDD" to Mandate, and any other
                            // value, null included, to Parq. The description follows the same
                            // mapping with an " ESIGN" suffix, and unlike the consent document no
                            // ContentName is set.
                            IDataDocument document = new DataDocument
                            {
                                DocumentType = docType == "INS" 
                                    ? DocumentClass.Contract 
                                    : docType == "SDD"
                                       ? DocumentClass.Mandate 
                                       : DocumentClass.Parq,
                                 
                                Description = (docType == "INS" ? "Contrato de Inscrição." : docType == "SDD" ? "Autorização de Débito Direto." : "Inquerito PARQ.") + " ESIGN",
                                Date = DateTime.Now,
                                ExternalDate = DateTime.Now,
                                ID = indId.ToString(),
                                EntityID = externalId,
                                ContentMimeType = "application/pdf",
                                ContentBytes = bytes                                
                            };

                            try
                            {
                                // Upload failures are logged without affecting disposal of the
                                // context.
                                var ret = di.DataDocumentIntegrator.Insert(document);
                            }
                            catch (Exception ex)
                            {
                                Logger?.LogException(ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger?.LogException(ex);
                }
                finally
                {
                    db?.Dispose();
                }
            }
        }
        
        private static IEnumerable<IDataConsent> ConvertConsentValues(IEnumerable<IConsent> updatedList)
        {
            // Each IConsent is copied field by field into a DataConsent, and ToList materializes
            // the result so the document holds a fixed list and not a deferred query.
            return updatedList.Select(e =>
                new DataConsent
                {
                    ConsentID = e.ConsentID,
                    IsImplicit = e.IsImplicit,
                    Title = e.Title,
                    Description = e.Description,
                    Category = e.Category,
                    Data = e.Data,
                    Expires = e.Expires,
                    Required = e.Required,
                    Value = e.Value
                }).ToList();
        }

        public Contracts.RegisterTryMeFreeForm GetUserByEMail(string email)
        {
            Contracts.RegisterTryMeFreeForm newPerson = null;

            // Every person with this e-mail is loaded so the exact match count can be checked.
            var listregs = db.spoindividuos.Where(e => e.ind_email == email).ToList();

            // A form is returned only when exactly one person matches; zero or several matches
            // both give null.
            if (listregs.Count == 1)
            {
                var regInd = listregs.FirstOrDefault();
                // Only the ID, name, e-mail, phone, registration center and segment are copied
                // into the returned form.
                newPerson = new Contracts.RegisterTryMeFreeForm
                {

                    IndId = regInd.ind_id,
                    IndNome = regInd.ind_nome,
                    IndEmail = regInd.ind_email,
                    IndTelemovel1 = regInd.ind_telemovel1,
                    IndCenIdInsc = regInd.ind_cenidinsc,
                    IndSegId = regInd.ind_segid
                };
            }

            return newPerson;
        }
        #endregion
    }
}
