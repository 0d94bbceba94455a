/*
 * Reads form definitions and questions from the database through `this.db` and copies them into
 * contract models. `GetForm` loads a form's master row and then builds its questions, the
 * individual's answers and the queries in a fixed order, because each later step uses what the
 * earlier step put on the model. `GetFormDetails` and `GetFormQuestions` run filtered, no-tracking
 * queries and copy each row field by field into DTOs. In their filters a null input value means
 * that column is not filtered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;

using ESPORT.Contracts;
using ESPORT.DataModel;

namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager : BaseManager
    {
        /// <summary>
        /// Builds the complete model for one form. `input` and `input.FrmId` are required; `indId`
        /// may be null and is passed through unchanged.
        /// </summary>
        public FormModel GetForm(FormsInputParameters input, Guid? indId)
        {
            // A null `input` and a null `FrmId` both raise the same plain `Exception` with this
            // message, so callers cannot tell the two cases apart.
            if(input == null || input.FrmId == null) { throw new Exception("FrmId is null"); }

            int frmId = input.FrmId.Value;

            FormModel model = new FormModel()
                                 {
                                     Id = frmId,
                                     IndId = indId
                                 };

            // `SingleOrDefault` returns null when no master row has this id and throws when more
            // than one does. A null `frmTable` is handed to the helpers below without any check.
            // `AsNoTracking` means the context does not track the loaded entity.
            frmformularios_master frmTable = this.db.frmformularios_master.AsNoTracking().SingleOrDefault(c => c.frm_id == frmId);
            model.DynamicFormQuestions = ConvertMasterToTableData(frmTable);

            // Runs after the questions are assigned, and receives the model with `Id` and `IndId`
            // already set, so these are available to the answer lookup.
            model.DynamicFormAnswers = GetIndAnswers(frmTable, model, indId );

            model.DynamicFormQueries = GetQueries( model.DynamicFormQuestions );

            return model;
        }

        /// <summary>
        /// `input` must not be null, since its filter fields are read when the query runs. Each
        /// null filter matches every row. For example, `FrmId` 5, `Visible` null and `Initial` true
        /// return the detail rows of form 5 that are marked initial, whatever their visibility.
        /// </summary>
        public List<FormDetails> GetFormDetails(FormsInputParameters input)
        {
            List<FormDetails> response = new List<FormDetails>();

            var items = db.spoformularios_detalhe.AsNoTracking()
                                                .Where(d => (input.FrmId == null || input.FrmId == d.frd_frmid) &&
                                                            (input.Visible == null || input.Visible == d.frd_visivel) &&
                                                            (input.Initial == null || input.Initial == d.frd_inicial));

            // `Where` returns a query object rather than null. `Any()` sends its own existence
            // query, and the `foreach` then runs the full query. When nothing matches, the method
            // returns an empty list, not null.
            if (items != null && items.Any())
            {
                foreach (var item in items)
                {
                    // Copies every column one to one. `FormPage` is set only when the row has a
                    // linked page record; otherwise it is null.
                    response.Add(new FormDetails()
                    {
                        frd_id = item.frd_id,
                        frd_frmid = item.frd_frmid,
                        frd_npagina = item.frd_npagina,
                        frd_ordem = item.frd_ordem,
                        frd_inicial = item.frd_inicial,
                        frd_pk = item.frd_pk,
                        frd_labelcampo = item.frd_labelcampo,
                        frd_nomecampo = item.frd_nomecampo,
                        frd_hintcampo = item.frd_hintcampo,
                        frd_tipocampo = item.frd_tipocampo,
                        frd_qryfk = item.frd_qryfk,
                        frd_especial = item.frd_especial,
                        frd_visivel = item.frd_visivel,
                        frd_readonly = item.frd_readonly,
                        frd_mandatorio = item.frd_mandatorio,
                        frd_tamanhomaximo = item.frd_tamanhomaximo,
                        frd_maximovisivel = item.frd_maximovisivel,
                        frd_casasdecimais = item.frd_casasdecimais,
                        frd_minimo = item.frd_minimo,
                        frd_maximo = item.frd_maximo,
                        frd_mascara = item.frd_mascara,
                        frd_msgcampovazio = item.frd_msgcampovazio,
                        frd_default = item.frd_default,
                        frd_selfservice = item.frd_selfservice,
                        frd_anonimizar = item.frd_anonimizar,
                        frd_dtinsert = item.frd_dtinsert,
                        frd_dtmodified = item.frd_dtmodified,
                        FormPage = item.spoformularios_paginas != null ? new FormPages()
                        {
                            frp_id = item.spoformularios_paginas.frp_id,
                            frp_frmid = item.spoformularios_paginas.frp_frmid,
                            frp_npagina = item.spoformularios_paginas.frp_npagina,
                            frp_nomepagina = item.spoformularios_paginas.frp_nomepagina,
                            frp_dtinsert = item.spoformularios_paginas.frp_dtinsert,
                            frp_dtmodified = item.spoformularios_paginas.frp_dtmodified
                        } : null
                    });
                }
            }

            return response;
        }

        /// <summary>
        /// Returns only active questions (`per_status` true). A null `id` matches all ids, and an
        /// empty `Types` list matches all types. `HasDefaultValue` has three states: null applies
        /// no filter, true keeps questions with a non-empty `per_default`, and false keeps those
        /// whose default is null or empty.
        /// </summary>
        public List<FormQuestions> GetFormQuestions(int? id, FormsInputParameters input)
        {
            List<FormQuestions> response = new List<FormQuestions>();

            // Must run before the query, because the filter calls `input.Types.Any()` and
            // `Contains` on this list. The caller's `input` object is changed as a side effect.
            if (input.Types == null) { input.Types = new List<int>(); }

            var items = this.db.frmformularios_perguntas.AsNoTracking().Where( p => (id == null || id == p.per_id) &&
                                                                                    (p.per_status == true) &&
                                                                                    (!input.Types.Any() || input.Types.Contains(p.per_tipo)) &&
                                                                                    (input.FrmId == null || p.per_frmid == input.FrmId) &&
                                                                                    (input.HasDefaultValue == null || (input.HasDefaultValue == true && !String.IsNullOrEmpty(p.per_default)) || (input.HasDefaultValue == false && String.IsNullOrEmpty(p.per_default))));

            // As in `GetFormDetails`, `Any()` and the `foreach` each query the database. An empty
            // match gives an empty list.
            if (items != null && items.Any())
            {
                // The question text, the explanation, and each option's text and explanation turn
                // line breaks into `<br />`. `"\r\n"` is replaced first so a Windows break yields
                // one tag. For example, `"a\r\nb"` becomes `"a<br />b"`, whereas replacing `"\n"`
                // first would leave `"a\r<br />b"` and then two tags. Translation texts are copied
                // unchanged.
                foreach (var item in items)
                {
                    // Nullable flags default to false and the line count defaults to 1. Each date
                    // limit description is the fixed date as dd/MM/yyyy when one is set. Otherwise
                    // it is "Sem limite" when no relative offset exists. Failing both, it is the
                    // offset with a unit word: `"d"` gives days, `"M"` months and any other unit
                    // years, singular when the offset is 1. For example, offset 3 with unit `"M"`
                    // gives "3 meses da data atual".
                    response.Add(new FormQuestions()
                    {
                        per_dtinsert = item.per_dtinsert,
                        per_dtmodified = item.per_dtmodified,
                        per_explicacao = item.per_explicacao != null ? item.per_explicacao.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />") : item.per_explicacao,
                        per_frmid = item.per_frmid,
                        per_grp = item.per_grp,
                        per_grphide = item.per_grphide,
                        per_id = item.per_id,
                        per_intervalovalores = item.per_intervalovalores,
                        per_layout = item.per_layout,
                        per_mandatorio = item.per_mandatorio ?? false,
                        per_maxfilesize = item.per_maxfilesize,
                        per_maximo = item.per_maximo,
                        per_minimo = item.per_minimo,
                        per_numlinhas = item.per_numlinhas ?? 1,
                        per_opinsert = item.per_opinsert,
                        per_opmodified = item.per_opmodified,
                        per_ordem = item.per_ordem,
                        per_pergunta = item.per_pergunta != null ? item.per_pergunta.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />") : item.per_pergunta,
                        per_status = item.per_status,
                        per_tablename = item.per_tablename,
                        per_tipo = item.per_tipo,
                        tipoEnum = item.tipoEnum,
                        layoutEnum = item.layoutEnum,
                        per_frdid = item.per_frdid,
                        per_qry = item.per_qry,
                        per_tblfixo = item.per_tblfixo,
                        per_uploadmultiplo = item.per_uploadmultiplo ?? false,
                        per_preencheautom = item.per_preencheautom ?? false,
                        per_uploadimagens = item.per_uploadimagens ?? false,
                        per_uploadpdf = item.per_uploadpdf ?? false,
                        tipoDesc = item.tipoDesc,
                        layoutDesc = item.layoutDesc,
                        maxSizeDesc = item.maxSizeDesc,
                        per_tamanhocampo = item.per_tamanhocampo,
                        per_validatefunction = item.per_validatefunction,
                        per_regex = item.per_regex,
                        per_qryid = item.per_qryid,
                        per_rgpd = item.per_rgpd,
                        per_inline = item.per_inline,
                        per_perginline = item.per_perginline,
                        per_dataminimo = item.per_dataminimo,
                        per_datamaximo = item.per_datamaximo,
                        optionsDesc = item.optionsDesc,
                        tipo_layoutDesc = item.tipo_layoutDesc,
                        per_dataminimoDesc = (item.per_dataminimo == null ? (item.per_datadifmin == null ? "Sem limite" : ((item.per_datadifmin.ToString()) + (item.per_datadifminunid == "d" ? (item.per_datadifmin == 1 ? " dia" : " dias") : (item.per_datadifminunid == "M" ? (item.per_datadifmin == 1 ? " mês" : " meses") : (item.per_datadifmin == 1 ? " ano" : " anos"))) + " da data atual")) : ((DateTime)item.per_dataminimo).ToString("dd/MM/yyyy")),
                        per_datamaximoDesc = (item.per_datamaximo == null ? (item.per_datadifmax == null ? "Sem limite" : ((item.per_datadifmax.ToString()) + (item.per_datadifmaxunid == "d" ? (item.per_datadifmax == 1 ? " dia" : " dias") : (item.per_datadifmaxunid == "M" ? (item.per_datadifmax == 1 ? " mês" : " meses") : (item.per_datadifmax == 1 ? " ano" : " anos"))) + " da data atual")) : ((DateTime)item.per_datamaximo).ToString("dd/MM/yyyy")),
                        per_datadifmin = item.per_datadifmin,
                        per_datadifmax = item.per_datadifmax,
                        per_datadifminunid = item.per_datadifminunid,
                        per_datadifmaxunid = item.per_datadifmaxunid,
                        per_visivel = item.per_visivel,
                        per_readonly = item.per_readonly,
                        per_default = item.per_default,
                        Translations = item.frmformularios_perguntas_traducoes.Select( t => new FormQuestionsTranslations() {
                            ptr_id  = t.ptr_id,
                            ptr_perid  = t.ptr_perid,
                            ptr_paisid  = t.ptr_paisid,
                            ptr_pergunta  = t.ptr_pergunta,
                            ptr_explicacao  = t.ptr_explicacao,
                            ptr_opinsert  = t.ptr_opinsert,
                            ptr_dtinsert  = t.ptr_dtinsert,
                            ptr_opmodified = t.ptr_opmodified,
                            ptr_dtmodified = t.ptr_dtmodified
                        }).ToList(),
                        opcoes = item.frmformularios_perguntas_respostaspossiveis.Select( o => new FormQuestionsOptions() {
                            prp_dtinsert  = o.prp_dtinsert,
                            prp_dtmodified = o.prp_dtmodified,
                            prp_explicacao = o.prp_explicacao != null ? o.prp_explicacao.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />") : o.prp_explicacao,
                            prp_grp = o.prp_grp,
                            prp_id = o.prp_id,
                            prp_opcao = o.prp_opcao != null ? o.prp_opcao.Replace("\r\n", "<br />").Replace("\n", "<br />").Replace("\r", "<br />") : o.prp_opcao,
                            prp_opinsert = o.prp_opinsert,
                            prp_opmodified = o.prp_opmodified,
                            prp_ordem = o.prp_ordem,
                            prp_perid = o.prp_perid,
                            Translations = o.frmformularios_perguntas_repostaspossiveis_traducoes.Select( t => new FormQuestionsOptionsTranslations() { 
                                pot_id  = t.pot_id,
                                pot_prpid  = t.pot_prpid,
                                pot_paisid  = t.pot_paisid,
                                pot_opcao  = t.pot_opcao,
                                pot_explicacao  = t.pot_explicacao,
                                pot_opinsert  = t.pot_opinsert,
                                pot_dtinsert  = t.pot_dtinsert,
                                pot_opmodified = t.pot_opmodified,
                                pot_dtmodified = t.pot_dtmodified
                            }).ToList()
                        }).ToList()
                    });
                }
            }

            // Each question carries its translations and its possible answer options, and each
            // option carries its own translations, all read from the entity's navigation
            // collections.
            return response;
        }
    }
}
