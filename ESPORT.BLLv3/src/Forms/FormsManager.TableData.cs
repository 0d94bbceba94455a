/*
 * Copies a form master record and its active questions into contract objects. The single static
 * method walks the master's questions and keeps only the active ones. For each, it copies the
 * question's translations, possible answers and the answers' translations into new contract
 * objects, so callers get materialized lists rather than data-model entities. Along the way it
 * turns line breaks in question and option text into HTML break tags. It also fills defaults for
 * nullable flags and builds readable Portuguese descriptions of date limits.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using ESPORT.Attributes;
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Utils.Extensions;
using ESPORT.COM;
using Shared.SSO.SSOInterfaces;
using Shared.Pagamentos.HiPay;
using eComBox;

namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager: BaseManager
    {

        #region BUILD 

        /// <summary>
        /// Builds the whole result in memory with ToList at every level, so each question's
        /// Translations and opcoes lists are independent of the source entities. Only questions
        /// with per_status true are kept. Options and translations are copied without any status
        /// filter. Nothing is sorted by per_ordem or prp_ordem, so order follows the navigation
        /// collections. Nullable flags for mandatory, multiple upload, autofill, image upload and
        /// PDF upload fall back to false, and per_numlinhas falls back to 1. Translation texts are
        /// copied as they are, without line-break conversion.
        /// </summary>
        public static List<Contracts.FormQuestions> ConvertMasterToTableData(frmformularios_master mast)
        {

            // Line breaks are replaced in the order \r\n, then \n, then \r, so a Windows break
            // becomes one tag: "a\r\nb" gives "a<br />b", while replacing \n first would give
            // "a\r<br />b" and then two tags. Null text stays null. A date-limit description shows
            // the fixed date as dd/MM/yyyy when one is set. Otherwise a missing difference gives
            // "Sem limite"; a present one gives the count plus a unit, where "d" means days, "M"
            // months and any other unit years, singular only for 1. For example, per_datadifmin 3
            // with unit "M" gives "3 meses da data atual".
            return mast.frmformularios_perguntas.Where(c => c.per_status).Select(c => new Contracts.FormQuestions()
            {
                per_dtinsert = c.per_dtinsert,
                per_dtmodified = c.per_dtmodified,
                per_explicacao = c.per_explicacao?.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />")?? (string)null,
                per_frmid = c.per_frmid,
                per_grp = c.per_grp,
                per_grphide = c.per_grphide,
                per_id = c.per_id,
                per_intervalovalores = c.per_intervalovalores,
                per_layout = c.per_layout,
                per_mandatorio = c.per_mandatorio ?? false,
                per_maxfilesize = c.per_maxfilesize,
                per_maximo = c.per_maximo,
                per_minimo = c.per_minimo,
                per_numlinhas = c.per_numlinhas ?? (short)1,
                per_opinsert = c.per_opinsert,
                per_opmodified = c.per_opmodified,
                per_ordem = c.per_ordem,
                per_pergunta = c.per_pergunta?.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />")?? (string)null,
                per_status = c.per_status,
                per_tablename = c.per_tablename,
                per_tipo = c.per_tipo,
                tipoEnum = c.tipoEnum,
                layoutEnum = c.layoutEnum,
                per_frdid = c.per_frdid,
                per_qry = c.per_qry,
                per_tblfixo = c.per_tblfixo,
                per_uploadmultiplo = c.per_uploadmultiplo ?? false,
                per_preencheautom = c.per_preencheautom ?? false,
                per_uploadimagens = c.per_uploadimagens ?? false,
                per_uploadpdf = c.per_uploadpdf ?? false,
                tipoDesc = c.tipoDesc,
                layoutDesc = c.layoutDesc,
                maxSizeDesc = c.maxSizeDesc,
                per_tamanhocampo = c.per_tamanhocampo,
                per_validatefunction = c.per_validatefunction,
                per_regex = c.per_regex,
                per_qryid = c.per_qryid,
                per_rgpd = c.per_rgpd,
                per_inline = c.per_inline,
                per_perginline = c.per_perginline,
                per_dataminimo = c.per_dataminimo,
                per_datamaximo = c.per_datamaximo,
                optionsDesc = c.optionsDesc,
                tipo_layoutDesc = c.tipo_layoutDesc,
                per_dataminimoDesc = c.per_dataminimo.HasValue ? c.per_dataminimo.Value.ToString("dd/MM/yyyy") :
                                               (c.per_datadifmin == null ? "Sem limite" :
                                                ((c.per_datadifmin.ToString()) + (((c.per_datadifminunid == "d") ? (c.per_datadifmin == 1 ? " dia" : " dias") : ((c.per_datadifminunid == "M") ? (c.per_datadifmin == 1 ? " mês" : " meses") :
                                                                             (c.per_datadifmin == 1 ? " ano" : " anos"))) + " da data atual"))),
                per_datamaximoDesc = c.per_datamaximo.HasValue ? c.per_datamaximo.Value.ToString("dd/MM/yyyy") :
                                               (c.per_datadifmax == null ? "Sem limite" :
                                                ((c.per_datadifmax.ToString()) + (((c.per_datadifmaxunid == "d") ? (c.per_datadifmax == 1 ? " dia" : " dias") : ((c.per_datadifmaxunid == "M") ? (c.per_datadifmax == 1 ? " mês" : " meses") :
                                                                             (c.per_datadifmax == 1 ? " ano" : " anos"))) + " da data atual"))),
                per_datadifmin = c.per_datadifmin,
                per_datadifmax = c.per_datadifmax,
                per_datadifminunid = c.per_datadifminunid,
                per_datadifmaxunid = c.per_datadifmaxunid,
                per_visivel = c.per_visivel,
                per_readonly = c.per_readonly,
                per_default = c.per_default,
                Translations = c.frmformularios_perguntas_traducoes.Select(t => new FormQuestionsTranslations()
                {
                    ptr_id = t.ptr_id,
                    ptr_perid = t.ptr_perid,
                    ptr_paisid = t.ptr_paisid,
                    ptr_pergunta = t.ptr_pergunta,
                    ptr_explicacao = t.ptr_explicacao,
                    ptr_opinsert = t.ptr_opinsert,
                    ptr_dtinsert = t.ptr_dtinsert,
                    ptr_opmodified = t.ptr_opmodified,
                    ptr_dtmodified = t.ptr_dtmodified
                }).ToList(),
                opcoes = c.frmformularios_perguntas_respostaspossiveis.Select(o => new FormQuestionsOptions()
                {
                    prp_dtinsert = o.prp_dtinsert,
                    prp_dtmodified = o.prp_dtmodified,
                    prp_explicacao = o.prp_explicacao?.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />"),
                    prp_grp = o.prp_grp,
                    prp_id = o.prp_id,
                    prp_opcao = o.prp_opcao?.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />"),
                    prp_opinsert = o.prp_opinsert,
                    prp_opmodified = o.prp_opmodified,
                    prp_ordem = o.prp_ordem,
                    prp_perid = o.prp_perid,
                    Translations = o.frmformularios_perguntas_repostaspossiveis_traducoes.Select(t => new FormQuestionsOptionsTranslations()
                    {
                        pot_id = t.pot_id,
                        pot_prpid = t.pot_prpid,
                        pot_paisid = t.pot_paisid,
                        pot_opcao = t.pot_opcao,
                        pot_explicacao = t.pot_explicacao,
                        pot_opinsert = t.pot_opinsert,
                        pot_dtinsert = t.pot_dtinsert,
                        pot_opmodified = t.pot_opmodified,
                        pot_dtmodified = t.pot_dtmodified
                    }).ToList()
                }).ToList()
            }).ToList();
        }

        #endregion
    }
}
