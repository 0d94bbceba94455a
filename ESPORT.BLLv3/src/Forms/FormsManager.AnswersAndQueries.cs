/*
 * Pre-fills the answers of a dynamic form from one individual's stored data, and loads the option
 * lists of query-backed questions. GetIndAnswers reads the individual row and that person's
 * additional values, sets the model's centre and segment, then walks model.DynamicFormQuestions
 * and maps each question type onto one FormsAnswers field. Ordinary types take the additional
 * value linked to the question's form detail, while most Query types copy a column of the
 * individual. GetQueries runs each distinct stored SQL query once against the shared db context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Shared.Utils.Utilities;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Shared.Utils.Extensions;
using Newtonsoft.Json;
using System.Globalization;
using ESPORT.BLLv3.Countries;

namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager : BaseManager
    {
        #region GetIndAnswers
        List<FormsAnswers> GetIndAnswers(frmformularios_master master, FormModel model, Guid? indId)
        {
            //vai buscar os dados de contexto do individuo para eventuais queries - comparação com dados do individuo

            var formsDetails = master.frmformularios_perguntas.Select(c => c.spoformularios_detalhe).ToList();
            // Without an id, a new empty individual is used, so no row is read and every Query
            // case below reads its default values.
            var ind = indId.HasValue ? db.spoindividuos.AsNoTracking().FirstOrDefault(c => c.ind_id == indId) : new spoindividuos();
            // All additional values are loaded once here, and each question is then matched in
            // memory instead of querying the database per question.
            var lstIad = indId.HasValue ? db.spoindadicionais.AsNoTracking().Where(c => c.iad_indid == indId).ToList() : new List<spoindadicionais>();

            // The model's centre comes from the registration centre column, and its segment comes
            // through the segment navigation, which is null when there is none.
            model.CenterId = ind.ind_cenidinsc; 
            model.SegmentId = ind.sposegmentos?.seg_id;

            //ciclo para prencher as respostas

            List<FormsAnswers> answers = new List<FormsAnswers>();
            FormsAnswers answer = null;
            foreach (var question in model.DynamicFormQuestions)
            {
                // Matches on the form detail id; with duplicates the first row wins, and with no
                // match iad is null, so every iad?.iad_valor below yields null.
                var iad = lstIad.FirstOrDefault(c => c.iad_frdid == question.per_frdid);
                answer = new FormsAnswers();
                switch (question.tipoEnum)
                {
                    #region Dados nas resposta
                    case FormulariosTiposPergunta.Etiqueta:
                    case FormulariosTiposPergunta.Radio:
                        answer = new FormsAnswers() { resp_str = iad?.iad_valor };
                        break;
                    // resp_bit is true only for the exact string "True", so "true" or "1" gives
                    // false.
                    case FormulariosTiposPergunta.Checkbox:
                        // resp_prpid points at the option whose text is "Sim", none without such
                        // an option.
                        answer = new FormsAnswers() { resp_bit = iad?.iad_valor == "True", resp_prpid = question.opcoes.FirstOrDefault(c=>c.prp_opcao == "Sim")?.prp_id };
                        break;
                    case FormulariosTiposPergunta.Combo:
                        // Country questions resolve against the in-memory Countries list, not the
                        // question's options.
                        if (question.per_qryid == "IFO_PAIS")
                        {
                            try
                            {
                                Country country = null;
                                // A stored value is matched by country Id, and with none the
                                // question default is matched by Name; more than one match makes
                                // SingleOrDefault throw.
                                if (!string.IsNullOrWhiteSpace(iad?.iad_valor)) country = Countries.Countries.GetAllCountries().SingleOrDefault(e => e.Id == iad.iad_valor);
                                else country = Countries.Countries.GetAllCountries().SingleOrDefault(e => e.Name == question.per_default);

                                if (country != null) answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = country.Id, resp_bdtexto = country.Name };
                                break;
                            }
                            catch { }
                        }
                        // resp_bit marks whether any value is stored, and resp_prpid is the option
                        // whose text equals that value, or null when none does.
                        answer = new FormsAnswers() { resp_bit = !string.IsNullOrWhiteSpace(iad?.iad_valor), resp_prpid = question.opcoes.FirstOrDefault(c=>c.prp_opcao==iad?.iad_valor)?.prp_id }; 
                        break;
                    case FormulariosTiposPergunta.Data:
                        // A missing answer is left null. A stored value is parsed with the
                        // current culture.
                        answer = new FormsAnswers() { resp_data1 = string.IsNullOrWhiteSpace(iad?.iad_valor) ? (DateTime?)null : Convert.ToDateTime(iad.iad_valor) };
                        break;
                    case FormulariosTiposPergunta.Hora:
                        answer = new FormsAnswers() { resp_hora1 = iad?.iad_valor };
                        break;
                    case FormulariosTiposPergunta.Lista:
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = iad?.iad_valor };
                        break;
                    case FormulariosTiposPergunta.QueryResult:
                        answer = new FormsAnswers() { resp_str = iad?.iad_valor };
                        break;
                    case FormulariosTiposPergunta.Inteiro:
                        // A null string converts to 0, so an unanswered integer shows 0; text that
                        // is not a number throws.
                        answer = new FormsAnswers() { resp_int1 = Convert.ToInt32(iad?.iad_valor) };
                        break;
                    case FormulariosTiposPergunta.Decimal:
                    case FormulariosTiposPergunta.Monetario:
                    case FormulariosTiposPergunta.Percentagem:
                        // The invariant culture makes "12.5" parse as 12.5 whatever the server
                        // culture, and a missing value becomes 0.
                        answer = new FormsAnswers() { resp_dec1 = Convert.ToDecimal(iad?.iad_valor, System.Globalization.CultureInfo.InvariantCulture) };
                        break;
                    case FormulariosTiposPergunta.Foto:
                        if (!string.IsNullOrWhiteSpace(iad?.iad_valor))
                        {
                            List<FormsAnswersBlobs> blobs = new List<FormsAnswersBlobs>();
                            // Stored photos have the form "<extension>|<base64>", so part 0 is the
                            // extension with its dot and part 1 the file content.
                            var base64 = iad.iad_valor.Split('|')[1];
                            var fileFinal = FileUtilities.FromBase64(base64);

                            // An extension ".png" gives the name "Foto.png" and type "image/png",
                            // while ".pdf" gives "application/pdf". In SizeDesc the division is
                            // done in integers before the cast, so 1536 bytes gives 1 and "1.0
                            // KB", and 3,500,000 bytes gives "3 MB".
                            blobs.Add(
                                new FormsAnswersBlobs()
                                {
                                    rblo_filename = "Foto" + iad.iad_valor.Split('|')[0],
                                    rblo_blob = fileFinal,
                                    rblo_mimetype = iad.iad_valor.Split('|')[0] == ".pdf" ? "application/pdf" : "image/" + iad.iad_valor.Split('|')[0].Substring(1),
                                    rblo_ordem = 1,
                                    rblo_perid = question.per_id,
                                    Base64 = base64,
                                    SizeDesc = fileFinal.Length < 1024 ? fileFinal.Length.ToString() + "B" : fileFinal.Length < 1048576 ? ((decimal)(fileFinal.Length / 1024)).ToString("#.0") + " KB" : (decimal)(fileFinal.Length / 1024 / 1024) + " MB"
                                });

                            answer = new FormsAnswers() { resp_perid = question.per_id, Blobs = blobs };
                        }
                        else
                        {
                            // With no stored photo, Blobs is an empty list, not null.
                            answer = new FormsAnswers() { resp_perid = question.per_id, Blobs = new List<FormsAnswersBlobs>() };
                        }
                        break;
                    #endregion
                    #region Dados nas queries
                    case FormulariosTiposPergunta.QueryNome:
                        answer = new FormsAnswers() { resp_str = ind.ind_nome };
                        break;
                    case FormulariosTiposPergunta.QueryNif:
                        answer = new FormsAnswers() { resp_str = ind.ind_ncont };
                        break;
                    case FormulariosTiposPergunta.QueryNacionalidade:
                        // Selection-style answers set resp_bit to true even when the copied value
                        // is null.
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_pais };
                        break;
                    case FormulariosTiposPergunta.QueryFoto:
                        // Uses the photo flag of the individual and then reads the file through
                        // the photo navigation.
                        if (ind.ind_foto.HasValue)
                        {
                            List<FormsAnswersBlobs> blobs = new List<FormsAnswersBlobs>();
                            var base64 = FileUtilities.ToBase64(ind.spoindfotos.ifo_foto);
                            var fileFinal = ind.spoindfotos.ifo_foto;
                            // The type comes from the text after the last dot of the file name, so
                            // "a.jpg" gives "image/jpg" and "a.pdf" gives "application/pdf"; the
                            // size text follows the same integer steps as the uploaded photo
                            // above.
                            blobs.Add(
                                new FormsAnswersBlobs()
                                {
                                    rblo_filename = ind.spoindfotos.ifo_nomeficheirocomextensao,
                                    rblo_blob = fileFinal,
                                    rblo_mimetype = ind.spoindfotos.ifo_nomeficheirocomextensao?.Substring(ind.spoindfotos.ifo_nomeficheirocomextensao.LastIndexOf(".")) == ".pdf" ? "application/pdf" : "image/" + ind.spoindfotos.ifo_nomeficheirocomextensao?.Substring(ind.spoindfotos.ifo_nomeficheirocomextensao.LastIndexOf(".") + 1),
                                    rblo_ordem = 1,
                                    rblo_perid = question.per_id,
                                    Base64 = base64,
                                    SizeDesc = fileFinal.Length < 1024 ? fileFinal.Length.ToString() + "B" : fileFinal.Length < 1048576 ? ((decimal)(fileFinal.Length / 1024)).ToString("#.0") + " KB" : (decimal)(fileFinal.Length / 1024 / 1024) + " MB"
                                });
                            answer = new FormsAnswers() { resp_perid = question.per_id, Blobs = blobs };
                        }
                        else
                        {
                            answer = new FormsAnswers() { resp_perid = question.per_id, Blobs = new List<FormsAnswersBlobs>() };
                        }
                        break;
                    case FormulariosTiposPergunta.QueryEmail1:
                        answer = new FormsAnswers() { resp_str = ind.ind_email };
                        break;
                    case FormulariosTiposPergunta.QueryEmail2:
                        answer = new FormsAnswers() { resp_str = ind.ind_email1 };
                        break;
                    case FormulariosTiposPergunta.QueryTelemovel1:
                        answer = new FormsAnswers() { resp_str = ind.ind_telemovel1 };
                        break;
                    case FormulariosTiposPergunta.QueryTelemovel2:
                        answer = new FormsAnswers() { resp_str = ind.ind_telemovel2 };
                        break;
                    case FormulariosTiposPergunta.QueryMorada1:
                        answer = new FormsAnswers() { resp_str = ind.ind_morada1 };
                        break;
                    case FormulariosTiposPergunta.QueryMorada2:
                        answer = new FormsAnswers() { resp_str = ind.ind_morada2 };
                        break;
                    case FormulariosTiposPergunta.QueryCodPostal:
                        if (!string.IsNullOrWhiteSpace(ind.ind_codpostal))
                            answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_codpostal, resp_bdtexto = ind.ind_codpostal + " " + db.v_spoCodPostal.FirstOrDefault(c => c.cp_codigo == ind.ind_codpostal)?.cp_descricao };
                        break;
                    case FormulariosTiposPergunta.QueryDataNascimento:
                        answer = new FormsAnswers() { resp_data1 = ind.ind_dtnasc };
                        break;
                    case FormulariosTiposPergunta.QueryEncEducacao:
                        answer = new FormsAnswers() { resp_str = ind.ind_enceducacao };
                        break;
                    case FormulariosTiposPergunta.QueryTelemovelUrgencia:
                        answer = new FormsAnswers() { resp_str = ind.ind_telurgencia };
                        break;
                    case FormulariosTiposPergunta.QuerySexo:
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_sexo };
                        break;
                    case FormulariosTiposPergunta.QueryEstadoCivil:
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_estcivil };
                        break;
                    case FormulariosTiposPergunta.QueryTipoDocumento:
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_doctipo };
                        break;
                    case FormulariosTiposPergunta.QueryNumeroDocumento:
                        answer = new FormsAnswers() { resp_str = ind.ind_docnum };
                        break;
                    case FormulariosTiposPergunta.QueryProfissao:
                        answer = new FormsAnswers() { resp_str = ind.ind_profissao };
                        break;
                    case FormulariosTiposPergunta.QueryHabilitacao:
                        // The nullable qualification id becomes its string form, or null when
                        // absent.
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_habid.HasValue ? ind.ind_habid.Value.ToString() : null };
                        break;
                    case FormulariosTiposPergunta.QueryNib:
                        answer = new FormsAnswers() { resp_str = ind.ind_nib };
                        break;
                    case FormulariosTiposPergunta.QueryNomeTitular:
                        answer = new FormsAnswers() { resp_str = ind.ind_titular };
                        break;
                    case FormulariosTiposPergunta.QuerySegmentoId:
                        // The segment id is turned into text the same way, null when the
                        // individual has none.
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_segid.HasValue ? ind.ind_segid.Value.ToString() : null };
                        break;
                    case FormulariosTiposPergunta.QueryTermoResp:
                        answer = new FormsAnswers() { resp_bit = ind.ind_termoresp };
                        break;
                    case FormulariosTiposPergunta.QueryTermoRespValidade:
                        answer = new FormsAnswers() { resp_data1 = ind.ind_termorespvalidade };
                        break;
                    case FormulariosTiposPergunta.QueryCentroId:
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_cenidinsc };
                        break;
                    case FormulariosTiposPergunta.QueryCentroReceitaId:
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = ind.ind_cenidreceita };
                        break;
                    case FormulariosTiposPergunta.QueryLocalidade:
                        // Unlike the other Query cases, locality comes from the stored additional
                        // value and not from a column of the individual.
                        answer = new FormsAnswers() { resp_bit = true, resp_bdvalor = iad?.iad_valor };
                        break;

                        #endregion
                }

                // Every answer, whatever its type, gets the question id and the question itself
                // here, and answers keep the order of DynamicFormQuestions.
                answer.resp_perid = question.per_id;
                answer.Question = question;
                answers.Add(answer);
            }
            return answers;
        }
        #endregion
        #region GetQueries
        /// <summary>
        /// Builds the option lists for questions backed by stored queries, one FormsQueries per
        /// query id.
        /// </summary>
        List<FormsQueries> GetQueries(IEnumerable<FormQuestions> questions)
        {
            List<FormsQueries> queries = new List<FormsQueries>();
            // Segment, centre and revenue-centre questions are left out, and Distinct makes each
            // shared query run once even when several questions use it.
            foreach (var queryId in questions.Where(c => c.per_qry && c.tipoEnum != FormulariosTiposPergunta.QuerySegmentoId && c.tipoEnum != FormulariosTiposPergunta.QueryCentroId && c.tipoEnum != FormulariosTiposPergunta.QueryCentroReceitaId).Select(c => c.per_qryid).Distinct())
            {
                // The SQL text is read from the form queries table by its id.
                string Sql = db.frmformularios_queries.FirstOrDefault(c => c.qry_id == queryId).qry_query;
                // Country query ids are compared with the enum descriptions; for these the SQL is
                // not run and Results stays null.
                if (queryId == FormulariosTiposQueries.PAIS.GetEnumDescription() || queryId == FormulariosTiposQueries.PAISPORTIND.GetEnumDescription()) 
                {
                    queries.Add(new FormsQueries() { QueryId = queryId, Results = null});
                }
                else
                {
                    // " ORDER BY Texto" is appended, so the stored SQL must not carry its own
                    // ORDER BY and must return a Texto column that maps into
                    // FormularioBDContainer.
                    queries.Add(new FormsQueries() { QueryId = queryId, Results = db.Database.SqlQuery<FormularioBDContainer>(Sql + " ORDER BY Texto").ToList() });
                }
            }
            // Entries follow the order in which each query id first appears among the questions.
            return queries;
        }
        #endregion
    }
}
