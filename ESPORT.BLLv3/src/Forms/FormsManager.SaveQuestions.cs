/*
 * Validates and saves form question definitions of several kinds (title or separator, free text,
 * choice, date and numeric), and serves autocomplete suggestions from a stored query. Each Save
 * method follows the same path: check inputs and return null with a Portuguese message in errMSG
 * on failure, then load the form's questions. It finds the question matching prgID or creates one
 * placed after the highest order, copies URL-decoded text and settings, and delegates table and
 * group assignment to HandleTableAndGroup. It then adds translations, calls SaveChanges, and runs
 * SaveAdicional and UpdatePergunta on the same shared context.
 */
using ESPORT.Attributes;
using ESPORT.Contracts;
using ESPORT.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using SqlParameter = Npgsql.NpgsqlParameter;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager : BaseManager
    {
        /// <summary>
        /// Looks up a stored query by id and runs it as a CTE, keeping rows whose Texto contains
        /// the search text. It returns at most rows suggestions sorted by Texto. The id must match
        /// a stored query, because qry_query is read straight from FirstOrDefault. The stored query
        /// must expose columns named Valor and Texto, since the outer SELECT names them and they
        /// map onto FormularioBDContainer.
        /// </summary>
        public static JsonResult AutoCompleteBD(ESDataModel db, string query, string id, int rows)
        {
            List<FormularioBDContainer> results = null;

            string strQuery = db.frmformularios_queries.FirstOrDefault(c => c.qry_id == id).qry_query;

            // The stored query becomes the inner CTE, so its own filters stay intact while the
            // outer SELECT limits and sorts. With rows = 10 and search "lis", this yields the
            // first 10 rows whose Texto contains "lis". The Latin1_general_CI_AI collation makes
            // the match ignore case and accents.
            strQuery = "WITH CTE AS (" + strQuery + ") SELECT TOP " + rows.ToString() + " Valor, Texto FROM CTE WHERE Texto LIKE ('%' + @query + '%') COLLATE Latin1_general_CI_AI ORDER BY Texto";

            // The search text goes in as a parameter after each single quote is turned into a %
            // wildcard. For example, "d'agua" becomes "d%agua", which matches "d", then anything,
            // then "agua".
            results = db.Database.SqlQuery<FormularioBDContainer>(strQuery, new SqlParameter("@query", query.Replace("'", "%"))).ToList();
            // The client gets a fixed query = 1 plus the suggestions list. AllowGet lets the
            // result be returned to GET requests, and MaxJsonLength = int.MaxValue keeps long
            // suggestion lists from hitting the serializer's default length limit.
            return new JsonResult
            {
                ContentEncoding = Encoding.Default,
                ContentType = "application/json",
                Data = new
                {
                    query = 1,
                    suggestions = results
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet,
                MaxJsonLength = int.MaxValue
            };
        }

        /// <summary>
        /// Saves a title or separator question: tipo is stored as given once it is a defined enum
        /// value. The text may be blank only for Separador. Null is passed as the table name to
        /// HandleTableAndGroup, and no explanation, mandatory or default fields are set here.
        /// </summary>
        public static frmformularios_perguntas SavePerguntaTitulo(ESDataModel db, int frmID, int? prgID, string pergunta, List<string> translations, short tipo, bool inline, string groupName, bool grpHide, int? integracao, Guid user, ref string errMSG)
        {
            if (!Enum.IsDefined(typeof(FormulariosTiposPergunta), tipo))
            {
                errMSG = "Tem de escolher um tipo de pergunta válido";
                return null;
            }
            if (string.IsNullOrWhiteSpace(pergunta) && tipo != (short)FormulariosTiposPergunta.Separador)
            {
                errMSG = "Tem de preencher a pergunta";
                return null;
            }

            // All questions of the form are loaded once and used twice: to find the one being
            // edited and to compute the next order for a new one.
            List<frmformularios_perguntas> vals = db.frmformularios_perguntas.Where(c => c.per_frmid == frmID).ToList();

            if (vals == null) {
                vals = new List<frmformularios_perguntas>();
            }

            // A null prgID, or an id that is not among this form's questions, leads to creating a
            // new question rather than editing.
            var perg = vals.FirstOrDefault(c => c.per_id == prgID);

            if (perg == null)
            {
                // New title questions start active and visible; per_visivel is not set anywhere
                // else in this method.
                perg = new frmformularios_perguntas
                {
                    per_frmid = frmID,
                    per_status = true,
                    per_visivel = true,
                    per_opinsert = user,
                    per_dtinsert = DateTime.Now
                };
                // The new question goes after the highest existing order. For orders 1, 2 and 5 it
                // gets 6. Max throws on an empty list; that exception is swallowed, so the first
                // question of a form gets order 1.
                short ordem = 0;
                try
                {
                    ordem = vals.Max(c => c.per_ordem);
                }
                catch
                {

                }
                perg.per_ordem = ++ordem;
                db.frmformularios_perguntas.Add(perg);
                // The form master navigation is set from frmID alongside the foreign key.
                perg.frmformularios_master = db.frmformularios_master.FirstOrDefault(c => c.frm_id == frmID);
            }

            // Question text arrives URL-encoded from the client and is decoded before storage.
            perg.per_pergunta = HttpUtility.UrlDecode(pergunta);
            perg.per_tipo = tipo;
            perg.per_inline = inline;

            // On failure HandleTableAndGroup fills errMSG and the method returns null without
            // calling SaveChanges. The entity added or changed above stays tracked in the caller's
            // context.
            if (!HandleTableAndGroup(db, perg, null, groupName, grpHide, ref errMSG, user))
            {
                return null;
            }

            perg.per_grphide = grpHide;

            perg.per_opmodified = user;
            perg.per_dtmodified = DateTime.Now;

            // Translations are added before SaveChanges so they are persisted in the same call as
            // the question. SaveAdicional and UpdatePergunta run afterwards, once the question row
            // exists in the database.
            SaveTranslations(translations, perg, user, db);
            db.SaveChanges();

            SaveAdicional(db, perg, user);

            UpdatePergunta(perg, user, db);

            return perg;
        }


        /// <summary>
        /// Saves a free-text question; per_tipo is always forced to Texto whatever the form sent.
        /// Line count, field size, validation function name and regex are stored exactly as passed.
        /// </summary>
        public static frmformularios_perguntas SavePerguntaTexto(ESDataModel db, int frmID, int? prgID, string pergunta, string explicacao, List<string> translations, short nlinhas, string tamanhoCampo, string validationFunction, string regex, bool obrigatorio, bool visivel, bool isReadonly, string defaultValue, bool inline, bool perginline, bool rgpd, string tableName, bool tblFixo, string groupName, bool grpHide, int? integracao, Guid user, ref string errMSG)
        {
            if (string.IsNullOrWhiteSpace(pergunta))
            {
                errMSG = "Tem de preencher a pergunta";
                return null;
            }

            // A mandatory question the user cannot fill, because it is read-only or hidden, must
            // carry a default value. For example, obrigatorio = true, visivel = false and a blank
            // default is rejected.
            if (obrigatorio)
            {
                if (isReadonly || !visivel)
                {
                    if (string.IsNullOrWhiteSpace(defaultValue))
                    {
                        errMSG = "Se pretende que a pergunta seja obrigatória mas invisível ou somente de leitura, tem de preencher um valor por defeito";
                        return null;
                    }
                }
            }

            List<frmformularios_perguntas> vals = db.frmformularios_perguntas.Where(c => c.per_frmid == frmID).ToList();

            if (vals == null)
            {
                vals = new List<frmformularios_perguntas>();
            }

            var perg = vals.FirstOrDefault(c => c.per_id == prgID);

            if (perg == null)
            {
                perg = new frmformularios_perguntas
                {
                    per_frmid = frmID,
                    per_status = true,
                    per_opinsert = user,
                    per_dtinsert = DateTime.Now
                };
                short ordem = 0;
                try
                {
                    ordem = vals.Max(c => c.per_ordem);
                }
                catch
                {

                }
                perg.per_ordem = ++ordem;
                db.frmformularios_perguntas.Add(perg);
                perg.frmformularios_master = db.frmformularios_master.FirstOrDefault(c => c.frm_id == frmID);
            }

            perg.per_pergunta = HttpUtility.UrlDecode(pergunta);
            perg.per_explicacao = HttpUtility.UrlDecode(explicacao);
            perg.per_tipo = (short)FormulariosTiposPergunta.Texto;
            perg.per_numlinhas = nlinhas;
            perg.per_mandatorio = obrigatorio;
            perg.per_visivel = visivel;
            perg.per_readonly = isReadonly;
            perg.per_default = defaultValue;
            perg.per_inline = inline;
            perg.per_perginline = perginline;
            perg.per_rgpd = rgpd;
            perg.per_tamanhocampo = tamanhoCampo;
            perg.per_validatefunction = validationFunction;
            perg.per_regex = regex;

            if (!HandleTableAndGroup(db, perg, tableName, groupName, grpHide, ref errMSG, user))
            {
                return null;
            }

            // The fixed-table flag is kept only when the question ends up with a table name after
            // HandleTableAndGroup; otherwise it is forced to false.
            perg.per_tblfixo = string.IsNullOrWhiteSpace(perg.per_tablename) ? false : tblFixo;

            perg.per_grphide = grpHide;

            perg.per_opmodified = user;
            perg.per_dtmodified = DateTime.Now;

            SaveTranslations(translations, perg, user, db);
            db.SaveChanges();

            SaveAdicional(db, perg, user);

            UpdatePergunta(perg, user, db);

            return perg;
        }

        /// <summary>
        /// Saves a choice question: tipo and layout must be defined enum values and at least one
        /// option is required. The stored options are replaced wholesale by the opcoes list, and
        /// answersTranslations carries translations for those options.
        /// </summary>
        public static frmformularios_perguntas SavePerguntaEscolha(ESDataModel db, int frmID, int? prgID, string pergunta, string explicacao, List<string> translations, short tipo, short layout, string tamanhoCampo, bool obrigatorio, bool visivel, bool isReadonly, string defaultValue, bool inline, bool perginline, bool rgpd, string tableName, bool tblFixo, string groupName, bool grpHide, int? integracao, List<frmformularios_perguntas_respostaspossiveis> opcoes, List<string> answersTranslations, Guid user, ref string errMSG)
        {
            if (string.IsNullOrWhiteSpace(pergunta))
            {
                errMSG = "Tem de preencher a pergunta";
                return null;
            }
            if (!Enum.IsDefined(typeof(FormulariosTiposPergunta), tipo))
            {
                errMSG = "Tem de escolher um tipo de pergunta válido";
                return null;
            }
            if (!Enum.IsDefined(typeof(FormulariosTiposLayout), layout))
            {
                errMSG = "Tem de escolher um tipo de controlo válido";
                return null;
            }
            if (opcoes == null || opcoes.Count < 1)
            {
                errMSG = "Tem de indicar pelo menos 1 opção para a pergunta";
                return null;
            }

            if (obrigatorio)
            {
                if (isReadonly || !visivel)
                {
                    if (string.IsNullOrWhiteSpace(defaultValue))
                    {
                        errMSG = "Se pretende que a pergunta seja obrigatória mas invisível ou somente de leitura, tem de preencher um valor por defeito";
                        return null;
                    }
                }
            }

            List<frmformularios_perguntas> vals = db.frmformularios_perguntas.Where(c => c.per_frmid == frmID).ToList();

            if (vals == null)
            {
                vals = new List<frmformularios_perguntas>();
            }

            var perg = vals.FirstOrDefault(c => c.per_id == prgID);

            // x first holds the next question order for a new question, then is reset to 1 and
            // reused as the option ordinal.
            short x = 0;
            if (perg == null)
            {
                perg = new frmformularios_perguntas
                {
                    per_frmid = frmID,
                    per_status = true,
                    per_opinsert = user,
                    per_dtinsert = DateTime.Now
                };
                try
                {
                    x = vals.Max(c => c.per_ordem);
                }
                catch
                {

                }
                perg.per_ordem = ++x;
                db.frmformularios_perguntas.Add(perg);
                perg.frmformularios_master = db.frmformularios_master.FirstOrDefault(c => c.frm_id == frmID);
            }

            perg.per_pergunta = HttpUtility.UrlDecode(pergunta);
            perg.per_explicacao = HttpUtility.UrlDecode(explicacao);
            perg.per_tipo = tipo;
            perg.per_layout = layout;
            perg.per_mandatorio = obrigatorio;
            perg.per_visivel = visivel;
            perg.per_readonly = isReadonly;
            // The default is cleared here because for choice questions it is stored as the id of
            // the matching option, known only after SaveChanges assigns option ids.
            perg.per_default = null;
            perg.per_inline = inline;
            perg.per_perginline = perginline;
            perg.per_rgpd = rgpd;
            perg.per_tamanhocampo = tamanhoCampo;

            if (!HandleTableAndGroup(db, perg, tableName, groupName, grpHide, ref errMSG, user))
            {
                return null;
            }

            perg.per_tblfixo = string.IsNullOrWhiteSpace(perg.per_tablename) ? false : tblFixo;

            perg.per_grphide = grpHide;

            perg.per_opmodified = user;
            perg.per_dtmodified = DateTime.Now;

            // Options are numbered 1..n in list order. Old translations are removed before the old
            // options, and the new options are then added.
            x = 1;
            // remove all traducoes antes disto
            db.frmformularios_perguntas_repostaspossiveis_traducoes.RemoveRange(perg.frmformularios_perguntas_respostaspossiveis.SelectMany(rp => rp.frmformularios_perguntas_repostaspossiveis_traducoes));
            // remove de todo o lado porque se não a linha não sai da base de dados
            db.frmformularios_perguntas_respostaspossiveis.RemoveRange(perg.frmformularios_perguntas_respostaspossiveis);
            // adiciona as respostas resultatnes
            foreach (frmformularios_perguntas_respostaspossiveis po in opcoes)
            {
                // Option group and text are URL-decoded like the question text, and insert and
                // modify audit fields both get the current user and time.
                po.prp_ordem = x++;
                po.prp_grp = HttpUtility.UrlDecode(po.prp_grp);
                po.prp_opcao = HttpUtility.UrlDecode(po.prp_opcao);
                po.prp_opinsert = user;
                po.prp_dtinsert = DateTime.Now;
                po.prp_opmodified = user;
                po.prp_dtmodified = DateTime.Now;
                // Each option is added both to the question's collection and to the DbSet, so it
                // is tracked as new and linked to the question.
                perg.frmformularios_perguntas_respostaspossiveis.Add(po);
                db.frmformularios_perguntas_respostaspossiveis.Add(po);
            }

            // The options and their translations are passed along so SaveTranslations can attach
            // answer translations to the same options.
            SaveTranslations(translations, perg, user, db, opcoes, answersTranslations);
            db.SaveChanges();
            // Matches the default value to an option text ignoring case. With default "Sim" and
            // options "sim" and "Não", per_default becomes the id of "sim". If several options
            // match, the last one wins. When both texts are null they also match. This assignment
            // happens after SaveChanges, so that call does not include it.
            opcoes.ForEach(op =>
            {
                if (op.prp_opcao?.ToLower() == defaultValue?.ToLower())
                {
                    perg.per_default = op.prp_id.ToString();
                }
            });

            SaveAdicional(db, perg, user);

            UpdatePergunta(perg, user, db);

            // The detail row linked by per_frdid receives the option texts in order, joined by
            // commas, e.g. "A,B,C". That row must exist, as the result of FirstOrDefault is used
            // directly. Like the default above, this change is made after this method's
            // SaveChanges.
            db.spoformularios_detalhe.FirstOrDefault(c => c.frd_id == perg.per_frdid).frd_qryfk
                = String.Join(",", perg.frmformularios_perguntas_respostaspossiveis.OrderBy(c => c.prp_ordem).Select(c => c.prp_opcao).ToArray());

            return perg;
        }

        /// <summary>
        /// Saves a date question with optional absolute bounds (min, max) and relative bounds
        /// (mindiff, maxdiff, each with its unit string). All of them are stored as passed.
        /// </summary>
        public static frmformularios_perguntas SavePerguntaData(ESDataModel db, int frmID, int? prgID, string pergunta, string explicacao, List<string> translations, short tipo, string tamanhoCampo, bool obrigatorio, bool visivel, bool isReadonly, string defaultValue, DateTime? min, DateTime? max, int? mindiff, int? maxdiff, string mindiffunit, string maxdiffunit, bool inline, bool perginline, bool rgpd, string tableName, bool tblFixo, string groupName, bool grpHide, int? integracao, Guid user, ref string errMSG)
        {
            if (string.IsNullOrWhiteSpace(pergunta))
            {
                errMSG = "Tem de preencher a pergunta";
                return null;
            }
            if (!Enum.IsDefined(typeof(FormulariosTiposPergunta), tipo))
            {
                errMSG = "Tem de escolher um tipo de pergunta válido";
                return null;
            }
            // Comparing nullable dates is false when either side is null, so the range check
            // applies only when both bounds are given.
            if (min > max)
            {
                errMSG = "A data mínima tem de ser superior à maxima";
                return null;
            }

            if (obrigatorio)
            {
                if (isReadonly || !visivel)
                {
                    if (string.IsNullOrWhiteSpace(defaultValue))
                    {
                        errMSG = "Se pretende que a pergunta seja obrigatória mas invisível ou somente de leitura, tem de preencher um valor por defeito";
                        return null;
                    }
                }
            }

            List<frmformularios_perguntas> vals = db.frmformularios_perguntas.Where(c => c.per_frmid == frmID).ToList();

            if (vals == null)
            {
                vals = new List<frmformularios_perguntas>();
            }

            var perg = vals.FirstOrDefault(c => c.per_id == prgID);

            if (perg == null)
            {
                perg = new frmformularios_perguntas
                {
                    per_frmid = frmID,
                    per_status = true,
                    per_opinsert = user,
                    per_dtinsert = DateTime.Now
                };
                short ordem = 0;
                try
                {
                    ordem = vals.Max(c => c.per_ordem);
                }
                catch
                {

                }
                perg.per_ordem = ++ordem;
                db.frmformularios_perguntas.Add(perg);
                perg.frmformularios_master = db.frmformularios_master.FirstOrDefault(c => c.frm_id == frmID);
            }

            perg.per_pergunta = HttpUtility.UrlDecode(pergunta);
            perg.per_explicacao = HttpUtility.UrlDecode(explicacao);
            perg.per_tipo = tipo;
            perg.per_mandatorio = obrigatorio;
            perg.per_visivel = visivel;
            perg.per_readonly = isReadonly;
            perg.per_default = defaultValue;
            perg.per_inline = inline;
            perg.per_perginline = perginline;
            perg.per_rgpd = rgpd;
            perg.per_tamanhocampo = tamanhoCampo;
            perg.per_dataminimo = min;
            perg.per_datamaximo = max;
            perg.per_datadifmin = mindiff;
            perg.per_datadifmax = maxdiff;
            perg.per_datadifminunid = mindiffunit;
            perg.per_datadifmaxunid = maxdiffunit;

            if (!HandleTableAndGroup(db, perg, tableName, groupName, grpHide, ref errMSG, user))
            {
                return null;
            }

            perg.per_tblfixo = string.IsNullOrWhiteSpace(perg.per_tablename) ? false : tblFixo;

            perg.per_grphide = grpHide;

            perg.per_opmodified = user;
            perg.per_dtmodified = DateTime.Now;

            SaveTranslations(translations, perg, user, db);
            db.SaveChanges();

            SaveAdicional(db, perg, user);

            UpdatePergunta(perg, user, db);

            return perg;
        }

        /// <summary>
        /// Saves a numeric question: the decimal min and max bounds are stored as passed, next to
        /// the shared text, visibility, default and table or group settings.
        /// </summary>
        public static frmformularios_perguntas SavePerguntaValor(ESDataModel db, int frmID, int? prgID, string pergunta, string explicacao, List<string> translations, short tipo, decimal? min, decimal? max, string tamanhoCampo, bool obrigatorio, bool visivel, bool isReadonly, string defaultValue, bool inline, bool perginline, bool rgpd, string tableName, bool tblFixo, string groupName, bool grpHide, int? integracao, Guid user, ref string errMSG)
        {
            if (string.IsNullOrWhiteSpace(pergunta))
            {
                errMSG = "Tem de preencher a pergunta";
                return null;
            }
            if (!Enum.IsDefined(typeof(FormulariosTiposPergunta), tipo))
            {
                errMSG = "Tem de escolher um tipo de pergunta válido";
                return null;
            }

            // Same rule as the other question kinds: a mandatory question that is read-only or
            // hidden needs a non-blank default value.
            if (obrigatorio)
            {
                if (isReadonly || !visivel)
                {
                    if (string.IsNullOrWhiteSpace(defaultValue))
                    {
                        errMSG = "Se pretende que a pergunta seja obrigatória mas invisível ou somente de leitura, tem de preencher um valor por defeito";
                        return null;
                    }
                }
            }

            List<frmformularios_perguntas> vals = db.frmformularios_perguntas.Where(c => c.per_frmid == frmID).ToList();

            if (vals == null)
            {
                vals = new List<frmformularios_perguntas>();
            }

            var perg = vals.FirstOrDefault(c => c.per_id == prgID);

            if (perg == null)
            {
                perg = new frmformularios_perguntas
                {
                    per_frmid = frmID,
                    per_status = true,
                    per_opinsert = user,
                    per_dtinsert = DateTime.Now
                };
                short ordem = 0;
                try
                {
                    ordem = vals.Max(c => c.per_ordem);
                }
                catch
                {

                }
                perg.per_ordem = ++ordem;
                db.frmformularios_perguntas.Add(perg);
                perg.frmformularios_master = db.frmformularios_master.FirstOrDefault(c => c.frm_id == frmID);
            }

            perg.per_pergunta = HttpUtility.UrlDecode(pergunta);
            perg.per_explicacao = HttpUtility.UrlDecode(explicacao);
            perg.per_tipo = tipo;
            perg.per_mandatorio = obrigatorio;
            perg.per_visivel = visivel;
            perg.per_readonly = isReadonly;
            perg.per_default = defaultValue;
            perg.per_inline = inline;
            perg.per_perginline = perginline;
            perg.per_rgpd = rgpd;
            perg.per_minimo = min;
            perg.per_maximo = max;
            perg.per_tamanhocampo = tamanhoCampo;

            if (!HandleTableAndGroup(db, perg, tableName, groupName, grpHide, ref errMSG, user))
            {
                return null;
            }

            // As with text questions, tblFixo only sticks when HandleTableAndGroup left a table
            // name on the question.
            perg.per_tblfixo = string.IsNullOrWhiteSpace(perg.per_tablename) ? false : tblFixo;

            perg.per_grphide = grpHide;

            perg.per_opmodified = user;
            perg.per_dtmodified = DateTime.Now;

            SaveTranslations(translations, perg, user, db);
            db.SaveChanges();

            SaveAdicional(db, perg, user);

            UpdatePergunta(perg, user, db);

            return perg;
        }
    }
}
