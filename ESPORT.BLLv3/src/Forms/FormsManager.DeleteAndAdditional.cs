/*
 * Handles two upkeep tasks for form questions and the field definitions they link to.
 * DeletePergunta removes one question with its possible answers and translations, clears an answer
 * group left with no question, hides the linked field, and shifts later questions up one place.
 * SaveAdicional makes sure a question points at a field definition on the master record whose
 * frm_id is 10. Standard question types map through GetNomeCampo to a fixed field name, reused
 * when it exists; any other type gets a new numbered ind_formadicional field. Every method works
 * on the caller's db context and saves through db.SaveChanges.
 */
using ESPORT.DataModel;
using ESPORT.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Mvc;

namespace ESPORT.BLLv3.Forms
{
    public partial class FormsManager : BaseManager
    {
        /// <summary>
        /// Deletes the question with per_id prgID and returns its form after a successful save, or
        /// null if SaveChanges throws.
        /// </summary>
        public static frmformularios_master DeletePergunta(ESPORT.DataModel.ESDataModel db, int prgID, System.Guid user)
        {
            // FirstOrDefault yields null for an unknown id, and the next line dereferences the
            // result.
            var perg = db.frmformularios_perguntas.FirstOrDefault(c => c.per_id == prgID );

            var frm = perg.frmformularios_master;

            // The later questions are gathered before anything is removed, so each can be moved up
            // one place once this question is gone.
            var filter = frm.frmformularios_perguntas.Where(c => c.per_ordem > perg.per_ordem).ToList();

            // The group is cleared only when this question is the last one in its form that
            // carries per_grp. If another question still uses the group, the answers keep their
            // link to it.
            if (!string.IsNullOrWhiteSpace(perg.per_grp) && !frm.frmformularios_perguntas.Any(c => c.per_id != perg.per_id && c.per_grp == perg.per_grp))
            {
                // This reaches possible answers of every question in the same form, not only this
                // question's answers, that point at the group through prp_grp.
                db.frmformularios_perguntas_respostaspossiveis
                    .Where(c => c.frmformularios_perguntas.per_frmid == perg.per_frmid && c.prp_grp == perg.per_grp)
                    .ToList()
                    .ForEach(c =>
                    {
                        c.prp_grp = null;
                        c.prp_opmodified = user;
                        c.prp_dtmodified = DateTime.Now;
                    });
            }

            // The linked field definition is not deleted. It is hidden and made optional, so it no
            // longer shows or demands a value.
            perg.spoformularios_detalhe.frd_visivel = false;
            perg.spoformularios_detalhe.frd_mandatorio = false;

            // Answer translations, answers, question translations and the question itself are each
            // marked for removal, so the single SaveChanges below deletes all of them together.
            db.frmformularios_perguntas_repostaspossiveis_traducoes.RemoveRange(perg.frmformularios_perguntas_respostaspossiveis?.SelectMany( rp => rp.frmformularios_perguntas_repostaspossiveis_traducoes ));
            db.frmformularios_perguntas_respostaspossiveis.RemoveRange(perg.frmformularios_perguntas_respostaspossiveis);
            db.frmformularios_perguntas_traducoes.RemoveRange(perg.frmformularios_perguntas_traducoes);
            db.frmformularios_perguntas.Remove(perg);

            if (filter != null && filter.Count > 0)
            {
                // Closing the gap: with orders 1 to 5 and order 3 deleted, the former 4 and 5
                // become 3 and 4.
                filter.ForEach(c =>
                {
                    c.per_ordem--;
                    c.per_opmodified = user;
                    c.per_dtmodified = DateTime.Now;
                });
            }

            // All removals, group clearings and reorderings are committed in this one call. Any
            // exception is swallowed, and the caller sees it only as a null return.
            try
            {
                db.SaveChanges();
            }
            catch (Exception )
            {
                return null;
            }

            return frm;
        }

        /// <summary>
        /// Links perg to a field definition through per_frdid, creating, reusing or updating that
        /// field. The new link is stored only when perg is tracked by db.
        /// </summary>
        public static void SaveAdicional(ESPORT.DataModel.ESDataModel db, frmformularios_perguntas perg, System.Guid user)
        {
            // All field lookups, additions and page or order calculations below work on this one
            // master record.
            var mast = db.spoformularios_master.FirstOrDefault(c => c.frm_id == 10);                        
            var det = perg.spoformularios_detalhe;

            // The first branch handles a question with no linked field yet. The else branch
            // handles one that already has a field, which may be relinked.
            if (det == null)
            {
                // Types from IndNome up to 250 are standard fields with a fixed name from
                // GetNomeCampo. Any other type gets a numbered additional field.
                if (perg.per_tipo >= (short)FormulariosTiposPergunta.IndNome && perg.per_tipo <= 250)
                {
                    string campo = GetNomeCampo(perg.tipoEnum);
                    // The name comparison ignores case, so a stored "ind_nome" matches the name
                    // "IND_NOME".
                    if (!mast.spoformularios_detalhe.Any(c => c.frd_nomecampo != null && c.frd_nomecampo.ToUpperInvariant() == campo?.ToUpperInvariant()))
                    {
                        // The same new Guid becomes per_frdid and frd_id, which is what links the
                        // question to the new field.
                        perg.per_frdid = System.Guid.NewGuid();
                        // The field goes on the page with the highest frp_npagina, at one past the
                        // highest frd_ordem. If the highest order is 7 the new field gets 8; if no
                        // field has an order it gets 2. The label keeps at most the first 80
                        // characters of the question text.
                        det = new spoformularios_detalhe()
                        {
                            frd_id = perg.per_frdid.Value,
                            frd_npagina = mast.spoformularios_paginas.FirstOrDefault(c => c.frp_npagina == mast.spoformularios_paginas.Max(p => p.frp_npagina)).frp_id,
                            frd_ordem = (short)((mast.spoformularios_detalhe.Max(c => c.frd_ordem) ?? 1) + 1),
                            frd_inicial = false,
                            frd_pk = false,
                            frd_labelcampo = perg.per_pergunta.Substring(0, Math.Min(80, perg.per_pergunta.Length)),
                            frd_nomecampo = campo,
                            frd_hintcampo = perg.per_explicacao,
                            frd_visivel = true,
                            frd_readonly = false,
                            frd_mandatorio = perg.per_mandatorio,
                            frd_minimo = perg.per_minimo,
                            frd_maximo = perg.per_maximo,
                            frd_selfservice = true,
                            frd_anonimizar = perg.per_rgpd,
                            frd_dtinsert = DateTime.Now,
                            frd_dtmodified = DateTime.Now,
                            frd_opinsert = user,
                            frd_opmodified = user
                        };
                    }
                    else
                    {
                        // An existing field with the same name is reused and takes the question's
                        // hint, label and mandatory flag.
                        var etr =mast.spoformularios_detalhe.FirstOrDefault(c => c.frd_nomecampo != null && c.frd_nomecampo.ToUpperInvariant() == campo?.ToUpperInvariant());
                        perg.per_frdid = etr.frd_id;
                        etr.frd_hintcampo = perg.per_explicacao;
                        etr.frd_labelcampo = perg.per_pergunta.Substring(0, Math.Min(80, perg.per_pergunta.Length));
                        etr.frd_mandatorio = perg.per_mandatorio;
                        etr.frd_dtmodified = DateTime.Now;
                        etr.frd_opmodified = user;
                        // Saved here because det stays null on this path, so the block below is
                        // skipped and SetFormDetalhe is not applied to the reused field.
                        db.SaveChanges();
                    }
                }
                else
                {
                    // The new name's number is one more than the highest existing suffix. With
                    // ind_formadicional1 and ind_formadicional3 present, ext becomes 3 and then 4,
                    // giving ind_formadicional4. With none present it becomes ind_formadicional1.
                    int ext = 0;
                    if (mast.spoformularios_detalhe.Any(c => c.frd_nomecampo != null && c.frd_nomecampo.ToLower().StartsWith("ind_formadicional")))
                    {
                        ext = mast.spoformularios_detalhe.Where(c => c.frd_nomecampo != null && c.frd_nomecampo.ToLower().StartsWith("ind_formadicional")).Max(c => Convert.ToInt32(c.frd_nomecampo.ToLower().Replace("ind_formadicional", "")));
                    }
                    ext++;

                    perg.per_frdid = System.Guid.NewGuid();
                    det = new spoformularios_detalhe()
                    {
                        frd_id = perg.per_frdid.Value,
                        frd_npagina = mast.spoformularios_paginas.FirstOrDefault(c => c.frp_npagina == mast.spoformularios_paginas.Max(p => p.frp_npagina)).frp_id,
                        frd_ordem = (short)((mast.spoformularios_detalhe.Max(c => c.frd_ordem) ?? 1) + 1),
                        frd_inicial = false,
                        frd_pk = false,
                        frd_labelcampo = perg.per_pergunta.Substring(0, Math.Min(80, perg.per_pergunta.Length)),
                        frd_nomecampo = "ind_formadicional" + ext.ToString(),
                        frd_hintcampo = perg.per_explicacao,
                        frd_visivel = true,
                        frd_readonly = false,
                        frd_mandatorio = perg.per_mandatorio,
                        frd_minimo = perg.per_minimo,
                        frd_maximo = perg.per_maximo,
                        frd_selfservice = true,
                        frd_anonimizar = perg.per_rgpd,
                        frd_dtinsert = DateTime.Now,
                        frd_dtmodified = DateTime.Now,
                        frd_opinsert = user,
                        frd_opmodified = user
                    };
                }
                // det is null only when an existing standard field was reused above.
                if (det != null)
                {
                    SetFormDetalhe(det,perg.tipoEnum);
                    mast.spoformularios_detalhe.Add(det);
                    db.SaveChanges();
                }
            }
            else
            {
                // The question already has a field, but a standard type is still matched by name.
                // A question can therefore move to a different field definition.
                if (perg.per_tipo >= (short)FormulariosTiposPergunta.IndNome && perg.per_tipo <= 250)
                {
                    string campo = GetNomeCampo(perg.tipoEnum);
                    if (!mast.spoformularios_detalhe.Any(c => c.frd_nomecampo != null && c.frd_nomecampo.ToUpperInvariant() == campo?.ToUpperInvariant()))
                    {
                        perg.per_frdid = System.Guid.NewGuid();
                        det = new spoformularios_detalhe()
                        {
                            frd_id = perg.per_frdid.Value,
                            frd_npagina = mast.spoformularios_paginas.FirstOrDefault(c => c.frp_npagina == mast.spoformularios_paginas.Max(p => p.frp_npagina)).frp_id,
                            frd_ordem = (short)((mast.spoformularios_detalhe.Max(c => c.frd_ordem) ?? 1) + 1),
                            frd_inicial = false,
                            frd_pk = false,
                            frd_labelcampo = perg.per_pergunta.Substring(0, Math.Min(80, perg.per_pergunta.Length)),
                            frd_nomecampo = campo,
                            frd_hintcampo = perg.per_explicacao,
                            frd_visivel = true,
                            frd_readonly = false,
                            frd_mandatorio = perg.per_mandatorio,
                            frd_minimo = perg.per_minimo,
                            frd_maximo = perg.per_maximo,
                            frd_selfservice = true,
                            frd_anonimizar = perg.per_rgpd,
                            frd_dtinsert = DateTime.Now,
                            frd_dtmodified = DateTime.Now,
                            frd_opinsert = user,
                            frd_opmodified = user
                        };
                        // The new field is added to the master at once. The question's previous
                        // field stays in the master, no longer referenced by this question.
                        mast.spoformularios_detalhe.Add(det);
                    }
                    else
                    {
                        // det is repointed to the matched field so that SetFormDetalhe below works
                        // on it. Unlike the first branch, the mandatory flag is not copied here.
                        var etr = mast.spoformularios_detalhe.FirstOrDefault(c => c.frd_nomecampo != null && c.frd_nomecampo.ToUpperInvariant() == campo?.ToUpperInvariant());
                        det = etr;
                        perg.per_frdid = etr.frd_id;
                        etr.frd_hintcampo = perg.per_explicacao;
                        etr.frd_labelcampo = perg.per_pergunta.Substring(0, Math.Min(80, perg.per_pergunta.Length));
                        etr.frd_dtmodified = DateTime.Now;
                        etr.frd_opmodified = user;
                    }
                }
                else
                {
                    // Other types keep their current field and only refresh its hint, label and
                    // audit values. det still refers to that same field.
                    perg.spoformularios_detalhe.frd_hintcampo = perg.per_explicacao;
                    perg.spoformularios_detalhe.frd_labelcampo = perg.per_pergunta.Substring(0, Math.Min(80, perg.per_pergunta.Length));
                    perg.spoformularios_detalhe.frd_dtmodified = DateTime.Now;
                    perg.spoformularios_detalhe.frd_opmodified = user;
                }
                // SetFormDetalhe receives the field now linked to the question.
                SetFormDetalhe(det, perg.tipoEnum);
                db.SaveChanges();
            }
            
        }

      
        /// <summary>
        /// Maps a standard question type to its fixed field name, all in upper case. SaveAdicional
        /// compares these names without regard to case.
        /// </summary>
        public static string GetNomeCampo(FormulariosTiposPergunta tipoEnum)
        {
            string campo = "";
            switch (tipoEnum)
            {
                case FormulariosTiposPergunta.IndNome:
                    campo = "IND_NOME";
                    break;
                case FormulariosTiposPergunta.IndNcont:
                    campo = "IND_NCONT";
                    break;
                case FormulariosTiposPergunta.IndPais:
                    campo = "IND_PAIS";
                    break;
                case FormulariosTiposPergunta.IndEmail:
                    campo = "IND_EMAIL";
                    break;
                case FormulariosTiposPergunta.IndEmail2:
                    campo = "IND_EMAIL2";
                    break;
                case FormulariosTiposPergunta.IndTelemovel1:
                    campo = "IND_TELEMOVEL1";
                    break;
                case FormulariosTiposPergunta.IndTelemovel2:
                    campo = "IND_TELEMOVEL2";
                    break;
                case FormulariosTiposPergunta.IndMorada1:
                    campo = "IND_MORADA1";
                    break;
                case FormulariosTiposPergunta.IndMorada2:
                    campo = "IND_MORADA2";
                    break;
                case FormulariosTiposPergunta.IndCodPostal:
                    campo = "IND_CODPOSTAL";
                    break;
                case FormulariosTiposPergunta.IndDataNascimento:
                    campo = "IND_DTNASC";
                    break;
                case FormulariosTiposPergunta.IndEnceEducacao:
                    campo = "IND_ENCEDUCACAO";
                    break;
                case FormulariosTiposPergunta.IndEnceTelemovel:
                    campo = "IND_TELURGENCIA";
                    break;
                case FormulariosTiposPergunta.IndSexo:
                    campo = "IND_SEXO";
                    break;
                case FormulariosTiposPergunta.IndEstadoCivil:
                    campo = "IND_ESTCIVIL";
                    break;
                case FormulariosTiposPergunta.IndDocTipo:
                    campo = "IND_DOCTIPO";
                    break;
                case FormulariosTiposPergunta.IndDocNumero:
                    campo = "IND_DOCNUM";
                    break;
                case FormulariosTiposPergunta.IndProfissao:
                    campo = "IND_PROFISSAO";
                    break;
                case FormulariosTiposPergunta.IndHabilitacoes:
                    campo = "IND_HABID";
                    break;
                case FormulariosTiposPergunta.IndIBAN:
                    campo = "IND_NIB";
                    break;
                case FormulariosTiposPergunta.IndTitular:
                    campo = "IND_TITULAR";
                    break;
                case FormulariosTiposPergunta.IndSEGSocial:
                    campo = "IND_SEGID";
                    break;
                case FormulariosTiposPergunta.IndTermoResp:
                    campo = "IND_TERMORESP";
                    break;
                case FormulariosTiposPergunta.IndTermoRespValidade:
                    campo = "IND_TERMORESPVALIDADE";
                    break;
                case FormulariosTiposPergunta.IndCenInscricao:
                    campo = "IND_CENIDINSC";
                    break;
                case FormulariosTiposPergunta.IndCenFinancas:
                    campo = "IND_CENIDRECEITA";
                    break;
                case FormulariosTiposPergunta.IndFoto:
                    campo = "IND_FOTO";
                    break;
                case FormulariosTiposPergunta.IndParentesco:
                    campo = "IND_PARENTESCO";
                    break;
            }
            // A type with no case here falls through the switch and returns campo with its initial
            // value.
            return campo;
        }
    }

    
}
