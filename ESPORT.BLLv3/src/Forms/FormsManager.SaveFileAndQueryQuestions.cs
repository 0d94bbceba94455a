/*
 * Creates or updates question rows of a form: a file-upload question, a question whose options
 * come from a named query, and a batch of predefined CC questions with built-in validation
 * settings. The two single-question methods check their inputs, return null with a message in
 * errMSG on the first failed check, then load the form's questions and either reuse the one
 * matching prgID or append a new one after the highest order. They then copy the fields, run
 * HandleTableAndGroup and SaveTranslations, call SaveChanges, and finally call SaveAdicional and
 * UpdatePergunta. The batch method rejects types already on the form, numbers the new questions
 * consecutively and saves once after all of them are added.
 */
using ESPORT.BLL;
using ESPORT.DataModel;
using ESPORT.Enums;
using eCom.Interfaces;
using ESPORT.BLLv3.Forms;
using Shared.Utils.Extensions;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager : BaseManager
    {
        /// <summary>
        /// Returns the saved question, or null with errMSG set. A null prgID, or an id that is not
        /// among this form's questions, creates a new question instead of editing one.
        /// </summary>
        public static frmformularios_perguntas SavePerguntaFicheiro(ESDataModel db, int frmID, int? prgID, string pergunta, string explicacao, List<string> translations, bool multiple, int? maxsize, bool uploadImg, bool uploadPDF, string tamanhoCampo, bool obrigatorio, bool visivel, bool isReadonly, string defaultValue,
                                                                    bool inline, bool perginline, bool rgpd, string tableName, bool tblFixo, string groupName, bool grpHide, int? integracao, Guid user, ref string errMSG)
        {
            if (string.IsNullOrWhiteSpace(pergunta))
            {
                errMSG = "Tem de preencher a pergunta";
                return null;
            }
            if (!maxsize.HasValue)
            {
                errMSG = "Tem de indicar um tamanho máximo por ficheiro";
                return null;
            }
            // A mandatory question the user cannot see or edit can only be answered by its
            // default. For example, obrigatorio=true, visivel=false and an empty defaultValue is
            // rejected.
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

            // Only this form's questions are searched, so a prgID that belongs to another form
            // leads to a new question rather than changing that form.
            var lstPerguntas = db.frmformularios_perguntas.Where(c => c.per_frmid == frmID).ToList();
            if (lstPerguntas == null)
                lstPerguntas = new List<frmformularios_perguntas>();
            var perg = lstPerguntas.FirstOrDefault(c => c.per_id == prgID);
            if (perg == null)
            {
                perg = new frmformularios_perguntas() { per_frmid = frmID, per_status = true, per_opinsert = user, per_dtinsert = DateTime.Now };
                short ordem = 0;
                // Max throws on an empty list, and the empty catch leaves ordem at 0, so a form's
                // first question gets order 1. With existing orders 1, 2 and 5, the new question
                // gets 6.
                try
                {
                    ordem = lstPerguntas.Max(c => c.per_ordem);
                }
                catch
                {
                }
                perg.per_ordem = ++ordem;
                db.frmformularios_perguntas.Add(perg);
                perg.frmformularios_master = db.frmformularios_master.FirstOrDefault(c => c.frm_id == frmID);
            }

            // Question and explanation arrive URL-encoded and are stored decoded, for example
            // "Nome%20completo" becomes "Nome completo", and a '+' becomes a space.
            perg.per_pergunta = HttpUtility.UrlDecode(pergunta);
            perg.per_explicacao = HttpUtility.UrlDecode(explicacao);
            // The type is always Ficheiros, whatever the question was before, so editing through
            // this method turns any question into a file question.
            perg.per_tipo = (int)FormulariosTiposPergunta.Ficheiros;
            perg.per_mandatorio = obrigatorio;
            perg.per_visivel = visivel;
            perg.per_readonly = isReadonly;
            perg.per_default = defaultValue;
            perg.per_inline = inline;
            perg.per_perginline = perginline;
            perg.per_rgpd = rgpd;
            perg.per_uploadmultiplo = multiple;
            perg.per_maxfilesize = maxsize;
            perg.per_uploadimagens = uploadImg;
            perg.per_uploadpdf = uploadPDF;
            perg.per_tamanhocampo = tamanhoCampo;
            // On failure the method returns null before SaveChanges is called here; errMSG carries
            // the message set by HandleTableAndGroup.
            if (!HandleTableAndGroup(db, perg, tableName, groupName, grpHide, ref errMSG, user))
            {
                return null;
            }

            // per_tablename is read after HandleTableAndGroup has run, so the fixed-table flag
            // follows the table the question ends up in, and it is forced to false when there is
            // none.
            perg.per_tblfixo = string.IsNullOrWhiteSpace(perg.per_tablename) ? false : tblFixo;
            perg.per_grphide = grpHide;

            perg.per_opmodified = user;
            perg.per_dtmodified = DateTime.Now;

            // Runs before SaveChanges, so anything it records on the same context is written in
            // that one save.
            SaveTranslations(translations, perg, user, db);

            db.SaveChanges();

            // SaveAdicional and UpdatePergunta run after the save, so a new question already holds
            // the values the database set on insert when they see it.
            SaveAdicional(db, perg, user);

            UpdatePergunta(perg, user, db);

            return perg;
        }

        /// <summary>
        /// Same create-or-update flow as SavePerguntaFicheiro, but the caller picks the type and
        /// layout, and the question is marked as query-backed with queryID as its source.
        /// </summary>
        public static frmformularios_perguntas SavePerguntaBD(ESDataModel db, int frmID, int? prgID, string pergunta, string explicacao, List<string> translations, short tipo, short layout, string queryID, string tamanhoCampo, bool obrigatorio, bool visivel, bool isReadonly, string defaultValue,
                                                                    bool inline, bool perginline, bool rgpd, string tableName, bool tblFixo, string groupName, bool grpHide, int? integracao, Guid user, ref string errMSG)
        {
            if (string.IsNullOrWhiteSpace(pergunta))
            {
                errMSG = "Tem de preencher a pergunta";
                return null;
            }
            // Both tipo and layout must be declared values of their enums; any other number is
            // rejected before the database is touched.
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
            if (string.IsNullOrWhiteSpace(queryID))
            {
                errMSG = "Tem de selecionar a origem do campo";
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

            var lstPerguntas = db.frmformularios_perguntas.Where(c => c.per_frmid == frmID).ToList();
            if (lstPerguntas == null)
                lstPerguntas = new List<frmformularios_perguntas>();
            var perg = lstPerguntas.FirstOrDefault(c => c.per_id == prgID);
            // Only a new question uses ordem; an edited question keeps its existing order.
            short ordem = 0;
            if (perg == null)
            {
                perg = new frmformularios_perguntas() { per_frmid = frmID, per_status = true, per_opinsert = user, per_dtinsert = DateTime.Now };

                try
                {
                    ordem = lstPerguntas.Max(c => c.per_ordem);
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
            perg.per_layout = layout;
            perg.per_mandatorio = obrigatorio;
            perg.per_visivel = visivel;
            perg.per_readonly = isReadonly;
            perg.per_default = defaultValue;
            perg.per_inline = inline;
            perg.per_perginline = perginline;
            perg.per_rgpd = rgpd;
            perg.per_tamanhocampo = tamanhoCampo;
            // per_qry is set to true on every save through this method, so the question always
            // ends up query-backed.
            perg.per_qry = true;
            perg.per_qryid = queryID;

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

            // Reads per_frdid after UpdatePergunta and copies the chosen query's qry_qryfk_esport
            // onto that detail row. Both lookups need to find a row, because FirstOrDefault
            // returns null when there is no match.
            db.spoformularios_detalhe.FirstOrDefault(c => c.frd_id == perg.per_frdid).frd_qryfk = db.frmformularios_queries.FirstOrDefault(c => c.qry_id == perg.per_qryid).qry_qryfk_esport;

            return perg;
        }

        /// <summary>
        /// Adds one predefined question for each entry of tiposIDs and returns the form's master
        /// row, or null with errMSG set if any requested type is already on the form.
        /// </summary>
        public static frmformularios_master SavePerguntasCC(ESDataModel db, int frmID, List<frmformularios_perguntas> tiposIDs, Guid user, ref string errMSG)
        {
            // This lookup needs the form to exist, because master is used without a null check.
            var master = db.frmformularios_master.FirstOrDefault(c => c.frm_id == frmID);
            // Only types 100 to 149 are checked, for example an existing 105 against a requested
            // 105. The master's collection is used, so questions already loaded or added on this
            // context are seen.
            var lstPerguntas = master.frmformularios_perguntas.Where(c => c.per_frmid == frmID && c.per_tipo >= 100 && c.per_tipo < 150).ToList();
            if (lstPerguntas == null)
                lstPerguntas = new List<frmformularios_perguntas>();

            // One clash rejects the whole batch before anything is added. Types repeated inside
            // tiposIDs are not compared with each other.
            if (lstPerguntas.Any(c => tiposIDs.Any(t => t.per_tipo == c.per_tipo)))
            {
                errMSG = "Já existe uma pergunta de um dos tipos adicionados";
                return null;
            }

            // Order starts from the highest order of all the form's questions, not only CC ones.
            // With a maximum of 4 and three new types, the new questions get 5, 6 and 7. An empty
            // form starts at 1.
            short ordem = 0;
            try
            {
                ordem = master.frmformularios_perguntas.Max(c => c.per_ordem);
            }
            catch
            {
            }

            frmformularios_perguntas perg = null;

            foreach (var tip in tiposIDs)
            {
                // These defaults stay null for any type the switch below does not list, so such a
                // question gets no extra validation.
                string regEx = null;
                string validateFunction = null;
                int? maxFileSize = null;
                int? maxLength = null;
                bool? uploadImg = null;

                int? difMin = null;
                int? difMax = null;
                string difMinUnit = null;
                string difMaxUnit = null;
                bool? isQuery = null;
                string queryID = null;
                short? layout = null;
              
                // Each case fills only the settings that apply to that type: a maximum length, a
                // regex, a named validation function, a query source with its layout, a file
                // limit, or a date-difference bound.
                switch (tip.tipoEnum)
                {
                    case FormulariosTiposPergunta.X_CC_Localidade_Concelho:
                    case FormulariosTiposPergunta.X_CC_Localidade_Cidade:
                    case FormulariosTiposPergunta.X_CC_Morada_Linha_1:
                    case FormulariosTiposPergunta.X_CC_Morada_Linha_2:
                    case FormulariosTiposPergunta.X_CC_Profissao:
                    case FormulariosTiposPergunta.X_CC_Referência_de_Notas:
                        maxLength = 80;
                        break;
                    case FormulariosTiposPergunta.X_CC_DadosGerais_NIF:
                        validateFunction = "validaNIFIndividual";
                        break;
                    case FormulariosTiposPergunta.X_CC_Localidade_Pais:
                        queryID = "Países";
                        isQuery = true;
                        layout = (int)FormulariosTiposLayout.Combo;
                        break;
                    case FormulariosTiposPergunta.X_CC_Foto_do_Titular:
                        // 307200 is 300 × 1024, and only images may be uploaded for this question.
                        maxFileSize = 307200;
                        uploadImg = true;
                        break;
                    case FormulariosTiposPergunta.X_CC_DadosGerais_Email:
                    case FormulariosTiposPergunta.X_CC_DadosGerais_Email_Secundario:
                        regEx = @"([\w-\.]+)@((?:[\w]+[\.|\-])+)([a-zA-Z]{2,4})";
                        maxLength = 80;
                        break;

                    case FormulariosTiposPergunta.X_CC_DadosGerais_Telefone:
                    case FormulariosTiposPergunta.X_CC_DadosGerais_Telemovel:
                    case FormulariosTiposPergunta.X_CC_Entrega_Telemovel:
                        // "(351)912345678" matches the first branch, which needs exactly nine
                        // digits after (351). Other three-digit codes in brackets, from which the
                        // second branch leaves out 351, allow 1 to 12 digits.
                        regEx = @"^([(]351[)][0-9]{9})|([(](([0-24-9][0-9]{2})|(3[0-46-9][2-9])|(35[02-9]))[)][0-9]{1,12})$";
                        maxLength = 80;
                        break;
                    case FormulariosTiposPergunta.X_CC_Localidade_Código_Postal:
                        queryID = "Códigos Postais";
                        isQuery = true;
                        layout = (int)FormulariosTiposLayout.AutoComplete;
                        break;

                    // Sets a maximum difference of 0 in unit "d"; Dados_Bancários_Validade below
                    // sets a minimum instead.
                    case FormulariosTiposPergunta.X_CC_Validade_Atualizada:
                        difMax = 0;
                        difMaxUnit = "d";
                        break;
                    case FormulariosTiposPergunta.X_CC_Dados_Pessoais_Género:
                        queryID = "Género";
                        isQuery = true;
                        layout = (int)FormulariosTiposLayout.Radio;
                        break;
                    case FormulariosTiposPergunta.X_CC_Dados_Pessoais_Estado_Civil:
                        queryID = "Estado Civil";
                        isQuery = true;
                        layout = (int)FormulariosTiposLayout.Combo;
                        break;
                    case FormulariosTiposPergunta.X_CC_Dados_Pessoais_Tipo_Documento:
                        queryID = "Tipo de Documento";
                        isQuery = true;
                        layout = (int)FormulariosTiposLayout.Combo;
                        break;
                    case FormulariosTiposPergunta.X_CC_Dados_Pessoais_Número_Documento:
                        maxLength = 20;
                        break;
                    case FormulariosTiposPergunta.X_CC_Habilitações_Literárias:
                        queryID = "Habilitações Literárias";
                        isQuery = true;
                        layout = (int)FormulariosTiposLayout.Combo;
                        break;
                    case FormulariosTiposPergunta.X_CC_Dados_Bancários_IBAN:
                        validateFunction = "validaIBAN";
                        break;
                    case FormulariosTiposPergunta.X_CC_Dados_Bancários_Validade:
                        difMin = 0;
                        difMinUnit = "d";
                        break;
                    // These three types are marked as query-backed with a combo layout but get no
                    // queryID, so per_qryid stays null.
                    case FormulariosTiposPergunta.X_CC_Dados_Bancários_Banco:
                    case FormulariosTiposPergunta.X_CC_Dados_Bancários_País:
                    case FormulariosTiposPergunta.X_CC_Endereço_Contacto_País:
                        isQuery = true;
                        layout = (int)FormulariosTiposLayout.Combo;
                        break;
                }
                // The question text is the enum description of the type. From each entry only
                // per_tipo and per_preencheautom are copied, and tipoEnum chooses the case above.
                var newp = new frmformularios_perguntas() { per_frmid = frmID, per_status = true, per_pergunta = EnumExtensions.GetEnumDescription((FormulariosTiposPergunta)tip.per_tipo), per_tipo = tip.per_tipo };
                newp.per_ordem = ++ordem;
                newp.per_preencheautom = tip.per_preencheautom;
                // Every CC question is created mandatory, visible and flagged for rgpd, whatever
                // the caller passed.
                newp.per_mandatorio = true;
                newp.per_visivel = true;
                newp.per_rgpd = true;
                newp.per_regex = regEx;
                newp.per_validatefunction = validateFunction;
                newp.per_maxfilesize = maxFileSize;
                newp.per_maximo = maxLength;
                newp.per_uploadimagens = uploadImg;
                newp.per_datadifmin = difMin;
                newp.per_datadifminunid = difMinUnit;
                newp.per_datadifmax = difMax;
                newp.per_datadifmaxunid = difMaxUnit;
                // A type that sets no query flag is stored as not query-backed.
                newp.per_qry = isQuery == null ? false : isQuery.Value;
                newp.per_qryid = queryID;
                newp.per_layout = layout;
                newp.per_opinsert = user;
                newp.per_dtinsert = DateTime.Now;
                newp.per_opmodified = user;
                newp.per_dtmodified = DateTime.Now;
                perg = newp;
                // The question is added through the master's collection, and SaveAdicional runs
                // for it before anything is saved, unlike the single-question methods, which save
                // first.
                master.frmformularios_perguntas.Add(newp);
                SaveAdicional(db, perg, user);
                
            }

            // One save writes the whole batch, so the questions added in the loop are stored
            // together by this call.
            db.SaveChanges();


            return master;
        }
    }
}
