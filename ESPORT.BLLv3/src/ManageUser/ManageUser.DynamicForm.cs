/*
 * Assembles a dynamic registration form and returns it on the same request object. The form ids
 * come from the individual's active quota subscriptions, or else from the session's member-card
 * cart, or else a single default chosen from request flags, plus any extra ids that exist. The
 * active questions of those forms are merged, reordered by the general form and converted to table
 * data. For a known individual, one answer per question is then prefilled from the individual
 * record and stored additional values. Dropdown data, segments, consents with the individual's
 * choices and the PAR-Q flag are attached afterwards, with consents and segments read from cached
 * fields unless the request asks to bypass them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.BLLv3.Forms;
using Shared.Utils.Extensions;
using ESPORT.Enums;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.ManageUser
{
    using Enums = ESPORT.Enums;
    public partial class ManageUser : BaseManager
    {

        public RegisterForm GetDynamicForm(RegisterForm request)
        {
            // Default form when nothing more specific is found: a family request uses formFamily,
            // otherwise a request carrying a DeviceId uses formSA, and any other request uses
            // formPortal.
            int formToUse = (!request.Family) ? ((request.DeviceId != null) ? this.formSA : this.formPortal) : this.formFamily;
            List<int> frmIds = null;
            if (request.IndId.HasValue)
            {
                // Only subscriptions running today count: active, started on or before today,
                // ending today or later, of the Quota tax type, and either not cancelled (false or
                // null) or cancelled with a cancellation date that is today or later and after the
                // start.
                List<spoinscricoes> subscriptions = (from c in db.spoinscricoes
                                           where c.ins_indid == request.IndId
                                                     && c.ins_status == true
                                                     && ((c.ins_jacancelou == true && (c.ins_cancelarem >= DateTime.Today && c.ins_cancelarem > c.ins_inicio)
                                                          || (c.ins_jacancelou == false || c.ins_jacancelou == null))
                                                         && c.ins_termino >= DateTime.Today)
                                                     && c.ins_inicio <= DateTime.Today && c.spotaxas.tax_tipo != null && c.spotaxas.tax_tipo == Enums.Tax_Tipo.Quota.ToString()
                                           select c).ToList();
                if (subscriptions.Any(c => c.ins_pacid != null && c.portalpacotes.pac_frmid != null))
                {
                    // One id is taken per subscription whose package has a form, so the list can
                    // hold the same id more than once; the later Contains and the database filter
                    // are unaffected by repeats.
                    frmIds = subscriptions.Where(c => c.ins_pacid != null && c.portalpacotes.pac_frmid != null).Select(c => (int)c.portalpacotes.pac_frmid).ToList();
                }
            }
            else if (!string.IsNullOrWhiteSpace(request.SessionId))
            {
                // The cart is only consulted when no IndId is given, so a known individual's forms
                // always come from subscriptions even if that yields nothing.
                var cartMaster = ShoppingCartManager.ShoppingCartManager.GetMaster(db, request.SessionId, ShoppingCartTypes.FichaSocio, false);
                if (cartMaster != null)
                {
                    if (cartMaster.portalcarrinhocompras.Any(c => c.cc_pacid != null && c.portalpacotes.pac_frmid != null))
                    {
                        frmIds = cartMaster.portalcarrinhocompras.Where(c => c.cc_pacid != null && c.portalpacotes.pac_frmid != null).Select(c => (int)c.portalpacotes.pac_frmid).ToList();
                    }
                }
            }

            // Falls back when no package form was found, including the case where the individual
            // has subscriptions but none of their packages points to a form.
            if (frmIds == null || frmIds.Count() == 0)
            {
                frmIds = new List<int> { formToUse };
            }

            // Extra ids are appended only if not already in the list and present in
            // frmformularios_master, so an unknown id is silently dropped; each check is one
            // database round trip.
            if (request.OtherFrmIds != null)
            {
                foreach (int frmId in request.OtherFrmIds)
                {
                    if (!frmIds.Contains(frmId))
                    {
                        if (db.frmformularios_master.Any(frm => frm.frm_id == frmId))
                        {
                            frmIds.Add(frmId);
                        }
                    }
                }
            }

            // Loads the master rows with their question collections; no ordering is applied here,
            // so the order of masters is whatever the query returns.
            var masters = db.frmformularios_master.Where(c => frmIds.Contains(c.frm_id)).ToList();

            // The general form is not added to the question set; it only supplies display order
            // for questions it shares with the selected forms.
            var mast = db.frmformularios_master.FirstOrDefault(c => c.frm_id == this.formGeral);

            // 2022-03-29 começo
            var lstPergs = new List<frmformularios_perguntas>();

            // não faz distinct porque a coluna base64 vai diferente 
            foreach (var master in masters)
            {
                // Questions are deduplicated by per_frdid, so when two forms carry the same field
                // the first one collected wins and its per_id is the one answered below. Inactive
                // questions are skipped.
                lstPergs.AddRange(master.frmformularios_perguntas.Where(c => c.per_status && !lstPergs.Any(p => p.per_frdid == c.per_frdid)));
            }

            // Each question takes the order of the active general-form question with the same
            // per_frdid, keeping its own order otherwise. For example, a package question with
            // per_frdid 7 and order 3 becomes 10 if the general form lists per_frdid 7 at order
            // 10. The loaded entities themselves are changed.
            lstPergs.ForEach(c => c.per_ordem = mast.frmformularios_perguntas.FirstOrDefault(p => p.per_status && p.per_frdid == c.per_frdid)?.per_ordem ?? c.per_ordem);

            // 2022-03-29 fim
            request.DynamicFormQuestions = FormsManager.ConvertMasterToTableData(new frmformularios_master { frmformularios_perguntas = lstPergs });

            request.DynamicFormAnswers = new List<FormsAnswers>();

            request.DynamicFormQueries = new List<FormsQueries>();

            spoindividuos ind = null;
            var ad = new List<spoindadicionais>();
            FormsAnswers row = null;

            // Answers are prefilled only for an existing individual; anonymous requests get an
            // empty answer list.
            if (request.IndId.HasValue)
            {
                ind = db.spoindividuos.FirstOrDefault(c => c.ind_id == request.IndId);
                ad = db.spoindadicionais.Where(c => c.iad_indid == request.IndId).ToList();

                // adicionar aos dynamicformanswers as respostas para quando existir
                foreach (var perg in lstPergs)
                {
                    // Stored additional values are matched by the question's field id, not its
                    // per_id, so the same value prefills that field in whichever form supplied the
                    // question; iad is null when nothing is stored.
                    var iad = ad.FirstOrDefault(c => c.iad_frdid == perg.per_frdid);

                    // The empty row is what the default branch and a blank postal code end up
                    // adding, still tagged with the question below.
                    row = new FormsAnswers();
                    switch (perg.tipoEnum)
                    {
                        case FormulariosTiposPergunta.Alfanumerico:
                            row = new FormsAnswers { resp_str = iad?.iad_valor };
                            break;
                        // The checkbox is ticked only when the stored text is exactly "True";
                        // "true" or "1" leave it unticked.
                        case FormulariosTiposPergunta.ChkB:
                            // Checkbox answers point to the option labelled "Sim", none when the
                            // question has no such option.
                            row = new FormsAnswers { resp_bit = iad?.iad_valor == "True", resp_prpid = perg.frmformularios_perguntas_respostaspossiveis.FirstOrDefault(c => c.prp_opcao == "Sim")?.prp_id };
                            break;
                        case FormulariosTiposPergunta.CmbB:
                            // A combo counts as answered when any non-blank value is stored, and
                            // the option is found by comparing its text to the stored value, so a
                            // renamed option leaves resp_prpid null while resp_bit stays true.
                            row = new FormsAnswers { resp_bit = !string.IsNullOrWhiteSpace(iad?.iad_valor), resp_prpid = perg.frmformularios_perguntas_respostaspossiveis.FirstOrDefault(c => c.prp_opcao == iad?.iad_valor)?.prp_id };
                            break;
                        case FormulariosTiposPergunta.Data:
                            // A missing answer is left null; Convert on a null string returns the
                            // default value, so it becomes 0 in the numeric cases below.
                            row = new FormsAnswers { resp_data1 = string.IsNullOrWhiteSpace(iad?.iad_valor) ? (DateTime?)null : Convert.ToDateTime(iad.iad_valor) };
                            break;
                        case FormulariosTiposPergunta.Hora:
                            row = new FormsAnswers { resp_hora1 = iad?.iad_valor };
                            break;
                        case FormulariosTiposPergunta.Integer:
                            // A stored value that is not an integer makes Convert throw a
                            // FormatException, which ends the whole call.
                            row = new FormsAnswers { resp_int1 = Convert.ToInt32(iad?.iad_valor) };
                            break;
                        case FormulariosTiposPergunta.Currency:
                        case FormulariosTiposPergunta.Decimal:
                        case FormulariosTiposPergunta.Duration:
                            // Invariant culture means the stored text must use a dot, so "12.5" is
                            // read as 12.5 whatever the server culture is.
                            row = new FormsAnswers { resp_dec1 = Convert.ToDecimal(iad?.iad_valor, CultureInfo.InvariantCulture) };
                            break;
                        case FormulariosTiposPergunta.BLOB:
                            // A blank stored value gives the question an empty blob list rather
                            // than no list.
                            if (!string.IsNullOrWhiteSpace(iad?.iad_valor))
                            {
                                var lstBlob = new List<FormsAnswersBlobs>();
                                // A stored file has the form "name.ext|base64". The mime type is
                                // taken from the text after the last '.', so "doc.pdf" gives
                                // application/pdf and "x.jpg" gives image/jpg.
                                var blob = iad.iad_valor.Split('|')[1];
                                // The part after the first '|' is decoded once; the same base64
                                // text is kept on the blob so the client can show it without
                                // re-encoding.
                                var bytes = FileUtilities.FromBase64(blob);
                                // SizeDesc uses integer division before formatting. For example,
                                // 500 bytes gives "500B", 2500 bytes gives 2500/1024 = 2 and "2.0
                                // KB", and 3,500,000 bytes gives 3 and "3.0 MB".
                                lstBlob.Add(new FormsAnswersBlobs
                                {
                                    rblo_filename = iad.iad_valor.Split('|')[0],
                                    rblo_blob = bytes,
                                    rblo_mimetype = iad.iad_valor.Split('|')[0].Substring(iad.iad_valor.Split('|')[0].LastIndexOf('.') + 1) == "pdf" ? "application/pdf" : $"image/{iad.iad_valor.Split('|')[0].Substring(iad.iad_valor.Split('|')[0].LastIndexOf('.') + 1)}",
                                    rblo_ordem = 1,
                                    rblo_perid = perg.per_id,
                                    Base64 = blob,
                                    SizeDesc = bytes.Length < 1024 ? bytes.Length.ToString() + "B" : bytes.Length < (1024 * 1024) ? (bytes.Length / 1024).ToString("#.0") + " KB" : (bytes.Length / 1024 / 1024).ToString("#.0") + " MB"
                                });
                                // resp_perid is set here and again after the switch to the same
                                // value.
                                row = new FormsAnswers { resp_perid = perg.per_id, Blobs = lstBlob };
                            }
                            else
                            {
                                row = new FormsAnswers { resp_perid = perg.per_id, Blobs = new List<FormsAnswersBlobs>() };
                            }
                            break;
                        case FormulariosTiposPergunta.PersInputName:
                            // From here on, the personal-input cases read fields of the individual
                            // record rather than stored additional values.
                            row = new FormsAnswers { resp_str = ind.ind_nome };
                            break;
                        case FormulariosTiposPergunta.PersInputNIF:
                            row = new FormsAnswers { resp_str = ind.ind_ncont };
                            break;
                        case FormulariosTiposPergunta.PersInputNationality:
                            row = new FormsAnswers { resp_bit = true, resp_bdvalor = ind.ind_pais };
                            break;
                        case FormulariosTiposPergunta.PersInputPhoto:
                            // The photo is read through the spoindfotos navigation only when
                            // ind_foto is set; otherwise the question gets an empty blob list.
                            if (ind.ind_foto != null)
                            {
                                var lstBlob = new List<FormsAnswersBlobs>();
                                var blob = FileUtilities.ToBase64(ind.spoindfotos.ifo_foto);
                                var bytes = ind.spoindfotos.ifo_foto;
                                var fileName = ind.spoindfotos.ifo_nomeficheirocomextensao;
                                // A photo stored without a file name is named "Foto.png", which
                                // gives an image/png mime type below.
                                if(string.IsNullOrWhiteSpace(fileName))
                                {
                                    fileName = "Foto.png";
                                }
                                // Here the extension is compared with its dot, so "scan.pdf" gives
                                // application/pdf and "me.jpeg" gives image/jpeg.
                                lstBlob.Add(new FormsAnswersBlobs
                                {
                                    rblo_filename = fileName,
                                    rblo_blob = bytes,
                                    rblo_mimetype = fileName.Substring(fileName.LastIndexOf(".")) == ".pdf" ? "application/pdf" : $"image/{fileName.Substring(fileName.LastIndexOf(".") + 1)}",
                                    rblo_ordem = 1,
                                    rblo_perid = perg.per_id,
                                    Base64 = blob,
                                    SizeDesc = bytes.Length < 1024 ? bytes.Length.ToString() + "B" : bytes.Length < (1024 * 1024) ? (bytes.Length / 1024).ToString("#.0") + " KB" : (bytes.Length / 1024 / 1024).ToString("#.0") + " MB"
                                });
                                row = new FormsAnswers { resp_perid = perg.per_id, Blobs = lstBlob };
                            }
                            else
                            {
                                row = new FormsAnswers { resp_perid = perg.per_id, Blobs = new List<FormsAnswersBlobs>() };
                            }
                            break;
                        case FormulariosTiposPergunta.PersInputEmail:
                            row = new FormsAnswers { resp_str = ind.ind_email };
                            break;
                        case FormulariosTiposPergunta.PersInputEmail1:
                            row = new FormsAnswers { resp_str = ind.ind_email1 };
                            break;
                        case FormulariosTiposPergunta.PersInputTelemovel:
                            // Numbers of five or more characters get the first three characters
                            // wrapped in brackets: "912345678" becomes "(912)345678" after
                            // inserting "(" at 0 and ")" at 4. Shorter numbers pass through
                            // unchanged and null or empty ones become "". The secondary and
                            // emergency numbers below use the same rule.
                            var telemovel = string.IsNullOrEmpty(ind.ind_telemovel1) ? "" :
                                                    ind.ind_telemovel1.Length < 5 ? ind.ind_telemovel1 :
                                                    ind.ind_telemovel1.Insert(0, "(").Insert(4, ")");
                            row = new FormsAnswers { resp_str = telemovel };
                            break;
                        case FormulariosTiposPergunta.PersInputTelemovelSec:
                            var telemovelSec = string.IsNullOrEmpty(ind.ind_telemovel2) ? "" :
                                                    ind.ind_telemovel2.Length < 5 ? ind.ind_telemovel2 :
                                                    ind.ind_telemovel2.Insert(0, "(").Insert(4, ")");
                            row = new FormsAnswers { resp_str = telemovelSec };
                            break;
                        case FormulariosTiposPergunta.PersInputMorada:
                            row = new FormsAnswers { resp_str = ind.ind_morada1 };
                            break;
                        case FormulariosTiposPergunta.PersInputMoradaSec:
                            row = new FormsAnswers { resp_str = ind.ind_morada2 };
                            break;
                        case FormulariosTiposPergunta.PersInputCodPostal:
                            // With a blank postal code, the empty row from before the switch is
                            // kept. Otherwise the display text is the code, a space and the
                            // matching description, ending in a bare space when no description is
                            // found.
                            if (!string.IsNullOrWhiteSpace(ind.ind_codpostal))
                            {
                                row = new FormsAnswers
                                {
                                    resp_bit = true,
                                    resp_bdvalor = ind.ind_codpostal,
                                    resp_bdtexto = ind.ind_codpostal + " " + db.v_spoCodPostal.FirstOrDefault(c => c.cp_codigo == ind.ind_codpostal)?.cp_descricao
                                };
                            }
                            break;
                        case FormulariosTiposPergunta.PersInputDtNasc:
                            row = new FormsAnswers { resp_data1 = ind.ind_dtnasc };
                            break;
                        case FormulariosTiposPergunta.PersInputEncEducacao:
                            row = new FormsAnswers { resp_str = ind.ind_enceducacao };
                            break;
                        case FormulariosTiposPergunta.PersInputTelemovelUrgente:
                            var telurg = string.IsNullOrEmpty(ind.ind_telurgencia) ? "" :
                                                    ind.ind_telurgencia.Length < 5 ? ind.ind_telurgencia :
                                                    ind.ind_telurgencia.Insert(0, "(").Insert(4, ")");
                            row = new FormsAnswers { resp_str = telurg };
                            break;
                        case FormulariosTiposPergunta.PersInputSexo:
                            row = new FormsAnswers { resp_bit = true, resp_bdvalor = ind.ind_sexo };
                            break;
                        case FormulariosTiposPergunta.PersInputEstadoCivil:
                            row = new FormsAnswers { resp_bit = true, resp_bdvalor = ind.ind_estcivil };
                            break;
                        case FormulariosTiposPergunta.PersInputDocTipo:
                            // Numeric lookups are sent as text in resp_bdvalor so they can be
                            // compared with dropdown values, and resp_bit marks the selection as
                            // set.
                            row = new FormsAnswers { resp_bit = true, resp_bdvalor = ind.ind_doctipo?.ToString() };
                            break;
                        case FormulariosTiposPergunta.PersInputDocNumero:
                            row = new FormsAnswers { resp_str = ind.ind_docnum };
                            break;
                        case FormulariosTiposPergunta.PersInputHabProfissionais:
                            row = new FormsAnswers { resp_str = ind.ind_profissao };
                            break;
                        case FormulariosTiposPergunta.PersInputHabLiterarias:
                            row = new FormsAnswers { resp_bit = true, resp_bdvalor = ind.ind_habid?.ToString() };
                            break;
                        case FormulariosTiposPergunta.PersInputNIB:
                            row = new FormsAnswers { resp_str = ind.ind_nib };
                            // Besides filling the NIB, this flags on the request whether the
                            // individual already has an SDD reference. The flag is only touched
                            // when the form contains a NIB question.
                            request.HasSDDReference = !string.IsNullOrEmpty(ind.ind_refsdd);
                            break;
                        case FormulariosTiposPergunta.PersInputTitular:
                            row = new FormsAnswers { resp_str = ind.ind_titular };
                            break;
                        case FormulariosTiposPergunta.PersInputSegmento:
                            row = new FormsAnswers { resp_bit = true, resp_bdvalor = ind.ind_segid?.ToString() };
                            break;
                        case FormulariosTiposPergunta.PersInputTermosResponsabilidade:
                            row = new FormsAnswers { resp_bit = ind.ind_termoresp };
                            break;
                        case FormulariosTiposPergunta.PersInputTermoResponsabilidadeDataValidade:
                            row = new FormsAnswers { resp_data1 = ind.ind_termorespvalidade };
                            break;
                        case FormulariosTiposPergunta.PersInputCentroInscricao:
                            row = new FormsAnswers { resp_bit = true, resp_bdvalor = ind.ind_cenidinsc };
                            break;
                        case FormulariosTiposPergunta.PersInputCentroRececao:
                            row = new FormsAnswers { resp_bit = true, resp_bdvalor = ind.ind_cenidreceita };
                            break;
                        default:
                            break;
                    }
                    // Every row, whatever its type, is tied to its question id and to the
                    // converted question with the same per_id before it is added, so answers stay
                    // in the same order as lstPergs.
                    row.resp_perid = perg.per_id;
                    row.Question = request.DynamicFormQuestions.FirstOrDefault(c => c.per_id == perg.per_id);
                    request.DynamicFormAnswers.Add(row);
                }
            }

            // queries das dropdowns
            foreach (var query in lstPergs.Where(c => c.per_qry && 
                c.tipoEnum != FormulariosTiposPergunta.PersInputSegmento &&
                c.tipoEnum != FormulariosTiposPergunta.PersInputCentroInscricao &&
                c.tipoEnum != FormulariosTiposPergunta.PersInputCentroRececao 
                ).Select(c => c.per_qryid).Distinct())
            {
                // The query text is looked up for every distinct query id, although it is only
                // used in the last branch below.
                var qry = db.frmformularios_queries.FirstOrDefault(c => c.qry_id == query).qry_query;
                // Custom queries get an entry with no results, so the client knows the query
                // exists but receives no rows from here.
                if (query == FormulariosTiposQueries.Personalizada.GetEnumDescription())
                {
                    request.DynamicFormQueries.Add(new FormsQueries { QueryId = query, Results = null });
                }
                else if (query == FormulariosTiposQueries.Pais.GetEnumDescription())
                {
                    // The country list is only loaded when the request asks for it and then comes
                    // from GetCachedCountries; otherwise the entry is present with null results.
                    if (request.LoadCountries)
                    {
                        request.DynamicFormQueries.Add(new FormsQueries { QueryId = query, Results = GetCachedCountries() });
                    }
                    else
                    {
                        request.DynamicFormQueries.Add(new FormsQueries { QueryId = query, Results = null });
                    }
                }
                else
                {
                    // The stored SQL is run as is, with " ORDER BY Texto" appended, so each stored
                    // query must end where an ORDER BY may follow and must return a Texto column
                    // that maps onto FormularioBDContainer.
                    request.DynamicFormQueries.Add(new FormsQueries { QueryId = query, Results = db.Database.SqlQuery<FormularioBDContainer>("" + qry + " ORDER BY Texto").ToList() });
                }
            }

            // dados consentimentos e segmentos + ParQ
            var consentTypePayment = ConsentTypes.EnvioInformacaoPontoSituacaoAutomatico.ToString();
            // The consent list is loaded once into CachedSpoConsents and reused while that field
            // is set. Consents of the EnvioInformacaoPontoSituacaoAutomatico type are always
            // excluded.
            if (CachedSpoConsents == null)
            {
                CachedSpoConsents = db.spoconsentimento.Where(e => e.cons_status == true && e.cons_visible && e.cons_tipoconsentimento != consentTypePayment).ToArray();
            }
            var consents = CachedSpoConsents;
            // Bypassing the cache reads fresh rows for this call only and does not refresh
            // CachedSpoConsents.
            if (request.NotUseCache)
            {
                consents = db.spoconsentimento.Where(e => e.cons_status == true && e.cons_visible && e.cons_tipoconsentimento != consentTypePayment).ToArray();
            }
            List<spoindividuosconsentimentos> lstUser = null;
            if (request.IndId.HasValue)
            {
                // Only the individual's choices on active, visible consents are loaded; without an
                // individual the list stays empty, so only implicit consents come out as accepted.
                lstUser = db.spoindividuosconsentimentos.Where(e => e.icons_indid == ind.ind_id && e.spoconsentimento.cons_status == true && e.spoconsentimento.cons_visible).ToList();
            }
            if (lstUser == null) { lstUser = new List<spoindividuosconsentimentos>(); }
            // As with consents, NotUseCache reads active self-service segments fresh without
            // replacing CachedSegments.
            if (request.NotUseCache)
            {
                request.Segments = db.sposegmentos.Where(e => e.seg_status == true && e.seg_selfservice == true)
                    .Select(e => new Segment
                    {
                        Id = e.seg_id,
                        EntityType = e.seg_tipoentidade,
                        Description = e.seg_descricao,
                        RequiresProof = e.seg_comprovativo == true
                    }).ToList();
            }
            else
            {
                // The first call that may use the cache fills CachedSegments as an array, and
                // later calls return that same array.
                if (CachedSegments == null)
                {
                    CachedSegments = db.sposegmentos.Where(e => e.seg_status == true && e.seg_selfservice == true)
                    .Select(e => new Segment
                    {
                        Id = e.seg_id,
                        EntityType = e.seg_tipoentidade,
                        Description = e.seg_descricao,
                        RequiresProof = e.seg_comprovativo == true
                    }).ToArray();
                }
                request.Segments = CachedSegments;
            }

            // The UseParQ setting wins when non-blank; otherwise the spoconf row 90104 is read. If
            // neither value parses as a boolean, request.UsePARQ is left as it came in.
            if (bool.TryParse(!string.IsNullOrWhiteSpace(UseParQ) ? UseParQ : db.spoconf.FirstOrDefault(e => e.spo_id == 90104)?.spo_valor, out bool temp))
            {
                request.UsePARQ = temp;
            }

            // An implicit consent is always true. Any other consent is true only when the
            // individual has a record for it with icons_value true, and false when there is no
            // record or the value is null. Consents are sorted by Order, with a missing order
            // counted as 0.
            request.Consents = consents.Select(e => new ConsentField
            {
                Id = e.cons_id,
                Definition = e.cons_definicao,
                IsMandatory = e.cons_obrigatorio ?? false,
                IsImplicit = e.cons_implicito ?? false,
                IsVisible = e.cons_visible,
                Order = e.cons_order.GetValueOrDefault(),
                Title = e.cons_titulo,
                Value = e.cons_implicito ?? false ? true : lstUser.FirstOrDefault(c => c.icons_consid == e.cons_id) != null && (lstUser.FirstOrDefault(c => c.icons_consid == e.cons_id).icons_value ?? false)
            }).ToList().OrderBy(c => c.Order);

            // The caller's request object is returned after in-place filling; questions, answers,
            // queries, segments and consents are replaced, not merged.
            return request;
        }

      
    }
}
