/*
 * Fills in the field metadata of a form question detail from its chosen question type, copies an
 * edited question's text, translations and possible answers onto every other question row that
 * shares its detail id, and stores per-language translations that arrive as JSON strings.
 * SetFormDetalhe only changes the entity it is given and touches no database. UpdatePergunta reads
 * and saves through the supplied ESDataModel context. SaveTranslations only adds or modifies
 * tracked entities and does not call SaveChanges, so the caller has to save the context
 * afterwards.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using ESPORT.DataModel;
using ESPORT.Enums;

#endregion

namespace ESPORT.BLLv3.Forms
{
    /// <summary>
    ///     App_Code class that contains all of the methods used to manage eSPORT forms
    /// </summary>
    public partial class FormsManager : BaseManager
    {
        #region PUBLIC METHODS

        /// <summary>
        ///     Setar os dados auxiliares de um detalhe de formulario com base no tipo de pergunta selecionado
        /// </summary>
        /// <param name="det">Pergunta a editar</param>
        /// <param name="tipoEnum">Nº do tipo de pergunta selecionado pelo utilizador</param>
        public static void SetFormDetalhe(spoformularios_detalhe det, FormulariosTiposPergunta tipoEnum)
        {
            // Every listed case sets frd_tipocampo. Cases tied to an individual's record also set
            // frd_nomecampo, and lookup (combo box) cases also set frd_qryfk. A type with no case
            // leaves det untouched, and a case never clears fields it does not set: changing a
            // question from Genero to Email keeps the old IND_SEXO column name and lookup query.
            switch (tipoEnum)
            {
                // These types get only a field type and no column name, so their answers are not
                // bound to an IND_ column.
                case FormulariosTiposPergunta.Email:
                case FormulariosTiposPergunta.EmailUnico:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    break;
                // Ficheiro is given the check box field type here; no column name is set.
                case FormulariosTiposPergunta.Ficheiro:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTCheckBox;
                    break;
                case FormulariosTiposPergunta.IntervaloDatas:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTDateRange;
                    break;
                case FormulariosTiposPergunta.Desconto:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTDate;
                    break;
                // Like the e-mail cases, these text box types are left without a column name.
                case FormulariosTiposPergunta.PEC:
                case FormulariosTiposPergunta.NomeRepresentanteLegal:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    break;
                case FormulariosTiposPergunta.DataNascRepresentanteLegal:
                case FormulariosTiposPergunta.DataBIRepresentanteLegal:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTDate;
                    break;
                case FormulariosTiposPergunta.CAE:
                case FormulariosTiposPergunta.NIF:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextNumber;
                    break;
                // From this case on, each type is also bound to a fixed IND_ column name, so the
                // answer maps onto that column of the individual's record.
                case FormulariosTiposPergunta.Nome:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_NOME";
                    break;
                case FormulariosTiposPergunta.NContribuinte:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_NCONT";
                    break;
                case FormulariosTiposPergunta.Pais:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_PAIS";
                    break;
                case FormulariosTiposPergunta.Email1:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_EMAIL";
                    break;
                case FormulariosTiposPergunta.Email2:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_EMAIL2";
                    break;
                case FormulariosTiposPergunta.Telemovel1:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_TELEMOVEL1";
                    break;
                case FormulariosTiposPergunta.Telemovel2:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_TELEMOVEL2";
                    break;
                case FormulariosTiposPergunta.Morada1:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_MORADA1";
                    break;
                case FormulariosTiposPergunta.Morada2:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_MORADA2";
                    break;
                case FormulariosTiposPergunta.CodigoPostal:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_CODPOSTAL";
                    break;
                case FormulariosTiposPergunta.DataNasc:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTDate;
                    det.frd_nomecampo = "IND_DTNASC";
                    break;
                case FormulariosTiposPergunta.EncEducacao:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_ENCEDUCACAO";
                    break;
                case FormulariosTiposPergunta.Telefone:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_TELURGENCIA";
                    break;
                case FormulariosTiposPergunta.Genero:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTComboBox;
                    det.frd_nomecampo = "IND_SEXO";
                    // Lookup queries alias their key and text columns as FK_ID and FK_DESC and
                    // sort by the description; the other combo cases follow the same shape.
                    det.frd_qryfk =
                        "SELECT A.SEX_ID AS FK_ID, A.SEX_DESCRICAO AS FK_DESC FROM SPOGENEROS AS A ORDER BY FK_DESC";
                    break;
                case FormulariosTiposPergunta.EstadoCivil:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTComboBox;
                    det.frd_nomecampo = "IND_ESTCIVIL";
                    det.frd_qryfk =
                        "SELECT A.ECV_ID AS FK_ID, A.ECV_DESCRICAO AS FK_DESC FROM SPOESTCIVIL AS A ORDER BY FK_DESC";
                    break;
                case FormulariosTiposPergunta.DocIdentificacao:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTComboBox;
                    det.frd_nomecampo = "IND_DOCTIPO";
                    det.frd_qryfk =
                        "SELECT A.DOC_ID AS FK_ID, A.DOC_DESCRICAO AS FK_DESC FROM SPODOCIDENTIFICACAO AS A ORDER BY FK_DESC";
                    break;
                case FormulariosTiposPergunta.DocIdentificacaoNMec:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_DOCNUM";
                    break;
                case FormulariosTiposPergunta.Profissao:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_PROFISSAO";
                    break;
                case FormulariosTiposPergunta.Habilitacoes:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTComboBox;
                    det.frd_nomecampo = "IND_HABID";
                    det.frd_qryfk =
                        "SELECT A.HAB_ID AS FK_ID, A.HAB_DESCRICAO AS FK_DESC FROM SPOHABILITACOES AS A ORDER BY FK_DESC";
                    break;
                case FormulariosTiposPergunta.IBAN:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_NIB";
                    break;
                case FormulariosTiposPergunta.TitularIBAN:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTTextBox;
                    det.frd_nomecampo = "IND_TITULAR";
                    break;
                case FormulariosTiposPergunta.Segmento:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTComboBox;
                    det.frd_nomecampo = "IND_SEGID";
                    det.frd_qryfk =
                        "SELECT A.SEG_ID AS FK_ID, A.SEG_DESCRICAO AS FK_DESC FROM SPOSEGMENTOS AS A ORDER BY FK_DESC";
                    break;
                case FormulariosTiposPergunta.TermoResponsabilidade:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTCheckBox;
                    det.frd_nomecampo = "IND_TERMORESP";
                    break;
                case FormulariosTiposPergunta.TermoResponsabilidadeValidade:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTDate;
                    det.frd_nomecampo = "IND_TERMORESPVALIDADE";
                    break;
                // Both cost centre cases share one query that keeps only rows with CEN_STATUS=True
                // and, unlike the other lookups, has no ORDER BY. The two cases differ only in the
                // target column.
                case FormulariosTiposPergunta.CentroCustoInscricao:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTComboBox;
                    det.frd_nomecampo = "IND_CENIDINSC";
                    det.frd_qryfk =
                        "SELECT A.CEN_ID AS FK_ID, A.CEN_DESCRICAO AS FK_DESC FROM SPOCENTROS AS A WHERE A.CEN_STATUS=True";
                    break;
                case FormulariosTiposPergunta.CentroCustoReceita:
                    det.frd_tipocampo = (int)HTMLFieldsTypes.HTComboBox;
                    det.frd_nomecampo = "IND_CENIDRECEITA";
                    det.frd_qryfk =
                        "SELECT A.CEN_ID AS FK_ID, A.CEN_DESCRICAO AS FK_DESC FROM SPOCENTROS AS A WHERE A.CEN_STATUS=True";
                    break;
            }
        }

        /// <summary>
        ///     Update a question's data from a form, also changing all versions of that question
        /// </summary>
        /// <param name="perg">Question to update</param>
        /// <param name="user">User ID</param>
        public static void UpdatePergunta(frmformularios_perguntas perg, Guid user, ESDataModel db)
        {
            // per_frdid groups the versions of one question. The edited question is excluded by
            // per_id, so perg serves only as the source and is not changed by the loop.
            var perId = perg.per_frdid;
            // This is a deferred query: it runs once for the foreach and again for Any() below.
            var perguntas = db.frmformularios_perguntas.Where(p => p.per_frdid == perId).Where(per => per.per_id != perg.per_id);
            foreach (var alterar in perguntas)
            {
                // Only type, text and explanation are copied from perg; other columns of each
                // version keep their own values.
                alterar.per_tipo = perg.per_tipo; // In case question type was changed
                alterar.per_pergunta = perg.per_pergunta;
                alterar.per_explicacao = perg.per_explicacao;
                alterar.per_opmodified = user;
                alterar.per_dtmodified = DateTime.Now;

                // Translations are merged by ptr_paisid rather than replaced. For example, if perg
                // has "pt" and "en" and a version has "en" and "fr", then "en" is overwritten,
                // "pt" is created, and "fr" is left as it was.
                foreach (var trad in perg.frmformularios_perguntas_traducoes)
                {
                    var existTraducao =
                        alterar.frmformularios_perguntas_traducoes.FirstOrDefault(tr => tr.ptr_paisid == trad.ptr_paisid);

                    if (existTraducao == null)
                    {
                        // The new row is linked to the version being updated through ptr_perid,
                        // not to perg.
                        existTraducao = new frmformularios_perguntas_traducoes
                        {
                            ptr_paisid = trad.ptr_paisid,
                            ptr_perid = alterar.per_id,
                            ptr_dtinsert = DateTime.Now,
                            ptr_opinsert = user
                        };
                        // Adding the row to the context set is what makes it an insert on
                        // SaveChanges; the version's own translations collection is not touched
                        // here.
                        db.frmformularios_perguntas_traducoes.Add(existTraducao);
                    }

                    // These assignments run for both found and newly created rows, so both end up
                    // with the same text and modified stamp.
                    existTraducao.ptr_pergunta = trad.ptr_pergunta;
                    existTraducao.ptr_explicacao = trad.ptr_explicacao;
                    existTraducao.ptr_opmodified = user;
                    existTraducao.ptr_dtmodified = DateTime.Now;
                }


                // Possible answers are replaced instead of merged. Their translation rows are
                // removed first and the answers themselves second, so no translation is left
                // pointing at a removed answer.
                db.frmformularios_perguntas_repostaspossiveis_traducoes.RemoveRange(alterar.frmformularios_perguntas_respostaspossiveis
                                                                                           .SelectMany(rp => rp.frmformularios_perguntas_repostaspossiveis_traducoes));
                db.frmformularios_perguntas_respostaspossiveis.RemoveRange(alterar.frmformularios_perguntas_respostaspossiveis);

                // Order is renumbered from 0 in perg's collection order. Three answers become 0, 1
                // and 2 whatever prp_ordem values they had on perg.
                var ordem = 0;
                foreach (var resp in perg.frmformularios_perguntas_respostaspossiveis)
                {
                    // Each answer and its translations are built as new objects from perg's
                    // values, so every version gets its own rows. The translations are attached
                    // through the navigation collection rather than by setting pot_prpid.
                    db.frmformularios_perguntas_respostaspossiveis.Add(new frmformularios_perguntas_respostaspossiveis
                    {
                        prp_perid = alterar.per_id,
                        prp_ordem = ordem++,
                        prp_opcao = resp.prp_opcao,
                        prp_explicacao = resp.prp_explicacao,
                        prp_grp = resp.prp_grp,
                        frmformularios_perguntas_repostaspossiveis_traducoes
                            = resp.frmformularios_perguntas_repostaspossiveis_traducoes.Select(t =>
                                                                                                   new frmformularios_perguntas_repostaspossiveis_traducoes
                                                                                                   {
                                                                                                       pot_paisid = t.pot_paisid,
                                                                                                       pot_opcao = t.pot_opcao,
                                                                                                       pot_explicacao = t.pot_explicacao,
                                                                                                       pot_dtinsert = DateTime.Now,
                                                                                                       pot_dtmodified = DateTime.Now,
                                                                                                       pot_opinsert = user,
                                                                                                       pot_opmodified = user
                                                                                                   }).ToList(),
                        prp_dtinsert = DateTime.Now,
                        prp_dtmodified = DateTime.Now,
                        prp_opinsert = user,
                        prp_opmodified = user
                    });
                }
            }

            // SaveChanges runs only when at least one other version exists. With none, nothing is
            // saved here, and any pending change in db, including edits to perg, stays unsaved for
            // the caller.
            if (perguntas.Any())
                db.SaveChanges();
        }

        /// <summary>
        ///     Save the translations of a question
        /// </summary>
        /// <param name="translations">List of translations</param>
        /// <param name="perg">Question to be updated</param>
        /// <param name="user">User ID</param>
        public static void SaveTranslations(List<string> translations,
                                            frmformularios_perguntas perg,
                                            Guid user,
                                            ESDataModel db,
                                            List<frmformularios_perguntas_respostaspossiveis> answers = null,
                                            List<string> answersTranslations = null)
        {
            // Each entry is a JSON object. "lang" is required, while "question" and "explanation"
            // are optional and default to "". For example, {"lang":"en","question":"Age?"} gives
            // question "Age?" and explanation "". An entry without "lang" throws
            // KeyNotFoundException.
            if (translations != null)
                foreach (var tra in translations)
                {
                    // A new serializer is created per entry; the result is a flat string-to-string
                    // dictionary, so nested JSON values are not accepted.
                    var newTra = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(tra);

                    // The match is made against perg's loaded translations only. Rows added below
                    // go to the context set and not to that collection, so a second entry for the
                    // same new language in the same list also finds no match.
                    var perg1 = perg.frmformularios_perguntas_traducoes.FirstOrDefault(ptr => ptr.ptr_paisid == newTra["lang"]);

                    string question;
                    if (!newTra.TryGetValue("question", out question))
                        question = "";
                    // The sequence "§«" is turned back into "<" in the stored text; for example "a
                    // §«b" becomes "a <b". The explanation gets the same treatment below.
                    if (question.Contains("§«"))
                        question = question.Replace("§«", "<");
                    string explanation;
                    if (!newTra.TryGetValue("explanation", out explanation))
                        explanation = "";
                    if (explanation.Contains("§«"))
                        explanation = explanation.Replace("§«", "<");
                    // A missing language becomes a new row. An existing row is only changed when
                    // its question or explanation text differs, so the modified user and date move
                    // only on a real edit.
                    if (perg1 == null)
                    {
                        db.frmformularios_perguntas_traducoes.Add(new frmformularios_perguntas_traducoes
                        {
                            ptr_perid = perg.per_id,
                            ptr_paisid = newTra["lang"],
                            ptr_pergunta = question,
                            ptr_explicacao = explanation,
                            ptr_opinsert = user,
                            ptr_opmodified = user,
                            ptr_dtinsert = DateTime.Now,
                            ptr_dtmodified = DateTime.Now
                        });
                    }
                    else if (perg1.ptr_pergunta != question || perg1.ptr_explicacao != explanation)
                    {
                        //update
                        perg1.ptr_pergunta = question;
                        // The insert user and date of the existing row are kept; only the modified
                        // stamp is refreshed.
                        perg1.ptr_explicacao = explanation;
                        perg1.ptr_opmodified = user;
                        perg1.ptr_dtmodified = DateTime.Now;
                    }
                }

            // Answer translations are processed only when both lists are supplied; if either is
            // null the method stops after the question translations.
            if (answers != null && answersTranslations != null)
            {
                // Entries are spread over the answers by index modulo the answer count, so they
                // are expected in answer order, repeated per language. With 2 answers and 4
                // entries, entries 0 and 2 go to the first answer and entries 1 and 3 go to the
                // second. An empty answers list with any entries throws DivideByZeroException.
                for (var i = 0; i < answersTranslations.Count(); i++)
                {
                    // Unlike the question text, "option" and "explanation" are URL-decoded and
                    // both keys are required. Each entry always adds a new row without looking for
                    // an existing one for that language.
                    var newAns = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(answersTranslations.ElementAt(i));
                    // The translation is added to the answer's own collection and also given its
                    // prp_id, so it is saved together with that answer when the caller saves the
                    // context.
                    answers.ElementAt(i % answers.Count()).frmformularios_perguntas_repostaspossiveis_traducoes.Add(new frmformularios_perguntas_repostaspossiveis_traducoes
                    {
                        pot_prpid = answers.ElementAt(i % answers.Count()).prp_id,
                        pot_paisid = newAns["lang"],
                        pot_opcao = HttpUtility.UrlDecode(newAns["option"]),
                        pot_explicacao = HttpUtility.UrlDecode(newAns["explanation"]),
                        pot_opinsert = user,
                        pot_opmodified = user,
                        pot_dtinsert = DateTime.Now,
                        pot_dtmodified = DateTime.Now
                    });
                }
            }
        }

        #endregion
    }
}
