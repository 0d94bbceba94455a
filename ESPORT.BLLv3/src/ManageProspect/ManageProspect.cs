/*
 * Registers prospects and builds the form used to register them. GetProspectForm either returns
 * one prospect's stored consents or assembles a blank form from form-detail rows through
 * FillFormField, adding the centre list and the visible consents other than cookies.
 * CreateNewProspect looks up the e-mail among individuals and then among prospects. When neither
 * matches, it inserts the prospect with InsertNewProspect and its consents with InsertConsents
 * inside one transaction on the shared db context. The notification e-mail is sent only after that
 * transaction ends, and send errors are logged rather than thrown.
 */
using ESPORT.BLLv3.Centers;
using ESPORT.BLLv3.Messenger;
using ESPORT.Contracts;
using ESPORT.COM;
using ESPORT.DataModel;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using ESPORT.Interfaces;
using Shared.Utils.Interfaces;

namespace ESPORT.BLLv3.ManageProspect
{
    /// <summary>
    /// Every method reads and writes through the same db context, so the transaction begun in
    /// CreateNewProspect covers both the prospect insert and the consent inserts.
    /// </summary>
    public class ManageProspect : BaseManager
    {
        /// <summary>
        /// A given prospect id returns that prospect's stored consents only; without an id, a blank
        /// registration form is built from form 30's self-service fields.
        /// </summary>
        public ProspectForm GetProspectForm(Guid? prpId, string l)
        {
            // Get form for prospect registration

            if (prpId.HasValue)
            {
                // The language argument l is not passed on, so the returned form has no Language
                // set.
                return this.GetProspectForm(prpId.Value);
            }

            // Language is set first because FillFormField uses form.Language to localise its fault
            // messages, and the centre lookup below passes it on.
            ProspectForm form = new ProspectForm()
            {
                Language = l
            };

            // Field 30 is the registration form; only self-service fields named in
            // REGISTER_PROSPECT_FIELDS are read.
            List<spoformularios_detalhe> detail = (from e in db.spoformularios_detalhe
                                                   where e.frd_frmid == 30 && e.frd_selfservice == true && Interfaces.Constants.REGISTER_PROSPECT_FIELDS.Contains(e.frd_nomecampo)
                                                   select e).ToList();

            // Called without a prospect, so only the visible and required flags and the defaults
            // for hidden required fields are filled. A hidden required field with a blank default
            // throws here, before centres or consents are loaded.
            this.FillFormField(form, detail);

            // Only Language has been set on the form at this point, so AppType and DeviceId are
            // passed with whatever values the new form holds. The helper is disposed as soon as
            // the list is read.
            using (Centers.Centers helperCenter = new Centers.Centers())
            {
                form.Centers = helperCenter.GetCenters(null, new CenterInputParameters()
                {
                    AppType = form.AppType,
                    DeviceId = form.DeviceId,
                    Language = form.Language
                });
            }

            // Cookie consents are never offered on the registration form.
            string cc = ConsentTypes.Cookies.ToString();
            List<ConsentField> consentsFrm;
            // Only active, visible consents are read. Value comes out true for any consent whose
            // id is not -1.
            consentsFrm = (from e in db.spoconsentimento
                           where e.cons_status == true && e.cons_visible && cc != e.cons_tipoconsentimento
                           select new Contracts.ConsentField()
                           {
                               Id = e.cons_id,
                               Definition = e.cons_definicao,
                               IsImplicit = e.cons_implicito == null ? false : (bool)e.cons_implicito,
                               IsVisible = e.cons_visible,
                               Order = e.cons_order == null ? 0 : (int)e.cons_order,
                               Title = e.cons_titulo,
                               Value = e.cons_id == -1 ? false : true
                           }).ToList();

            // The list is not sorted here; each item carries its own Order value.
            form.Consents = consentsFrm;

            return form;
        }

        /// <summary>
        /// Returns only the consents recorded for this prospect, with each stored value; other form
        /// fields stay unset.
        /// </summary>
        public ProspectForm GetProspectForm(Guid prpId)
        {
            // A fresh form: only Consents is filled below, and Language, AppType and the prospect
            // fields keep their defaults.
            ProspectForm form = new ProspectForm();

            // Consent details come through the navigation to spoconsentimento. A consent recorded
            // earlier but since made inactive or hidden is left out of the result.
            List<ConsentField> consents = (from e in db.spoindividuosconsentimentos.AsNoTracking()
                                           where e.icons_prpid == prpId && e.spoconsentimento.cons_status == true && e.spoconsentimento.cons_visible
                                           select new Contracts.ConsentField()
                                           {
                                               // Value is true only when the stored value is true;
                                               // a null stored value comes out as false.
                                               Id = e.spoconsentimento.cons_id,
                                               Definition = e.spoconsentimento.cons_definicao,
                                               IsImplicit = e.spoconsentimento.cons_implicito == null ? false : (bool)e.spoconsentimento.cons_implicito,
                                               IsVisible = e.spoconsentimento.cons_visible,
                                               Order = e.spoconsentimento.cons_order == null ? 0 : (int)e.spoconsentimento.cons_order,
                                               Title = e.spoconsentimento.cons_titulo,
                                               Value = e.icons_value == true ? true : false
                                           }).ToList();

            form.Consents = consents;

            return form;
        }

        /// <summary>
        /// Looks for the e-mail first among individuals, then among prospects, and inserts a new
        /// prospect only when neither matches. The first match ends the search with success.
        /// </summary>
        public ProspectForm CreateNewProspect(ProspectForm request, Guid operId, ILogger logger)
        {
            // Holds the id of a newly inserted prospect. It stays null on both early-match paths,
            // which keeps the after-commit e-mail block from running for them.
            Guid? indiv = null;

            // The response echoes the caller's app type, device and language whichever path is
            // taken.
            ProspectForm response = new ProspectForm()
            {
                AppType = request.AppType,
                DeviceId = request.DeviceId,
                Language = request.Language
            };

            // Whichever lookup matches first sets exit, so at most one of the three branches does
            // any work.
            bool exit = false;

            // Matched by exact equality on the e-mail; if several individuals share it,
            // FirstOrDefault takes just one.
            var ind = (from e in db.spoindividuos
                       where e.ind_email == request.PrpEmail
                       select e).FirstOrDefault();

            if (ind != null)
            {
                // An existing individual is reported back with its id instead of creating
                // anything.
                response.AlreadyInd = true;
                response.IndId = ind.ind_id;
                // This tax number marks an individual with no real one, so the caller may let the
                // record be completed.
                if (ind.ind_ncont == "999999990")
                {
                    response.CanUpdateInd = true;
                }

                // Stays false when NotSendMessage is set or the send throws, and that value ends
                // up in MessageSent.
                bool sent = false;
                if (!request.NotSendMessage)
                {
                    // The request URL is the only template parameter handed to the message helper.
                    var par = new Dictionary<string, string>()
                            {
                                { "#URL#", request.URL }
                            };

                    using (var msgHlp = new MessageHelper())
                    {
                        try
                        {
                            // A failed e-mail is only logged; the registration still counts as a
                            // success, with MessageSent left false.
                            sent = msgHlp.ComposeSendIndEmailMessage(9013, ind.ind_id, operId, request.Language, null, par);
                        }
                        catch (Exception ex)
                        {
                            logger.LogException(ex);
                        }
                    }
                }

                // The individual path is a success even though nothing was written.
                exit = true;
                response.MessageSent = sent;
                response.IsSucceded = true;
            }

            if (!exit)
            {
                // Prospects are searched only when no individual had the e-mail.
                var prp = (from e in db.spoprospectind
                           where e.prp_email == request.PrpEmail
                           select e).FirstOrDefault();

                if (prp != null)
                {
                    bool sent = false;
                    // An existing prospect is reported with its id; no new row or consent is
                    // written.
                    response.AlreadyProspect = true;
                    response.PrpId = prp.prp_id;
                    if (!request.NotSendMessage)
                    {
                        var par = new Dictionary<string, string>()
                            {
                                { "#URL#", request.URL }
                            };

                        using (var msgHlp = new MessageHelper())
                        {
                            try
                            {
                                // The same message id is used below for a brand-new prospect, so
                                // an existing and a new prospect receive the same e-mail.
                                sent = msgHlp.ComposeSendPrpEmailMessage(9011, prp.prp_id, operId, request.Language, null, par);
                            }
                            catch (Exception ex)
                            {
                                logger.LogException(ex);
                            }
                        }
                    }

                    exit = true;
                    response.MessageSent = sent;
                    response.IsSucceded = true;
                }
            }

            if (!exit)
            {
                // Open Connection For Transaction
                if (db.Database.Connection.State != ConnectionState.Open)
                {
                    // The connection is opened explicitly so it stays open across the transaction
                    // and both SaveChanges calls; it is not closed again here.
                    db.Database.Connection.Open();
                }

                using (var dbTran = db.Database.BeginTransaction())
                {
                    try
                    {
                        // Runs the prospect insert on the same context, so it belongs to dbTran
                        // and is undone by either rollback.
                        indiv = InsertNewProspect(ref db, operId, request);

                        // With no consents sent in, the prospect is committed on its own.
                        bool cons = true;
                        // With null or empty consents nothing is saved for them, and cons stays
                        // true so the commit goes ahead.
                        if (request.Consents != null && request.Consents.Count() > 0)
                        {
                            // Every consent row is saved in one SaveChanges, inside the same
                            // transaction as the prospect.
                            cons = InsertConsents(ref db, operId, indiv.Value, request.Consents);
                        }

                        if (cons)
                        {
                            // PrpId is filled only after a successful commit, so a failed insert
                            // never reports an id.
                            dbTran.Commit();
                            response.IsSucceded = true;
                            response.PrpId = indiv;
                        }
                        else
                        {
                            dbTran.Rollback();
                            // Since this throw lands in the catch below, the transaction is rolled
                            // back a second time before the fault is rethrown.
                            throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiPossivelInserirOsConsentimentosDoProspect, request.Language), HttpStatusCode.ExpectationFailed);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure is logged, rolled back and rethrown with throw, which keeps
                        // the original exception and stack for the caller.
                        logger.LogException(ex);
                        dbTran.Rollback();
                        throw;
                    }
                }

                // The welcome e-mail goes out only after commit, so a send failure never undoes
                // the registration.
                if (indiv.HasValue && !request.NotSendMessage)
                {
                    // Reached only after a commit, because every failure path above rethrows.
                    bool sent = false;

                    var par = new Dictionary<string, string>()
                            {
                                { "#URL#", request.URL }
                            };

                    using (var msgHlp = new MessageHelper())
                    {
                        try
                        {
                            // Sent with the new prospect's id, which exists only because the
                            // commit succeeded.
                            sent = msgHlp.ComposeSendPrpEmailMessage(9011, indiv.Value, operId, request.Language, null, par);
                        }
                        catch (Exception ex)
                        {
                            logger.LogException(ex);
                        }
                    }

                    // When NotSendMessage is set, MessageSent is never assigned and keeps its
                    // default.
                    response.MessageSent = sent;
                }
            }

            // Every path that returns has set IsSucceded to true; insert failures surface as
            // exceptions instead.
            return response;
        }

        /// <summary>
        /// Parameters are positional; keep their order in line with BLL.Prospect.SetInsert.
        /// Landing-page requests are tagged as such and all others as Facebook.
        /// </summary>
        private Guid InsertNewProspect(ref ESDataModel ctxTrx, Guid operId, ProspectForm request)
        {
            // PrpDtNasc arrives as JSON date text and is converted here, and the phone is
            // normalised by ParsePhone. The analytics values are all null when AnalyticalData is
            // null. DateTime.Now is read twice, plus a third read shifted by one day, so these
            // stamps can differ by a few ticks.
            return BLL.Prospect.SetInsert(ctxTrx,
                                          operId.ToString(),

                                          request.PrpCenIdInsc,
                                          null,
                                          request.PrpNome,
                                          null,
                                          DateUtils.FromJsonNullableDate(request.PrpDtNasc),
                                          ParsePhone(request.PrpTelemovel1),
                                          null,
                                          null,
                                          request.PrpEmail,
                                          null,

                                          request.IsLandingPage ? BLL.Prospect.FormaEntrada.LandingPage : BLL.Prospect.FormaEntrada.RedeSocial,
                                          null,
                                          null,
                                          null,
                                          null,
                                          null,
                                          null,
                                          null,
                                          null,
                                          false,
                                          null,
                                          null,
                                          null,
                                          null,
                                          null,
                                          DateTime.Now,
                                          true,
                                          FormaContacto.Internet.ToString(),
                                          DateTime.Now.AddDays(1),
                                          request.PrpNotas,
                                          request.PrpPais,
                                          request.PrpNcont,

                                          request.AnalyticalData?.Uri,
                                          request.AnalyticalData?.Source,
                                          request.AnalyticalData?.Medium,
                                          request.AnalyticalData?.Campaign,
                                          request.AnalyticalData?.Term,
                                          request.AnalyticalData?.Content
                                         );
        }

        /// <summary>
        /// Stages one consent row per item, each dated now and valid for one year, then saves them
        /// together. It returns true on success; a save error propagates to CreateNewProspect,
        /// whose catch rolls back.
        /// </summary>
        private bool InsertConsents(ref ESDataModel ctxTrx, Guid operId, Guid prpId, IEnumerable<ConsentField> consents)
        {
            bool result;

            foreach (ConsentField consent in consents)
            {
                // An implicit consent is always stored as true, whatever Value was sent. For
                // example, IsImplicit true with Value false is stored as true, while IsImplicit
                // false with Value false is stored as false.
                var cons = new spoindividuosconsentimentos()
                {
                    icons_id = Guid.NewGuid(),
                    icons_prpid = prpId,
                    icons_consid = consent.Id,
                    icons_data = DateTime.Now,
                    icons_dtinsert = DateTime.Now,
                    icons_dtmodified = DateTime.Now,
                    icons_opinsert = operId,
                    icons_opmodified = operId,
                    icons_validade = DateTime.Now.AddYears(1),
                    icons_value = consent.IsImplicit ? true : consent.Value
                };

                // Rows are only staged here; nothing reaches the database until SaveChanges below.
                db.spoindividuosconsentimentos.Add(cons);
            }

            try
            {
                // SaveChanges writes every pending change on the context in one batch, inside the
                // transaction that is open at that moment.
                db.SaveChanges();
                result = true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

            return result;
        }

        /// <summary>
        /// For each field, visibility and required flags come from the form detail. When prp is
        /// given its values are copied; otherwise a required but hidden field takes the configured
        /// default and throws if that default is empty.
        /// </summary>
        private void FillFormField(ProspectForm form, List<spoformularios_detalhe> details, spoprospectind prp = null)
        {
            // Prospect
            if (prp != null)
            {
                // Only these four scalar values are copied directly; the remaining fields are
                // handled one by one below.
                form.PrpId = prp.prp_id;
                form.PrpNome = prp.prp_nome;
                form.PrpNcont = prp.prp_ncont;
                form.PrpEmail = prp.prp_email;
            }

            // CenID - Inscrição
            var prpCenIdInsc = details.FirstOrDefault(e => e.frd_nomecampo.Equals("prp_cprid", StringComparison.InvariantCultureIgnoreCase));

            // The null-conditional compared with true turns a missing detail row into false. A
            // field absent from form 30 is therefore neither visible nor required, and its default
            // is never read.
            form.PrpCenIdInscVisible = prpCenIdInsc?.frd_visivel == true;
            form.PrpCenIdInscRequired = prpCenIdInsc?.frd_mandatorio == true;

            if (prp != null)
            {
                // The centre description, not an id, is stored in PrpCenIdInsc, and it is null
                // when the prospect has no linked centre project.
                form.PrpCenIdInsc = prp.spocenproj?.spocentros?.cen_descricao;
            }
            else if (form.PrpCenIdInscRequired && !form.PrpCenIdInscVisible)
            {
                // A required field with no detail row counts as not required, so prpCenIdInsc is
                // non-null here.
                form.PrpCenIdInsc = prpCenIdInsc.frd_default;
                // A default made only of whitespace counts as missing and raises the same fault as
                // an empty one.
                if (string.IsNullOrWhiteSpace(form.PrpCenIdInsc))
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string>() { "prp_cprid" }), HttpStatusCode.ExpectationFailed);
                }
            }

            // Telefone
            var prpTelemovel1 = details.FirstOrDefault(e => e.frd_nomecampo.Equals("prp_telemovel1", StringComparison.InvariantCultureIgnoreCase));

            // Same pattern as the centre field: a missing detail row yields false for both flags.
            form.PrpTelemovel1Visible = prpTelemovel1?.frd_visivel == true;
            form.PrpTelemovel1Required = prpTelemovel1?.frd_mandatorio == true;

            if (prp != null)
            {
                form.PrpTelemovel1 = prp.prp_telemovel1;
            }
            else if (form.PrpTelemovel1Required && !form.PrpTelemovel1Visible)
            {
                // The default is taken as raw text; no phone format is checked here.
                form.PrpTelemovel1 = prpTelemovel1.frd_default;
                if (string.IsNullOrWhiteSpace(form.PrpTelemovel1))
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string>() { "prp_telemovel1" }), HttpStatusCode.ExpectationFailed);
                }
            }

            // Data de Nascimento
            var prpDtNasc = details.FirstOrDefault(e => e.frd_nomecampo.Equals("prp_dtnasc", StringComparison.InvariantCultureIgnoreCase));

            // A missing detail row again makes the birth date neither visible nor required.
            form.PrpDtNascVisible = prpDtNasc?.frd_visivel == true;
            form.PrpDtNascRequired = prpDtNasc?.frd_mandatorio == true;

            if (prp != null)
            {
                if (prp.prp_dtnasc.HasValue)
                {
                    // A stored date is converted to JSON date text; a null birth date leaves
                    // PrpDtNasc unset.
                    form.PrpDtNasc = DateUtils.ToJsonDate(prp.prp_dtnasc.Value);
                }
            }
            else if (form.PrpDtNascRequired && !form.PrpDtNascVisible)
            {
                // The default string is used as is and is not parsed as a date at this point.
                form.PrpDtNasc = prpDtNasc.frd_default;
                if (string.IsNullOrWhiteSpace(form.PrpDtNasc))
                {
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string>() { "prp_dtnasc" }), HttpStatusCode.ExpectationFailed);
                }
            }

            // Sexo
            var prpSexo = details.FirstOrDefault(e => e.frd_nomecampo.Equals("prp_sexo", StringComparison.InvariantCultureIgnoreCase));

            // Flags follow the same rule; the gender value itself depends on which branch runs
            // below.
            form.PrpSexoVisible = prpSexo?.frd_visivel == true;
            form.PrpSexoRequired = prpSexo?.frd_mandatorio == true;

            if (prp != null)
            {
                // Any stored value other than "F" is shown as male.
                form.PrpSexo = prp.prp_sexo == "F" ? Gender.Female : Gender.Male;
            }
            else if (form.PrpSexoRequired && !form.PrpSexoVisible)
            {
                // Only "M" or "F" are valid defaults; anything else is an invalid parameter.
                if (prpSexo.frd_default == "M")
                {
                    // The comparison is case-sensitive, so "m" would fall through to the fault.
                    form.PrpSexo = Gender.Male;
                }
                else if (prpSexo.frd_default == "F")
                {
                    form.PrpSexo = Gender.Female;
                }
                else
                {
                    // The field name is passed as the message argument so the caller can tell
                    // which default is wrong.
                    throw new WebFaultException<string>(Resources.Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ParametroInvalido_0_, form.Language, new List<string>() { "prp_sexo" }), HttpStatusCode.ExpectationFailed);
                }
            }
        }

        /// <summary>
        /// Strips the plus sign and prefixes 351 to nine-digit numbers, e.g. "912345678" becomes
        /// "351912345678". Empty input returns null.
        /// </summary>
        private string ParsePhone(string phone)
        {
            // Stays null for null, empty or whitespace input, and that null is passed straight to
            // the prospect insert.
            string p = null;

            if (!String.IsNullOrWhiteSpace(phone))
            {
                // Only plus signs are removed; spaces, dashes and other characters are kept and
                // count toward the length check.
                p = phone.Replace("+", "");

                // A number that already carries the prefix, such as "+351912345678", becomes
                // "351912345678" with length 12 and is not prefixed again.
                if (p.Length == 9)
                {
                    p = "351" + p;
                }
            }

            // Any length other than nine, including numbers with spaces, is returned without the
            // prefix.
            return p;
        }
    }
}
