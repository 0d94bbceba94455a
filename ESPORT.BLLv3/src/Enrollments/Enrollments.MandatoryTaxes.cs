/*
 * Builds the list of mandatory fees that a person or an entity must be enrolled in for an
 * enrolment starting on `insInicio`. The fees come from the `spo_selectInscreverTaxa` procedure
 * and are checked against existing `spoinscricoes` rows. Three passes run in order, one for
 * `TAX_INSCRICAO` fees, one for `TAX_SEGURO` fees and one for `TAX_RENAUT`/`TAX_EXIGIR` fees. Each
 * pass picks the latest relevant enrolment and hands date checks to `IsValidTaxDates` and
 * `IsRenewPeriodValid`, which report problems through the shared `errMsg`. Qualifying result
 * objects have their `TAX_INSCRICAO` and `TAX_MINCONTRATO` fields rewritten before they are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Data;
using ESPORT.Resources;
using System.Web.UI;
using ESPORT.Contracts;
using Galtalor.RSA;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Newtonsoft.Json.Converters;
using ESPORT.Interfaces;
using ESPORT.BLL;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using static System.Net.Mime.MediaTypeNames;
using QRCoder;
using Microsoft.AspNet.Identity;
using System.Data.Entity;
using System.Linq.Expressions;
using eCom.Interfaces;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {
        /// <summary>
        /// Returns the fee rows to enrol, an empty list when none qualify, or null as soon as
        /// `errMsg` is non-blank after any date check. A message already present on entry therefore
        /// also ends the method at the first such check. When `ind` is null, `ent` must be non-null
        /// because its `ent_segid` drives the fee query. The returned objects are the same
        /// instances held in `taxList`, so the flags set here travel with them.
        /// </summary>
        private List<spo_selectInscreverTaxa_Result> GetMandatoryTaxes(string cenId, Guid proId, spoindividuos ind, spoentidades ent, Guid? entId, DateTime insInicio, List<spoepocas> epocas, ref string errMsg)
        {
            #region GetMandatoryTaxes

            // Accumulates the result. A fee matching the filters of more than one pass can be
            // added by each of those passes.
            List<spo_selectInscreverTaxa_Result> lstTaxToBeInscribed = new List<spo_selectInscreverTaxa_Result>();

            var taxList = new List<spo_selectInscreverTaxa_Result>();

            var lstTax = new List<spo_selectInscreverTaxa_Result>();

            List<spoinscricoes> lstEnrolled = new List<spoinscricoes>();

            // Shared by all three passes. Each pass overwrites it before use, so no value leaks
            // from one section's decision into the next.
            spo_selectInscreverTaxa_Result taxFound = null;
            spoinscricoes insFound = null;

            // The individual's id and segment are passed when there is one; otherwise only the
            // entity's segment is. Only rows with `TAX_OBRIGATORIA` exactly true are kept, so null
            // counts as not mandatory.
            if (ind != null)
            {
                taxList = db.spo_selectInscreverTaxa(cenId, proId, null, ind.ind_id, ind.ind_segid, null).Where(c => c.TAX_OBRIGATORIA == true).ToList();
            }
            else
            {
                taxList = db.spo_selectInscreverTaxa(cenId, proId, null, null, ent.ent_segid, null).Where(c => c.TAX_OBRIGATORIA == true).ToList();
            }

            #region Rule 1.1 - TAX_OBRIGATORIA = 1 AND TAX_SEGURO = 1 AND PI(IND_TERMORESP) ativa

            // The `ind_termoresp` flag must be true and its validity must fall on today or later;
            // a validity ending today still counts as active.
            if (ind?.ind_termoresp == true && ind?.ind_termorespvalidade != null
                                      && ind?.ind_termorespvalidade >= DateTime.Today)
            {
                // The trigger needs at least one mandatory `TAX_SEGURO` fee without `TAX_RENAUT`.
                // Once triggered, however, the removal below also drops the `TAX_RENAUT` insurance
                // fees.
                if (taxList.Any(c => (c.TAX_OBRIGATORIA ?? false) &&
                                     (c.TAX_SEGURO ?? false) &&
                                     !(c.TAX_RENAUT ?? false)))
                {
                    // Takes the first form field whose name upper-cases to `IND_TERMORESP`. If no
                    // such row exists, `frd` is null and nothing is removed.
                    spoformularios_detalhe frd = db.spoformularios_detalhe
                        .Where(c => c.frd_nomecampo.ToUpper() == "IND_TERMORESP")
                        .FirstOrDefault();

                    if (frd?.frd_visivel == true)
                    {
                        // From here on, every later pass works on the reduced `taxList`, so no
                        // insurance fee is offered to holders of a visible, valid `ind_termoresp`.
                        taxList.RemoveAll(c => (c.TAX_OBRIGATORIA ?? false) &&
                                               (c.TAX_SEGURO ?? false));
                    }
                }
            }

            #endregion

            #region Get Enrolled List

            // An enrolment counts if all of these hold: it belongs to the individual or to
            // `entId`, `ins_tipo` is null, `ins_status` is true, it is uncancelled or cancelled on
            // or after `insInicio`, it ends on or after `insInicio`, and its fee is mandatory. For
            // example, a row cancelled effective the day before `insInicio` is excluded.
            if (ind != null)
            {
                lstEnrolled = db.spoinscricoes.Where(c => (c.ins_indid == ind.ind_id ||
                                                           c.ins_entid == entId) &&
                                                          c.ins_tipo == null &&
                                                          c.ins_status == true &&
                                                          ((c.ins_jacancelou == null ||
                                                            c.ins_jacancelou == false ||
                                                            (c.ins_jacancelou == true &&
                                                             c.ins_cancelarem >= insInicio)) &&
                                                           c.ins_termino >= insInicio &&
                                                           c.spotaxas.tax_obrigatoria != null &&
                                                           c.spotaxas.tax_obrigatoria == true)
                                                ).ToList();
            }
            else
            {
                // Same filter as the individual branch, but keyed only by the entity id.
                lstEnrolled = db.spoinscricoes.Where(c => c.ins_entid == entId &&
                                                          c.ins_tipo == null &&
                                                          c.ins_status == true &&
                                                          ((c.ins_jacancelou == null ||
                                                            c.ins_jacancelou == false ||
                                                            (c.ins_jacancelou == true &&
                                                             c.ins_cancelarem >= insInicio)) &&
                                                           c.ins_termino >= insInicio &&
                                                           c.spotaxas.tax_obrigatoria != null &&
                                                           c.spotaxas.tax_obrigatoria == true)
                                                ).ToList();
            }

            #endregion

            // The mandatory filter was already applied in the query, so here only `TAX_INSCRICAO`
            // decides whether the first pass runs.
            if (taxList.Any(c => c.TAX_INSCRICAO == true))
            {
                #region #1 Mandatory && IT = 1

                // Get active Insctiption to only to allow renews on available taxes with previous inscriptions
                insFound = lstEnrolled.Where(c => c.spotaxas.tax_inscricao == true && c.spotaxas.tax_obrigatoria == true)
                                      .OrderByDescending(c => c.ins_termino)
                                      .FirstOrDefault();

                // Every `TAX_INSCRICAO` fee is checked against the same latest-ending enrolment,
                // so adding one fee does not change the reference used for the next.
                foreach (spo_selectInscreverTaxa_Result tax in taxList.Where(c => c.TAX_INSCRICAO == true))
                {
                    if (IsValidTaxDates(tax, insFound, insInicio, epocas, ref errMsg))
                    {
                        // Clearing `TAX_INSCRICAO` on the shared instance marks the row as a plain
                        // enrolment. `TAX_MINCONTRATO` is cleared so it is not tied to an earlier
                        // enrolment.
                        tax.TAX_INSCRICAO = false;
                        tax.TAX_MINCONTRATO = null;
                        lstTaxToBeInscribed.Add(tax);
                    }

                    // A validation failure stops the whole method rather than skipping just this
                    // fee.
                    if (!string.IsNullOrWhiteSpace(errMsg))
                    {
                        return null;
                    }
                }

                #endregion
            }

            #region #2 Mandatory && Seguros

            if (taxList.Any(c => (c.TAX_OBRIGATORIA ?? false) &&
                                 (c.TAX_SEGURO ?? false)))
            {
                // The latest mandatory insurance enrolment is chosen, excluding those whose fee
                // type equals `Tax_Tipo.Época` (compared case-insensitively). Season insurances
                // are therefore compared only against non-season cover.
                insFound = lstEnrolled.Where(c => c.spotaxas.tax_seguro == true && c.spotaxas.tax_obrigatoria == true &&
                                                  c.spotaxas.tax_tipo.ToLower() != Tax_Tipo.Época.ToString().ToLower())
                                      .OrderByDescending(c => c.ins_termino)
                                      .FirstOrDefault();

                foreach (spo_selectInscreverTaxa_Result tax in taxList.Where(c => (c.TAX_OBRIGATORIA ?? false) &&
                                                                                  (c.TAX_SEGURO ?? false)))
                {
                    // `Época` fees skip `IsValidTaxDates` entirely and depend only on whether
                    // `insInicio` falls inside the found enrolment's period.
                    if (tax.TAX_TIPO.ToLower() == Tax_Tipo.Época.ToString().ToLower())
                    {
                        if (insFound != null)
                        {
                            // Outside the period means the enrolment ended before `insInicio` or
                            // starts after it. Example: a period from day 1 to day 10 and
                            // `insInicio` on day 12 give 10 < 12, so the fee is added. With
                            // `insInicio` on day 5 nothing is added and the loop moves on.
                            if (insFound.ins_termino < insInicio || insFound.ins_inicio > insInicio)
                            {
                                // SEGURO ÉPOCA NÃO FOI INSCRITO ANTERIORMENTE, ADICIONAR À LISTA COM INFORMAÇÃO PARA SER FILTRADA DEPOIS
                                tax.TAX_MINCONTRATO = null;
                                lstTaxToBeInscribed.Add(tax);

                                continue;
                            }

                            // SEGURO ÉPOCA JÁ FOI INSCRITO ANTERIORMENTE
                        }
                        else
                        {
                            // With no earlier non-season mandatory insurance, a season fee is
                            // always added without date validation.
                            tax.TAX_MINCONTRATO = null;
                            lstTaxToBeInscribed.Add(tax);
                        }
                    }
                    else // Anual
                    {
                        // An existing enrolment ending on or after `insInicio` blocks the annual
                        // fee. Example: an enrolment ending day 20 with `insInicio` on day 15
                        // blocks it, while one ending day 10 lets the fee reach date validation.
                        if (insFound != null && !(insFound.ins_termino < insInicio)) // SE EXISTE SEGURO ANUAL FECHADO
                        {
                            // NÃO CONTINUAR COM O FLUXO, POIS NÃO SÃO PARA INSERIR SEGURO ANUAL SE EXISTIR ALGUM ANTERIOR
                            continue;
                        }

                        #region Validar Last Day

                        // `insFound` may be null here and is passed as is, so the date check
                        // decides on its own when there is no earlier insurance.
                        if (IsValidTaxDates(tax, insFound, insInicio, epocas, ref errMsg))
                        {
                            tax.TAX_MINCONTRATO = null;
                            lstTaxToBeInscribed.Add(tax);
                        }

                        if (!string.IsNullOrWhiteSpace(errMsg))
                        {
                            return null;
                        }

                        #endregion
                    }
                }
            }
            #endregion

            #region #3 Mandatory && Segurada, but not security insurance

            // The third pass covers fees with `TAX_RENAUT` or `TAX_EXIGIR`. Such a fee may already
            // have been added by the insurance pass.
            if (taxList.Any(c => c.TAX_RENAUT == true ||
                                 c.TAX_EXIGIR == true))
            {
                spotaxas _taxIns = null;

                if (ind != null)
                {
                    // The enrolment list is reloaded without the cancellation, end-date and
                    // mandatory filters. This pass therefore also sees expired and non-mandatory
                    // enrolments, and its later filter decides which of them count.
                    lstEnrolled = db.spoinscricoes.Where(c => (c.ins_indid == ind.ind_id || c.ins_entid == entId) && c.ins_tipo == null &&
                                                              c.ins_status == true
                                                        ).ToList();
                }
                else
                {
                    lstEnrolled = db.spoinscricoes.Where(c => c.ins_entid == entId && c.ins_tipo == null &&
                                                              c.ins_status == true
                                                        ).ToList();
                }

                if (lstEnrolled == null)
                {
                    lstEnrolled = new List<spoinscricoes>();
                }

                foreach (spo_selectInscreverTaxa_Result tax in taxList.Where(c => c.TAX_RENAUT == true ||
                                                                                  c.TAX_EXIGIR == true))
                {
                    // `lstTax` is rebuilt per fee. Index 0 is always the fee being processed, and
                    // any further entries are fees that renew into the previous entry.
                    lstTax = new List<spo_selectInscreverTaxa_Result>();

                    tax.TAX_MINCONTRATO = null;
                    lstTax.Add(tax);

                    // The walk continues while the last entry has a `TAX_RENOVAPARA` other than
                    // its own id. Example: fee A renews to fee E, and fee B in `taxList` has
                    // `TAX_RENOVAPARA` equal to A, giving [A, B]. The walk then looks for a fee
                    // pointing at B and stops if there is none.
                    while (lstTax[lstTax.Count - 1].TAX_RENOVAPARA != null && lstTax[lstTax.Count - 1].TAX_RENOVAPARA != lstTax[lstTax.Count - 1].TAX_ID)
                    {
                        // The search covers the whole of `taxList`, not only
                        // `TAX_RENAUT`/`TAX_EXIGIR` fees. Every fee picked up has its
                        // `TAX_MINCONTRATO` cleared.
                        taxFound = taxList.Where(c => c.TAX_RENOVAPARA == lstTax[lstTax.Count - 1].TAX_ID).FirstOrDefault();

                        if (taxFound == null)
                        {
                            break;
                        }

                        taxFound.TAX_MINCONTRATO = null;
                        lstTax.Add(taxFound); // Guardar taxas para se conter caso exista seguro de renovacao não pago
                    }

                    // Because `&&` binds tighter than `||`, a row passes if any of these holds: it
                    // is uncancelled, it is cancelled with `ins_jarenovou` equal to 1, or its
                    // `ins_cancelarem` is after the processed fee's `INS_TERMINO`, whatever its
                    // cancel flag. The latest row is ranked by cancel date when cancelled and by
                    // end date otherwise. The row need not belong to the current fee.
                    insFound = lstEnrolled.Where(c => (c.ins_jacancelou == null ||
                                                       c.ins_jacancelou == false ||
                                                      (c.ins_jacancelou == true &&
                                                       c.ins_jarenovou == 1 ||
                                                       c.ins_cancelarem > lstTax[0].INS_TERMINO)))
                                          .OrderByDescending(c => (c.ins_jacancelou == true) ? c.ins_cancelarem : c.ins_termino)
                                          .FirstOrDefault();

                    // With no reference enrolment, the processed fee is validated as a fresh
                    // enrolment.
                    if (insFound == null)
                    {
                        if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                        {
                            lstTax[0].TAX_INSCRICAO = false;
                            lstTaxToBeInscribed.Add(lstTax[0]);
                        }

                        if (!string.IsNullOrWhiteSpace(errMsg))
                        {
                            return null;
                        }

                        continue;
                    }

                    // A null `ins_jarenovou` is treated as 1. A cancelled or already-renewed
                    // latest enrolment therefore leads to a fresh enrolment of the processed fee.
                    if (insFound.ins_jacancelou == true || (insFound.ins_jarenovou ?? 1) == 1)
                    {
                        #region Validar Last Day

                        if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                        {
                            lstTax[0].TAX_INSCRICAO = false;
                            lstTaxToBeInscribed.Add(lstTax[0]);
                        }

                        if (!string.IsNullOrWhiteSpace(errMsg))
                        {
                            return null;
                        }

                        continue;

                        #endregion
                    }

                    // From here `_taxIns` is the fee of the latest enrolment, and it decides
                    // between the renewal cases.
                    _taxIns = insFound.spotaxas;

                    // The latest enrolment's fee is not in the renewal chain built for this fee.
                    if (!lstTax.Any(c => c.TAX_ID == insFound.ins_txpid))
                    {
                        #region Tax_Renovar não existe na Listagem de Taxas || Tax_Renovação == false

                        // When that fee is itself a renewal fee and some listed fee renews into
                        // it, nothing is added for the processed fee.
                        if (_taxIns.tax_renovacao == true &&
                            taxList.Any(c => c.TAX_RENOVAPARA == _taxIns.tax_id))
                        {
                            continue;
                        }

                        // For exactly two chain entries with a renewal period that
                        // `IsRenewPeriodValid` accepts, the renewing fee (index 1) is tried first
                        // in renewal mode, and the processed fee is the fallback.
                        if (lstTax.Count == 2 &&
                            IsRenewPeriodValid(_taxIns, insFound))
                        {
                            #region Tax_Renovar não existe na Listagem e o Período está dentro do Limite Permitido

                            // Chegou aqui o seguro principal deve ser um seguro de renovação, sendo lógica atual, então valido o segundo lógico pois o primeiro será um seguro já pago
                            if (IsValidTaxDates(lstTax[1], insFound, insInicio, epocas, ref errMsg, true))
                            {
                                if (!string.IsNullOrWhiteSpace(errMsg))
                                {
                                    return null;
                                }

                                lstTax[1].TAX_INSCRICAO = false;
                                // `TAX_MINCONTRATO` links the renewal to the enrolment being
                                // continued through its `ins_id`. This is the only place in the
                                // chain logic where it is set rather than cleared.
                                lstTax[1].TAX_MINCONTRATO = insFound.ins_id;

                                lstTaxToBeInscribed.Add(lstTax[1]);
                            }
                            else if (!string.IsNullOrWhiteSpace(errMsg))
                            {
                                return null;
                            }
                            else if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                            {
                                lstTax[0].TAX_INSCRICAO = false;
                                lstTaxToBeInscribed.Add(lstTax[0]);
                            }

                            if (!string.IsNullOrWhiteSpace(errMsg))
                            {
                                return null;
                            }

                            continue;

                            #endregion
                        }

                        // With a longer or shorter chain, or a rejected renewal period, the
                        // processed fee is validated as a fresh enrolment.
                        if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                        {
                            lstTax[0].TAX_INSCRICAO = false;
                            lstTaxToBeInscribed.Add(lstTax[0]);
                        }

                        if (!string.IsNullOrWhiteSpace(errMsg))
                        {
                            return null;
                        }

                        continue;

                        #endregion
                    }

                    // The latest enrolment's fee is in the chain, but a fee without
                    // `tax_renovacao` yields nothing here.
                    if (_taxIns.tax_renovacao != true)
                    {
                        continue;
                    }

                    // A null `tax_renovapara` falls back to the fee's own id. A fee that renews
                    // into itself, or into the processed fee, leads to plain validation of the
                    // processed fee.
                    if ((_taxIns.tax_renovapara ?? _taxIns.tax_id) == lstTax[0].TAX_ID) // Não é seguro de renovação
                    {
                        #region Tax_Renovar existe na Listagem && é o mesmo id existente

                        if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                        {
                            lstTax[0].TAX_INSCRICAO = false;
                            lstTaxToBeInscribed.Add(lstTax[0]);

                            if (!string.IsNullOrWhiteSpace(errMsg))
                            {
                                return null;
                            }

                            continue;
                        }

                        if (!string.IsNullOrWhiteSpace(errMsg))
                        {
                            return null;
                        }

                        continue;

                        #endregion
                    }

                    // Only a renewal unit equal to `Tax_UnidMedRen.Dias` gets the period check
                    // below. Other units fall through to the next-day test.
                    if (!string.IsNullOrWhiteSpace(_taxIns.tax_unidmedren))
                    {
                        if (_taxIns.tax_unidmedren == Tax_UnidMedRen.Dias.ToString())
                        {
                            #region Tax_Renovar existe na Listagem && não é o mesmo id existente && Prazo de renovação em dias

                            // A renewal period outside the allowed window means the processed fee
                            // is enrolled fresh instead of as a renewal.
                            if (!IsRenewPeriodValid(_taxIns, insFound))
                            {
                                if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                                {
                                    lstTax[0].TAX_INSCRICAO = false;
                                    lstTaxToBeInscribed.Add(lstTax[0]);
                                }

                                if (!string.IsNullOrWhiteSpace(errMsg))
                                {
                                    return null;
                                }

                                continue;
                            }

                            // Only the first `TAX_RENAUT` entry of the chain is tried in renewal
                            // mode.
                            if (IsValidTaxDates(lstTax.FirstOrDefault(c => c.TAX_RENAUT == true), insFound, insInicio, epocas, ref errMsg, renovacao: true))
                            {
                                if (!string.IsNullOrWhiteSpace(errMsg))
                                {
                                    return null;
                                }
                                // Unlike every other path, a successful renewal sets
                                // `TAX_INSCRICAO` to true on the result row. A rejected renewal
                                // without an error falls back to a fresh enrolment of the
                                // processed fee.
                                lstTax.FirstOrDefault(c => c.TAX_RENAUT == true).TAX_INSCRICAO = true;
                                lstTaxToBeInscribed.Add(lstTax.FirstOrDefault(c => c.TAX_RENAUT == true));
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(errMsg))
                                {
                                    return null;
                                }
                                if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                                {
                                    lstTax[0].TAX_INSCRICAO = false;
                                    lstTaxToBeInscribed.Add(lstTax[0]);
                                }
                            }

                            if (!string.IsNullOrWhiteSpace(errMsg))
                            {
                                return null;
                            }

                            continue;

                            #endregion
                        }
                    }

                    // Renewal applies when the earlier enrolment ended exactly one day before
                    // `insInicio`. Example: an end on day 14 with `insInicio` on day 15. The
                    // comparison is exact equality, so the time-of-day parts must also match.
                    if (insFound.ins_termino == insInicio.AddDays(-1))
                    {
                        #region Data inicio + 1

                        // VERIFICAR SE INICIO DE RENOVAÇÃO DE SEGURO É DIA SEGUINTE EM RELAÇAO A DATA FINAL DA INSCRIÇÃO ANTERIOR

                        if (IsValidTaxDates(lstTax.FirstOrDefault(c => c.TAX_RENAUT == true), insFound, insInicio, epocas, ref errMsg, renovacao: true))
                        {
                            if (!string.IsNullOrWhiteSpace(errMsg))
                            {
                                return null;
                            }
                            lstTax.FirstOrDefault(c => c.TAX_RENAUT == true).TAX_INSCRICAO = true;
                            lstTaxToBeInscribed.Add(lstTax.FirstOrDefault(c => c.TAX_RENAUT == true));
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(errMsg))
                            {
                                return null;
                            }
                            if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                            {
                                lstTax[0].TAX_INSCRICAO = false;
                                lstTaxToBeInscribed.Add(lstTax[0]);
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(errMsg))
                        {
                            return null;
                        }

                        continue;

                        #endregion
                    }

                    // In every remaining case the processed fee is validated as a fresh enrolment
                    // against the latest enrolment.
                    if (IsValidTaxDates(lstTax[0], insFound, insInicio, epocas, ref errMsg))
                    {
                        lstTax[0].TAX_INSCRICAO = false;
                        lstTaxToBeInscribed.Add(lstTax[0]);
                    }

                    if (!string.IsNullOrWhiteSpace(errMsg))
                    {
                        return null;
                    }
                }
            }

            #endregion

            // This return is reached only when no date check left a message in `errMsg`.
            return lstTaxToBeInscribed;
            #endregion
        }
    }
}
