/*
 * Applies a submitted individual form to the stored individual record and its extra answer rows,
 * all in one database transaction. The caller passes a form whose answer list is a JSON array.
 * Each answer carries a type code ("tipo"), a question id and some value fields. Codes from 200 to
 * 249, except 228, map to fixed columns on the individual. Any other code becomes a per-question
 * row linked to the individual, which is reused when one already exists. Nothing is written to the
 * database until every answer has been applied. Then a single save and commit runs, and any
 * failure rolls back and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Web;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using Newtonsoft.Json;
using Shared.Utils.Extensions;

using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;

namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager : BaseManager
    {
        /// <summary>
        /// Returns true once the changes are committed. Every failing path throws instead, so a
        /// caller never receives false.
        /// </summary>
        public bool EditIndForm(FormModel form)
        {
            // The four guards run before any database access. Each one throws a plain Exception
            // with a Portuguese message, so callers can only tell the failures apart by that
            // message.
            if (form == null) throw new Exception("Formulário é nulo");

            if (!form.IndId.HasValue) throw new Exception("Id do indivíduo é nulo");

            if (string.IsNullOrWhiteSpace(form.DynamicFormDynamicAnswers))
                throw new Exception("Formulário sem respostas");

            if (!form.OperatorId.HasValue) throw new Exception("Id do operador é nulo");

            // This only becomes true after the commit succeeds.
            var editSuccess = false;
            // Replacing the JSON string "undefined" with the literal null lets the later null
            // checks treat unset client values as missing. For example, {"valor":"undefined"} is
            // parsed as {"valor":null}.
            var answers = JsonConvert.DeserializeObject<List<dynamic>>(form.DynamicFormDynamicAnswers.Replace("\"undefined\"", "null"));

            // Loads the form definition. Its questions and their possible answers are used below
            // to resolve question ids and option ids.
            var frmModel = db.frmformularios_master.FirstOrDefault(c => c.frm_id == form.Id);
            if (frmModel == null)
                throw new Exception($"Formulário com Id {form.Id} não encontrado");

            // The individual is loaded and tracked by the context, so the assignments in the loop
            // are saved by the single SaveChanges at the end.
            var ind = db.spoindividuos.FirstOrDefault(e => e.ind_id == form.IndId);
            if (ind == null) throw new Exception($"Indivíduo com Id {form.IndId.Value} não encontrado");

            // Existing extra-answer rows for this individual are read once, before the loop. Rows
            // created during the loop are added to the context but not to this list.
            var iadList = db.spoindadicionais.Where(c => c.iad_indid == ind.ind_id).ToList();

            try
            {
                // All answers are applied inside this transaction, so a failure in any answer
                // leaves the stored data unchanged.
                using (var trans = db.Database.BeginTransaction())
                {

                    //foram enviadas respotas
                    foreach (var answer in answers)
                    {
                        int tipo = answer["tipo"];
                        int perID = answer["id"];
                        int? ordem = answer["ordem"];
                        // The question is found by the answer's "id". Direct-field answers only
                        // use it for the acceptance-term case, while the extra-answer branch
                        // relies on its per_frdid.
                        var perg = frmModel.frmformularios_perguntas.FirstOrDefault(c => c.per_id == perID);

                        // This range decides between the two branches. Codes 200 to 249, except
                        // 228, write individual columns. Every other code, 228 included, is stored
                        // as an extra-answer row.
                        if (tipo >= 200 && tipo < 250 && tipo != 228)
                        {
                            #region Respostas Dirétas

                            var tipoRes = (FormulariosTiposPergunta)tipo;

                            switch (tipoRes)
                            {
                                    // Stores the decoded full name, then builds a shorter name
                                    // from the first and last words split on single spaces. "Ana
                                    // Maria Silva" gives "Ana Silva", while a one-word name like
                                    // "Ana" is kept as it is.
                                    case FormulariosTiposPergunta.Primeironomeetruncatedesobrenomedoindivíduo:
                                        ind.ind_nome = HttpUtility.UrlDecode((string)answer["valor"]);
                                        ind.ind_nomecartao = ind.ind_nome == null ? null : ind.ind_nome.Split(' ').FirstOrDefault()+
                                                             (ind.ind_nome.Split(' ').Count() > 1
                                                                 ? $" {ind.ind_nome.Split(' ').LastOrDefault()}"
                                                                 : "");
                                        break;
                                case FormulariosTiposPergunta.Númerodecontactodoindivíduo:
                                        // Most free-text answers arrive URL-encoded in "valor" and
                                        // are decoded with HttpUtility.UrlDecode before storing.
                                        ind.ind_ncont = HttpUtility.UrlDecode((string)answer["valor"]);                                        
                                    break;
                                case FormulariosTiposPergunta.Nacionalidadedoindivíduo:
                                        // Coded answers read "bdvalor" rather than "valor", which
                                        // appears to hold the stored code instead of the text
                                        // shown to the user.
                                        ind.ind_pais = HttpUtility.UrlDecode((string)answer["bdvalor"]);                                       
                                    break;
                                case FormulariosTiposPergunta.Fotodoindivíduo:

                                    // When the individual already points to a photo, that linked
                                    // photo row is overwritten in place. Otherwise a new Guid
                                    // becomes both the individual's photo reference and the key of
                                    // a new photo row.
                                    string filename = answer["filename"];
                                    if (ind.ind_foto.HasValue)
                                    {
                                        ind.spoindfotos.ifo_foto = FileUtilities.FromBase64((string)answer["base64"]);
                                        ind.spoindfotos.ifo_nomeficheirocomextensao = filename;
                                        ind.spoindfotos.ifo_opmodified = form.OperatorId;
                                        ind.spoindfotos.ifo_dtmodified = DateTime.Now;
                                    }
                                    else
                                    {
                                        // The same Guid is used as ifo_id, so the individual's
                                        // ind_foto and the new photo row stay linked without a
                                        // separate lookup.
                                        ind.ind_foto = Guid.NewGuid();
                                        db.spoindfotos.Add(new spoindfotos()
                                        {
                                            ifo_id = ind.ind_foto.Value,
                                            ifo_foto = FileUtilities.FromBase64((string)answer["base64"]),
                                            ifo_nomeficheirocomextensao = filename,

                                            ifo_opinsert = form.OperatorId,
                                            ifo_dtinsert = DateTime.Now,

                                            ifo_opmodified = form.OperatorId,
                                            ifo_dtmodified = DateTime.Now


                                        });
                                    }

                                    break;
                                case FormulariosTiposPergunta.EmaildoindivíduoDENTRODAUNIÃO:
                                        ind.ind_email = HttpUtility.UrlDecode((string)answer["valor"]);

                                    break;
                                case FormulariosTiposPergunta.EmaildoindivíduoFORADAUNIÃO:
                                        ind.ind_email1 = HttpUtility.UrlDecode((string)answer["valor"]);

                                    break;
                                case FormulariosTiposPergunta.TelemóveldoindivíduoDENTRODAUNIÃO:
                                        ind.ind_telemovel1 = HttpUtility.UrlDecode((string)answer["valor"]);

                                    break;
                                case FormulariosTiposPergunta.TelemóveldoindivíduoFORADAUNIÃO:
                                        ind.ind_telemovel2 = HttpUtility.UrlDecode((string)answer["valor"]);

                                    break;
                                case FormulariosTiposPergunta.MoradadoindivíduoDENTRODAUNIÃO:
                                        ind.ind_morada1 = HttpUtility.UrlDecode((string)answer["valor"]);

                                    break;
                                case FormulariosTiposPergunta.MoradadoindivíduoFORADAUNIÃO:
                                        ind.ind_morada2 = HttpUtility.UrlDecode((string)answer["valor"]);

                                    break;
                                case FormulariosTiposPergunta.CódigopostaldoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    // This value is assigned through the dynamic binder, so it is
                                    // converted implicitly to the column's type without URL
                                    // decoding.
                                    ind.ind_codpostal = answer["bdvalor"];
                                    break;
                                case FormulariosTiposPergunta.DatadenascimentodoindivíduoEmprincípionãoserãopreenchidodevidoaanonimização:

                                    // The date arrives as an eight-character YYYYMMDD string.
                                    // Characters 0–3 give the year, 4–5 the month and 6–7 the day.
                                    // A null value clears the stored date.
                                    string datanasc = answer["valor"];
                                    DateTime? datanasc1 = datanasc != null
                                        ? new DateTime(Convert.ToInt32(datanasc.Substring(0, 4)),
                                            Convert.ToInt32(datanasc.Substring(4, 2)),
                                            Convert.ToInt32(datanasc.Substring(6, 2)))
                                        : (DateTime?)null;
                                    ind.ind_dtnasc = datanasc1;
                                    break;
                                case FormulariosTiposPergunta.GrauescolaridadedoindivíduoenviarocódigodoCIQuepretendemosadicionarISCEDigualmenteumvaloraceitaráascasempletrinhosedeumacasaadicionalaceitarnumerostambem:
                                    ind.ind_enceducacao = HttpUtility.UrlDecode((string)answer["valor"]);
                                    break;
                                case FormulariosTiposPergunta.TelefonederesurgênciadoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    ind.ind_telurgencia = HttpUtility.UrlDecode((string)answer["valor"]);
                                    break;
                                case FormulariosTiposPergunta.SexodoindivíduoEmprincípionãoserãopreenchidodireto:
                                    ind.ind_sexo = answer["bdvalor"];
                                    break;
                                case FormulariosTiposPergunta.EstadocivildoindivíduoEmprincípionãoserãopreenchidodireto:
                                    ind.ind_estcivil = answer["bdvalor"];
                                    break;
                                case FormulariosTiposPergunta.TipodedocumentodoindivíduoEmprincípionãoserãopreenchidodireto:
                                    ind.ind_doctipo = answer["bdvalor"];
                                    break;
                                case FormulariosTiposPergunta.NúmerodedocumentodoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    ind.ind_docnum = HttpUtility.UrlDecode((string)answer["valor"]);
                                    break;
                                case FormulariosTiposPergunta.ProfissãodoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    ind.ind_profissao = HttpUtility.UrlDecode((string)answer["valor"]);
                                    break;
                                case FormulariosTiposPergunta.HabilitaçõesliteráriasdoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    ind.ind_habid = answer["bdvalor"];
                                    break;
                                case FormulariosTiposPergunta.NIBdoindivíduo:
                                    // The bank number is decoded, stripped of whitespace and
                                    // upper-cased, so "ab12 cd34" is stored as "AB12CD34".
                                    ind.ind_nib = HttpUtility.UrlDecode((string)answer["valor"]).RemoveWhitespace().ToUpperInvariant();
                                    break;
                                case FormulariosTiposPergunta.TitulardoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    ind.ind_titular = HttpUtility.UrlDecode((string)answer["valor"]);
                                    break;
                                case FormulariosTiposPergunta.SeguradodoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    // Only this coded answer is converted explicitly with
                                    // Convert.ToInt32. The other "bdvalor" fields rely on the
                                    // dynamic conversion.
                                    ind.ind_segid = Convert.ToInt32(answer["bdvalor"]);
                                    break;
                                case FormulariosTiposPergunta.TermoderesponsabilidadeSetodososindivíduosnãodentrodauniãolegalmentenotificadosEmprincípionãoserãopreenchidosistemica:
                                    // Only a true "valor" changes the field, and a false answer
                                    // leaves the stored value untouched. The chosen option is
                                    // looked up by "prpid". If its text is "Sim", the answer value
                                    // is stored; any other option clears the field.
                                    if ((bool)answer["valor"])
                                        ind.ind_termoresp = (perg.frmformularios_perguntas_respostaspossiveis
                                                                  .FirstOrDefault(c => c.prp_id == answer["prpid"])
                                            .prp_opcao == "Sim"
                                            ? answer["valor"]
                                            : null);
                                    break;
                                case FormulariosTiposPergunta.TermoderesponsabilidadeDatadevalidadeEmprincípionãoserãopreenchidosistemica:

                                    // Parsed the same way as the birth date, from YYYYMMDD
                                    // characters, with null clearing the validity date.
                                    string validdate = answer["valor"];
                                    DateTime? validdate1 = validdate != null
                                        ? new DateTime(Convert.ToInt32(validdate.Substring(0, 4)),
                                            Convert.ToInt32(validdate.Substring(4, 2)),
                                            Convert.ToInt32(validdate.Substring(6, 2)))
                                        : (DateTime?)null;
                                    ind.ind_termorespvalidade = validdate1;
                                    break;
                                case FormulariosTiposPergunta.IDcentrodecustosdoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    ind.ind_cenidinsc = answer["bdvalor"];
                                    break;
                                case FormulariosTiposPergunta.IDcentrorevenuedoindivíduoEmprincípionãoserãopreenchidosistemica:
                                    ind.ind_cenidreceita = answer["bdvalor"];
                                    break;
                            }

                            // The modifying operator and timestamp are stamped once for each
                            // direct-field answer, including codes that match no case.
                            ind.ind_opmodified = form.OperatorId;
                            ind.ind_dtmodified = DateTime.Now;
                            #endregion
                        }
                        else
                        {
                            #region Respostas Adicionais

                            // Extra answers are keyed by the question's per_frdid. An existing row
                            // for that key is updated; otherwise a new row is created with insert
                            // and modify audit fields both set to this operator.
                            var iad = iadList.FirstOrDefault(c => c.iad_frdid == perg.per_frdid);
                            if (iad == null)
                            {
                                iad = new spoindadicionais()
                                {
                                    iad_id = Guid.NewGuid(),
                                    iad_frdid = perg.per_frdid.Value,
                                    iad_indid = ind.ind_id,

                                    iad_opinsert = form.OperatorId,
                                    iad_dtinsert = DateTime.Now,

                                    iad_opmodified = form.OperatorId,
                                    iad_dtmodified = DateTime.Now
                                };

                                // Adding the new row to the context is enough for it to be
                                // inserted by the final SaveChanges.
                                db.spoindadicionais.Add(iad);
                            }

                            FormulariosTiposPergunta tipoResposta = (FormulariosTiposPergunta)tipo;
                            switch(tipoResposta)
                            {
                                case FormulariosTiposPergunta.Radiobuttons:
                                case FormulariosTiposPergunta.Radiobuttonshorizontais:
                                case FormulariosTiposPergunta.Radiobuttonsverticais:
                                case FormulariosTiposPergunta.Botões:
                                    // Choice-style answers store the raw "valor" value, and an
                                    // empty string or null is stored as null.
                                    iad.iad_valor = answer["valor"] == null || answer["valor"] == ""
                                        ? null
                                        : answer["valor"];
                                        break;
                                case FormulariosTiposPergunta.Caixadetexto:
                                    // Free text is stored URL-decoded, the same as the direct text
                                    // fields.
                                    iad.iad_valor = HttpUtility.UrlDecode((string)answer["valor"]);
                                    break;
                                case FormulariosTiposPergunta.Controlodeaceitação:
                                    // This follows the same rule as the acceptance term above. A
                                    // true value is stored only when the option chosen by "prpid"
                                    // reads "Sim", while a false value leaves the existing row
                                    // value as it is.
                                    if ((bool)answer["valor"])
                                    {
                                        int prpId = answer["prpid"];

                                        var restexto = (perg
                                                                  .frmformularios_perguntas_respostaspossiveis
                                                                  .FirstOrDefault(c => c.prp_id == prpId)
                                                              .prp_opcao == "Sim"
                                                                ? answer["valor"]
                                                                : null);
                                        iad.iad_valor = restexto;
                                    }
                                    break;
                                case FormulariosTiposPergunta.Dropdownlist:
                                case FormulariosTiposPergunta.Dropdownlistdoindivíduo:
                                    // For dropdowns, "bdvalor" takes priority. When it is absent,
                                    // the option text found through "prpid" is stored. If neither
                                    // is present, the value is left unchanged.
                                    if ((bool)answer["valor"])
                                    {
                                        if (answer["bdvalor"] != null)
                                        {
                                            iad.iad_valor = answer["bdvalor"];
                                        }
                                        else if (answer["prpid"] != null)
                                        {
                                            int prpIdOpcao = answer["prpid"];
                                            iad.iad_valor = perg.frmformularios_perguntas_respostaspossiveis
                                                .FirstOrDefault(c => c.prp_id == prpIdOpcao)
                                                .prp_opcao;
                                        }
                                    }
                                    break;
                                case FormulariosTiposPergunta.Data:

                                    // The YYYYMMDD input is rebuilt and stored as text with the
                                    // "yyyy/MM/dd" custom format. In .NET the "/" in that format
                                    // is replaced by the current culture's date separator.
                                    string data = answer["valor"];
                                    DateTime? data1 = data != null
                                        ? new DateTime(Convert.ToInt32(data.Substring(0, 4)),
                                            Convert.ToInt32(data.Substring(4, 2)),
                                            Convert.ToInt32(data.Substring(6, 2)))
                                        : (DateTime?)null;
                                    iad.iad_valor = data1.HasValue ? data1.Value.ToString("yyyy/MM/dd") : null;
                                    break;
                                case FormulariosTiposPergunta.Dataehora:

                                    string datahora = answer["valor"];
                                    DateTime? datahora1 = datahora != null
                                        ? new DateTime(Convert.ToInt32(datahora.Substring(0, 4)),
                                            Convert.ToInt32(datahora.Substring(4, 2)),
                                            Convert.ToInt32(datahora.Substring(6, 2)))
                                        : (DateTime?)null;
                                    // The date part is formatted as above and "valor2" is appended
                                    // directly with no separator, so the time text must carry its
                                    // own spacing.
                                    iad.iad_valor = datahora1.HasValue
                                        ? datahora1.Value.ToString("yyyy/MM/dd") + answer["valor2"]
                                        : null;
                                    break;
                                case FormulariosTiposPergunta.Hora:
                                    // The time answer is stored exactly as received, without
                                    // decoding.
                                    iad.iad_valor = answer["valor"];
                                    break;
                                case FormulariosTiposPergunta.Ficheiro:

                                    // The stored value is the file extension, including its dot,
                                    // followed by "|" and the base64 content. For example,
                                    // "report.pdf" becomes ".pdf|" plus the base64 text.
                                    string filename1 = answer["filename"];

                                    var posextension = filename1.LastIndexOf('.');
                                    var extension = filename1.Substring(posextension);

                                    var splitter = "|";

                                    iad.iad_valor = extension + splitter + (string) answer["base64"];
                                    break;
                    }


                            #endregion
                        }

                    }
                    
                    try
                    {
                        // A single save writes all tracked changes: the individual, photo and
                        // extra-answer rows. The commit follows only after the save succeeds.
                        db.SaveChanges();
                        trans.Commit();
                        editSuccess = true;
                    }
                    catch (Exception ex)
                    {
                        // A failed save or commit rolls back the transaction and rethrows the
                        // original exception to the caller.
                        trans.Rollback();throw;
                    }


                }
            }
            catch (Exception ex)
            {
                // The outer handler rethrows unchanged, so any failure outside the transaction,
                // such as a bad cast or a parse error, still reaches the caller.
                throw;
            }

            // Reached only after a successful commit, so the value returned here is true.
            return editSuccess;
        }
    }
}
