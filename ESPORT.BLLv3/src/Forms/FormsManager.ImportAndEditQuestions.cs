/*
 * Adds questions to a form and edits them, working on one shared ESDataModel context.
 * SavePerguntasImport copies chosen questions, with their translations and possible answers, onto
 * the end of a form and saves once. SavePerguntaEditCC checks the input, overwrites an existing
 * question's fields and derives per_validatefunction from four flags. It then calls
 * HandleTableAndGroup, SaveTranslations, SaveChanges, SaveAdicional and UpdatePergunta in that
 * order. HandleTableAndGroup keeps a question from being in both a table and a group, and updates
 * related rows. When the question changes table it shifts per_ordem values, and it saves nothing
 * itself.
 */
using ESPORT.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using ESPORT.Enums;
using System.Data.Entity.Validation;
using System.Data.Entity;
using ESPORT.COM;
using ESPORT.BLL;
using System.Net.Mail;
using System.Linq.Expressions;
using ESPORT.Interfaces;
using System.Data;
using ESPORT.Attributes;

namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager : BaseManager
    {
        #region Perguntas C#

        /// <summary>
        /// Save perguntas from import (in csharp)
        /// </summary>
        /// <param name="db"></param>
        /// <param name="frmID"></param>
        /// <param name="lstIDs"></param>
        /// <param name="user"></param>
        /// <param name="errMSG"></param>
        /// <returns></returns>
        public static frmformularios_master SavePerguntasImport(ESDataModel db, int frmID, List<int> lstIDs, Guid user, ref string errMSG)
        {
            // The form is loaded first, and its question collection is used both for the duplicate
            // check and as the place new copies are added.
            var frm = db.frmformularios_master.FirstOrDefault(c => c.frm_id == frmID);
            // Only questions whose per_tipo lies in the half-open range from CSharp up to, but not
            // including, Native take part in the duplicate check below.
            var lstPergs = frm.frmformularios_perguntas.Where(c => c.per_frmid == frmID && c.per_tipo >= (int)ESPORT.Enums.tipoPergunta.CSharp && c.per_tipo < (int)ESPORT.Enums.tipoPergunta.Native).ToList();
            if (lstPergs == null)
                lstPergs = new List<frmformularios_perguntas>();
            // Loads the source questions by id; ids with no matching row are ignored, and an id
            // repeated in lstIDs still yields one row because Contains is a membership test.
            var lstNew = db.frmformularios_perguntas.Where(c => lstIDs.Contains(c.per_id)).ToList();
            // A source question counts as a duplicate when its per_frdid matches a question
            // already in the range above. Example: the form holds frdid 5 and the chosen questions
            // have frdid 5 and 7, so only the frdid 7 question is copied.
            if (lstPergs.Any(c => lstNew.Any(p => p.per_frdid == c.per_frdid)))
            {
                // errMSG is only a warning here: the method goes on and still saves the questions
                // that are not duplicates.
                errMSG = "Uma ou mais perguntas selecionadas já estão incluídas no formulário e não foram adicionadas.";
                lstNew.RemoveAll(c => lstPergs.Any(p => p.per_frdid == c.per_frdid));
            }
            // New questions are numbered after the highest per_ordem among all of the form's
            // questions, not only those in the CSharp range.
            short ordem = 0;
            try
            {
                // Max over an empty sequence of non-nullable shorts throws
                // InvalidOperationException, so a form with no questions keeps ordem at 0 and the
                // first copy gets 1. Example: an existing maximum of 12 gives copies 13, 14 and so
                // on.
                ordem = frm.frmformularios_perguntas.Max(c => c.per_ordem);
            }
            catch
            {
                ;//Nenhuma pergunta
            }
            // Ordering by the sources' own per_ordem keeps their relative order when they get new
            // consecutive numbers.
            foreach (var i in lstNew.OrderBy(c => c.per_ordem))
            {
                // Only the fields listed are copied; per_visivel, per_readonly and per_default are
                // not set on the copy. Audit fields take the importing user and the current time,
                // and each translation is copied into a new entity.
                var newQ = new frmformularios_perguntas()
                {
                    per_frmid = frmID,
                    per_status = true,
                    per_pergunta = i.per_pergunta,
                    per_explicacao = i.per_explicacao,
                    per_tipo = i.per_tipo,
                    per_ordem = ++ordem,
                    per_datadifmax = i.per_datadifmax,
                    per_datadifmaxunid = i.per_datadifmaxunid,
                    per_datadifmin = i.per_datadifmin,
                    per_datadifminunid = i.per_datadifminunid,
                    per_datamaximo = i.per_datamaximo,
                    per_dataminimo = i.per_dataminimo,
                    per_frdid = i.per_frdid,
                    per_grp = i.per_grp,
                    per_grphide = i.per_grphide,
                    per_inline = i.per_inline,
                    per_intervalovalores = i.per_intervalovalores,
                    per_layout = i.per_layout,
                    per_mandatorio = i.per_mandatorio,
                    per_maxfilesize = i.per_maxfilesize,
                    per_maximo = i.per_maximo,
                    per_minimo = i.per_minimo,
                    per_numlinhas = i.per_numlinhas,
                    per_perginline = i.per_perginline,
                    per_preencheautom = i.per_preencheautom,
                    per_qry = i.per_qry,
                    per_qryid = i.per_qryid,
                    per_regex = i.per_regex,
                    per_rgpd = i.per_rgpd,
                    per_tablename = i.per_tablename,
                    per_tamanhocampo = i.per_tamanhocampo,
                    per_tblfixo = i.per_tblfixo,
                    per_uploadimagens = i.per_uploadimagens,
                    per_uploadmultiplo = i.per_uploadmultiplo,
                    per_uploadpdf = i.per_uploadpdf,
                    per_validatefunction = i.per_validatefunction,
                    per_opinsert = (Guid?)user,
                    per_dtinsert = DateTime.Now,
                    per_opmodified = (Guid?)user,
                    per_dtmodified = DateTime.Now,
                    frmformularios_perguntas_traducoes = i.frmformularios_perguntas_traducoes.Select(t => new frmformularios_perguntas_traducoes()
                    { ptr_perid = t.ptr_perid, ptr_paisid = t.ptr_paisid, ptr_pergunta = t.ptr_pergunta, ptr_explicacao = t.ptr_explicacao, ptr_opinsert = (Guid?)user, ptr_opmodified = (Guid?)user, ptr_dtinsert = DateTime.Now, ptr_dtmodified = DateTime.Now }).ToList()
                };
                // Adding the copy to the form's navigation collection lets the context track it as
                // a new row tied to this form, so no explicit db.Add is needed.
                var list = frm.frmformularios_perguntas;
                list.Add(newQ);
                // Each possible answer is copied into a new entity along with its translations and
                // stamped with the same user and time; the Count check only skips an empty loop.
                if (i.frmformularios_perguntas_respostaspossiveis.Count() > 0)
                {
                    foreach (var resp in i.frmformularios_perguntas_respostaspossiveis)
                    {
                        newQ.frmformularios_perguntas_respostaspossiveis.Add(new frmformularios_perguntas_respostaspossiveis()
                        {
                            prp_explicacao = resp.prp_explicacao,
                            prp_grp = resp.prp_grp,
                            prp_opcao = resp.prp_opcao,
                            prp_ordem = resp.prp_ordem,
                            prp_perid = resp.prp_perid,
                            prp_opinsert = (Guid?)user,
                            prp_dtinsert = DateTime.Now,
                            prp_opmodified = (Guid?)user,
                            prp_dtmodified = DateTime.Now,
                            frmformularios_perguntas_repostaspossiveis_traducoes = resp.frmformularios_perguntas_repostaspossiveis_traducoes.Select(t => new frmformularios_perguntas_repostaspossiveis_traducoes()
                            { pot_prpid = t.pot_prpid, pot_paisid = t.pot_paisid, pot_opcao = t.pot_opcao, pot_explicacao = t.pot_explicacao, pot_opinsert = (Guid?)user, pot_opmodified = (Guid?)user, pot_dtinsert = DateTime.Now, pot_dtmodified = DateTime.Now }).ToList()
                        });
                    }
                }
            }
            // One SaveChanges writes every copied question, translation and answer together, and
            // the loaded form is returned with the new questions in its collection.
            db.SaveChanges();
            return frm;
        }

        /// <summary>
        /// In-place edit of questions and grids (in csharp)
        /// </summary>
        /// <param name="db"></param>
        /// <param name="frmID"></param>
        /// <param name="prgID"></param>
        /// <param name="pergunta"></param>
        /// <param name="explicacao"></param>
        /// <param name="translations"></param>
        /// <param name="obrigatorio"></param>
        /// <param name="visivel"></param>
        /// <param name="isReadonly"></param>
        /// <param name="defaultValue"></param>
        /// <param name="groupName"></param>
        /// <param name="grpHide"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="mindiff"></param>
        /// <param name="maxdiff"></param>
        /// <param name="mindiffunit"></param>
        /// <param name="maxdiffunit"></param>
        /// <param name="maxsize"></param>
        /// <param name="uploadImg"></param>
        /// <param name="inline"></param>
        /// <param name="perginline"></param>
        /// <param name="preenche"></param>
        /// <param name="tamanhoCampo"></param>
        /// <param name="chkNIF_cc"></param>
        /// <param name="chkNIPC_cc"></param>
        /// <param name="chkNIF7_cc"></param>
        /// <param name="chkNIF9_cc"></param>
        /// <param name="user"></param>
        /// <param name="errMSG"></param>
        /// <returns></returns>
        public static frmformularios_perguntas SavePerguntaEditCC(
          ESDataModel db,
          int frmID,
          int? prgID,
          string pergunta,
          string explicacao,
          List<string> translations,
          bool obrigatorio,
          bool visivel,
          bool isReadonly,
          string defaultValue,
          string groupName,
          bool grpHide,
          DateTime? min,
          DateTime? max,
          int? mindiff,
          int? maxdiff,
          string mindiffunit,
          string maxdiffunit,
          int? maxsize,
          bool? uploadImg,
          bool inline,
          bool perginline,
          bool preenche,
          string tamanhoCampo,
          bool chkNIF_cc,
          bool chkNIPC_cc,
          bool chkNIF7_cc,
          bool chkNIF9_cc,
          Guid user,
          ref string errMSG)
        {
            // Both validation failures return null with errMSG set before anything in the database
            // is read or changed.
            if (string.IsNullOrWhiteSpace(pergunta))
            {
                errMSG = "Tem de preencher a pergunta";
                return null;
            }
            else if (obrigatorio)
            {
                // A mandatory question that the user cannot see or edit must have a default value,
                // as the message to the user says.
                if (isReadonly || !visivel)
                {
                    if (string.IsNullOrWhiteSpace(defaultValue))
                    {
                        errMSG = "Se pretende que a pergunta seja obrigatória mas invisível ou somente de leitura, tem de preencher um valor por defeito";
                        return null;
                    }
                }
            }
            // prgID has to identify a question of form frmID, because the lookup below looks only
            // among that form's questions.
            List<frmformularios_perguntas> l = (from c in db.frmformularios_perguntas
                                                where c.per_frmid == frmID
                                                select c).ToList<frmformularios_perguntas>();
            if (l == null)
                l = new List<frmformularios_perguntas>();
            frmformularios_perguntas frmformularios_perguntas = (from c in l
                                                                 where c.per_id == prgID
                                                                 select c).FirstOrDefault<frmformularios_perguntas>();
            // The question text and explanation arrive URL-encoded and are decoded here.
            // defaultValue, groupName and tamanhoCampo are stored exactly as received. The blank
            // check above ran on the encoded text.
            frmformularios_perguntas.per_pergunta = HttpUtility.UrlDecode(pergunta);
            frmformularios_perguntas.per_explicacao = HttpUtility.UrlDecode(explicacao);
            frmformularios_perguntas.per_mandatorio = new bool?(obrigatorio);
            frmformularios_perguntas.per_visivel = visivel;
            frmformularios_perguntas.per_readonly = isReadonly;
            frmformularios_perguntas.per_default = defaultValue;
            frmformularios_perguntas.per_inline = inline;
            frmformularios_perguntas.per_perginline = perginline;
            // per_rgpd is set to true on every edit, whatever its earlier value.
            frmformularios_perguntas.per_rgpd = true;
            frmformularios_perguntas.per_preencheautom = new bool?(preenche);
            frmformularios_perguntas.per_tamanhocampo = tamanhoCampo;
            frmformularios_perguntas.per_dataminimo = min;
            frmformularios_perguntas.per_datamaximo = max;
            frmformularios_perguntas.per_datadifmin = mindiff;
            frmformularios_perguntas.per_datadifminunid = mindiffunit;
            frmformularios_perguntas.per_datadifmax = maxdiff;
            frmformularios_perguntas.per_datadifmaxunid = maxdiffunit;
            frmformularios_perguntas.per_uploadimagens = uploadImg;
            frmformularios_perguntas.per_maxfilesize = maxsize;
            frmformularios_perguntas.per_opmodified = new Guid?(user);
            frmformularios_perguntas.per_dtmodified = new DateTime?(DateTime.Now);
            // The four flags select one of fifteen validation function names, or null when none is
            // set. Example: only chkNIF_cc and chkNIF9_cc set gives "validaNIF_I9". All four set
            // gives "validaNIFTodos". Only chkNIPC_cc set gives "validaNIFColectivo".
            if (chkNIF_cc)
            {
                if (chkNIPC_cc)
                {
                    if (chkNIF7_cc)
                    {
                        if (chkNIF9_cc)
                        {
                            frmformularios_perguntas.per_validatefunction = "validaNIFTodos";
                        }
                        else
                        {
                            frmformularios_perguntas.per_validatefunction = "validaNIF_IC7";
                        }
                    }
                    else if (chkNIF9_cc)
                    {
                        frmformularios_perguntas.per_validatefunction = "validaNIF_IC9";
                    }
                    else
                    {
                        frmformularios_perguntas.per_validatefunction = "validaNIFAmbos";
                    }
                }
                else if (chkNIF7_cc)
                {
                    if (chkNIF9_cc)
                    {
                        frmformularios_perguntas.per_validatefunction = "validaNIF_I79";
                    }
                    else
                    {
                        frmformularios_perguntas.per_validatefunction = "validaNIF_I7";
                    }
                }
                else if (chkNIF9_cc)
                {
                    frmformularios_perguntas.per_validatefunction = "validaNIF_I9";
                }
                else
                {
                    frmformularios_perguntas.per_validatefunction = "validaNIFIndividual";
                }
            }
            else if (chkNIPC_cc)
            {
                if (chkNIF7_cc)
                {
                    if (chkNIF9_cc)
                    {
                        frmformularios_perguntas.per_validatefunction = "validaNIF_C79";
                    }
                    else
                    {
                        frmformularios_perguntas.per_validatefunction = "validaNIF_C7";
                    }
                }
                else if (chkNIF9_cc)
                {
                    frmformularios_perguntas.per_validatefunction = "validaNIF_C9";
                }
                else
                {
                    frmformularios_perguntas.per_validatefunction = "validaNIFColectivo";
                }
            }
            else if (chkNIF7_cc)
            {
                if (chkNIF9_cc)
                {
                    frmformularios_perguntas.per_validatefunction = "validaNIF_79";
                }
                else
                {
                    frmformularios_perguntas.per_validatefunction = "validaNIF_7";
                }
            }
            else if (chkNIF9_cc)
            {
                frmformularios_perguntas.per_validatefunction = "validaNIF_9";
            }
            else
            {
                frmformularios_perguntas.per_validatefunction = null;
            }
            // tableName is passed as null, so this edit always takes the question out of any table
            // it is in, which can reorder it, and applies groupName as its group.
            if (!FormsManager.HandleTableAndGroup(db, frmformularios_perguntas, null, groupName, grpHide, ref errMSG, user))
            {
                return null;
            }
            // Set only after HandleTableAndGroup, because that method compares the question's
            // current per_grphide with grpHide to decide whether to pass the flag on to the rest
            // of the group. Setting it earlier would make the two equal and skip that update.
            frmformularios_perguntas.per_grphide = grpHide;
            // Translations are staged before SaveChanges so that they, the field changes and the
            // table and group changes are all written in the same save. SaveAdicional and
            // UpdatePergunta run only afterwards.
            FormsManager.SaveTranslations(translations, frmformularios_perguntas, user, db, null, null);
            db.SaveChanges();
            FormsManager.SaveAdicional(db, frmformularios_perguntas, user);
            UpdatePergunta(frmformularios_perguntas, user, db);
            return frmformularios_perguntas;
        }

        /// <summary>
        /// Manage a question's place in the form/table/grid (C#)
        /// </summary>
        /// <param name="db"></param>
        /// <param name="perg"></param>
        /// <param name="tableName"></param>
        /// <param name="groupName"></param>
        /// <param name="grpHide"></param>
        /// <param name="errMSG"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public static bool HandleTableAndGroup(ESDataModel db, frmformularios_perguntas perg, string tableName, string groupName, bool grpHide, ref string errMSG, Guid user)
        {
            //Não pode pertencer simultaneamente a grupo e tabela
            if (!string.IsNullOrWhiteSpace(tableName) && !string.IsNullOrWhiteSpace(groupName))
            {
                // Returns before any normalisation or update, so a rejected call leaves the
                // question and its related rows untouched.
                errMSG = "Uma pergunta não pode pertencer simultaneamente a uma tabela e a um grupo. Por favor, selecione apenas uma destas opções";
                return false;
            }

            //Limpar inputs desnecessários (strings vazias)
            if (string.IsNullOrWhiteSpace(tableName))
                tableName = null;
            // Blank strings become null on both the inputs and the stored values, so that "" and
            // null count as the same table or group in the comparisons below.
            if (string.IsNullOrWhiteSpace(perg.per_tablename))
                perg.per_tablename = null;
            if (string.IsNullOrWhiteSpace(groupName))
                groupName = null;
            if (string.IsNullOrWhiteSpace(perg.per_grp))
                perg.per_grp = null;

            //Caso a pergunta saia de um grupo que mais nenhuma pergunta usa
            if (perg.per_grp != null && groupName == null && !perg.frmformularios_master.frmformularios_perguntas.Any(c => c.per_id != perg.per_id && c.per_grp == perg.per_grp))
            {
                //Limpar respostas possíveis que usem esse grupo
                db.frmformularios_perguntas_respostaspossiveis.Where(c => c.frmformularios_perguntas.per_frmid == perg.per_frmid && c.prp_grp == perg.per_grp).ToList().ForEach(c =>
                {
                    // Every possible answer in the same form that points to the dropped group has
                    // that link cleared and its audit fields updated.
                    c.prp_grp = null;
                    c.prp_opmodified = user;
                    c.prp_dtmodified = DateTime.Now;
                });
            }
            //Todas as perguntas com este grupo atualizam se esta se atualiza
            else if (groupName != null && perg.per_grphide != grpHide)
            {
                // When the question is in, or joins, a group and the hide flag differs from its
                // current one, every question of the form in that group gets the new flag. Leaving
                // a group never reaches this branch.
                db.frmformularios_perguntas.Where(c => c.per_frmid == perg.per_frmid && c.per_grp == groupName).ToList().ForEach(c =>
                {
                    c.per_grphide = grpHide;
                });
            }

            //Caso se troque a pergunta de tabela
            if (perg.per_tablename != tableName)
            {
                // Each branch below sets ordem to the last per_ordem of a table. per_ordem is
                // numbered across the whole form, and the branches keep a table's questions next
                // to each other.
                short ordem;
                //Perg esta numa tabela e ela não vai para nenhuma
                if (perg.per_tablename != null && tableName == null && perg.frmformularios_master.frmformularios_perguntas.Any(c => c.per_id != perg.per_id && c.per_tablename == perg.per_tablename && c.per_ordem < perg.per_ordem)
                    && perg.frmformularios_master.frmformularios_perguntas.Any(c => c.per_id != perg.per_id && c.per_tablename == perg.per_tablename && c.per_ordem > perg.per_ordem))
                {
                    ordem = perg.frmformularios_master.frmformularios_perguntas.Where(c => c.per_tablename == perg.per_tablename).Max(c => c.per_ordem);
                    perg.frmformularios_master.frmformularios_perguntas.Where(c => c.per_tablename == perg.per_tablename && c.per_ordem > perg.per_ordem).ToList().ForEach(c =>
                    {
                        c.per_ordem -= 1;
                        c.per_opmodified = user;
                        c.per_dtmodified = DateTime.Now;
                    });
                    perg.per_ordem = ordem;
                }
                //Perg esta numa tabela onde não era a última e vai para uma tabela nova
                else if (perg.per_tablename != null && tableName != null && !perg.frmformularios_master.frmformularios_perguntas.Any(c => c.per_tablename == tableName) && perg.frmformularios_master.frmformularios_perguntas.Any(c => c.per_id != perg.per_id && c.per_tablename == perg.per_tablename && c.per_ordem < perg.per_ordem)
                    && perg.frmformularios_master.frmformularios_perguntas.Any(c => c.per_id != perg.per_id && c.per_tablename == perg.per_tablename && c.per_ordem > perg.per_ordem))
                {
                    ordem = perg.frmformularios_master.frmformularios_perguntas.Where(c => c.per_tablename == perg.per_tablename).Max(c => c.per_ordem);
                    perg.frmformularios_master.frmformularios_perguntas.Where(c => c.per_tablename == perg.per_tablename && c.per_ordem > perg.per_ordem).ToList().ForEach(c =>
                    {
                        c.per_ordem -= 1;
                        c.per_opmodified = user;
                        c.per_dtmodified = DateTime.Now;
                    });
                    perg.per_ordem = ordem;
                }
                //Ela vai para uma tabela existente onde ainda não está junto das outras
                else if (tableName != null && perg.frmformularios_master.frmformularios_perguntas.Any(c => c.per_tablename == tableName) && !perg.frmformularios_master.frmformularios_perguntas.Any(c => c.per_tablename == tableName && (c.per_ordem == perg.per_ordem - 1 || c.per_ordem == perg.per_ordem + 1)))
                {
                    ordem = perg.frmformularios_master.frmformularios_perguntas.Where(c => c.per_tablename == tableName).Max(c => c.per_ordem);
                    if (ordem < perg.per_ordem)
                    {
                        // The target table ends before the question, so the questions between them
                        // move up one and the question goes right after the table. Example: the
                        // table holds 2 and 3 and the question is 6. Then 4 and 5 become 5 and 6,
                        // and the question becomes 4.
                        perg.frmformularios_master.frmformularios_perguntas.Where(c => c.per_ordem > ordem && c.per_ordem < perg.per_ordem).ToList().ForEach(c =>
                        {
                            c.per_ordem += 1;
                            c.per_opmodified = user;
                            c.per_dtmodified = DateTime.Now;
                        });
                        perg.per_ordem = ++ordem;
                    }
                    else
                    {
                        // The target table lies after the question, so everything from just after
                        // the question up to the table's end moves down one and the question takes
                        // the table's last place. Example: the question is 2 and the table holds 5
                        // and 6. Then 3 to 6 become 2 to 5, and the question becomes 6.
                        perg.frmformularios_master.frmformularios_perguntas.Where(c => c.per_ordem > perg.per_ordem && c.per_ordem <= ordem).ToList().ForEach(c =>
                        {
                            c.per_ordem -= 1;
                            c.per_opmodified = user;
                            c.per_dtmodified = DateTime.Now;
                        });
                        perg.per_ordem = ordem;
                    }
                }
            }

            //Aplicar alterações na tabela e grupo da pergunta
            perg.per_grp = groupName;
            // Assigned last because every check above reads the old per_tablename and per_grp.
            // Nothing here is saved; the caller's SaveChanges writes these values along with the
            // reordering.
            perg.per_tablename = tableName;
            return true;
        }
        #endregion
    }
}
