/*
 * Records a suspension (or an offer, type "O") of a client's enrollments over a date range,
 * creating one suspension line per billed period and accumulating its discount value. It first
 * runs the validation, overlap and maximum-count helpers, stopping with false on any of them.
 * Then, for each inscription, it walks from startDate in calendar months for most fee units, or
 * takes a single tabulated period for units P and R. Each line is saved, linked to the inscription
 * through SetSuspensionEnrollment and credited with its value. A final check compares the overlap
 * count plus the new lines (or their summed value) against the type's accepted limit.
 */
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using System;
using System.Data.Entity;
using System.Linq;
using static ESPORT.BLLv3.ClientDebts.ClientDebts;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {
        /// <summary>
        /// Add suspensions to client folder
        /// </summary>
        public static bool SetSuspension(ESDataModel db, EnrollementData data, ref string errorMessage, spotsuspensoes suspension, System.Collections.Generic.List<spoinscricoes> lstInscriptions, DateTime startDate, DateTime endDate, string observations, bool byMonthYear = false, bool automaticProcess = false)
        {
            if (suspension.tsus_tipo == "O")
            {
                // Offers always cover whole months: a start on day 17 moves to day 1, and an end
                // in a 28-day February moves to day 28.
                startDate = new DateTime(startDate.Year, startDate.Month, 1);
                endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));
            }

            if (!ValidateSuspension(suspension, lstInscriptions.Any(), automaticProcess, startDate, endDate))
                return false;

            int overlappedSuspensionCount = 0;

            // Defaulted before the helper checks below receive suspension, so a missing or zero
            // period count is treated as one.
            if (suspension.tsus_nperiodos == null || suspension.tsus_nperiodos == 0)
                suspension.tsus_nperiodos = 1;

            // The overlap count returned here is added to the limit check at the end of the
            // method.
            if (OverlappedSuspensions(db, data.IND_ID.Value, lstInscriptions, startDate, endDate, ref overlappedSuspensionCount))
                return false;

            if (MaxSuspensionsReached(db, data.IND_ID.Value, suspension, startDate, endDate))
                return false;

            var lstSuspensions = new System.Collections.Generic.List<sposuspensoes>();

            foreach (var inscription in lstInscriptions)
            {
                // For monthly-fee inscriptions, an offer indicated in months is applied by
                // SetSuspensionOffer, and its failure aborts the whole call; the period loop below
                // still runs for them.
                if (suspension.tsus_tipo == "O" && suspension.tsus_indicacao == "M")//Oferta de mensalidades, indiquei a quantidade de meses de oferta...
                {
                    if (inscription.spotaxas.tax_unidmed == Tax_UnidMed.M.ToString())
                    {
                        if (!SetSuspensionOffer(db, data, inscription, startDate, endDate))
                            return false;
                    }
                }



                // Year-month strings are six characters, with the month padded (3 becomes "03").
                // This lets them compare as plain strings and be parsed back by fixed positions
                // further down.
                var cur_INICIO_AnoMes = $"{startDate.Year}{startDate.Month.ToString().PadLeft(2, '0')}";
                var cur_FIM_AnoMes = $"{endDate.Year}{endDate.Month.ToString().PadLeft(2, '0')}";

                string cur_susAnoMes = "";
                DateTime? cur_susini = startDate;
                DateTime? cur_susFim = null;
                decimal subTotalDiscount = 0;
                sposuspensoes suspensionLine = null;

                // If ins_termino is null, the lifted comparison is false and the inscription gets
                // no lines.
                while (cur_susini <= inscription.ins_termino && cur_susini <= endDate)
                {
                    #region Tipo de suspensão

                    //Por mês ou por dia, o utilizador pede-me uma data de início e de fim
                    //O sistema deve ver que há um periodo activo e suspender o mesmo
                    //Sendo que o utilizador pode dizer que de x a y quer suspender o plano
                    //algures no meio de isso é possivel que exista um periodo sem atividade
                    //e que o utilizador nao sabia....tem de ser possível isto acontecer..
                    if (inscription.spotaxas.tax_unidmed == Tax_UnidMed.P.ToString() ||
                        inscription.spotaxas.tax_unidmed == Tax_UnidMed.R.ToString())
                    {
                        cur_susFim = null;

                        // The earliest period whose end falls on or after cur_susini is chosen,
                        // and it may start before cur_susini. When byMonthYear is set, only
                        // periods tagged with the start's year-month qualify.
                        var periods = db.spotaxperiodos
                            .AsNoTracking()
                            .Where(
                                p => p.tpe_tipo == inscription.spotaxas.tax_unidmed &&
                                p.tpe_termino >= cur_susini &&
                                p.tpe_inicio <= endDate && (!byMonthYear || p.tpe_anomes == cur_INICIO_AnoMes)
                            );

                        var tax = periods
                                .OrderBy(p => p.tpe_inicio)
                                .FirstOrDefault();

                        if (tax != null)
                        {
                            cur_susini = tax.tpe_inicio;
                            cur_susFim = tax.tpe_termino;
                            cur_susAnoMes = tax.tpe_anomes;
                        }

                        // If no period matches, this inscription gets no suspension line.
                        if (!cur_susFim.HasValue) 
                            break;
                    }

                    var justifications = ESPORT.BLLv3.ClientDebts.ClientDebts.GetJustificationFromInscription(inscription);

                    decimal unitDiscount = ESPORT.BLLv3.ClientDebts.ClientDebts.GetUnitDiscount(justifications, inscription.ins_preco, 1, null, null) ?? 0;
                    #endregion

                    if (inscription.spotaxas.tax_unidmed != Tax_UnidMed.P.ToString() &&
                        inscription.spotaxas.tax_unidmed != Tax_UnidMed.R.ToString())
                    {
                        // cur_susFim is the end of the current month, or endDate in endDate's
                        // month. A range ending mid-month therefore yields a partial last line.
                        cur_susAnoMes = $"{cur_susini.Value.Year}{cur_susini.Value.Month.ToString().PadLeft(2, '0')}";
                        if (cur_susAnoMes == cur_FIM_AnoMes)
                        {
                            // In the month of the requested end, the end is set to the requested
                            // end.
                            cur_susFim = endDate;
                        }
                        else
                        {
                            cur_susFim = cur_susini.Value.ToEndOfMonth();
                        }
                    }

                    if (suspension.tsus_tipo == "O")
                        subTotalDiscount = -((inscription.ins_preco ?? 0) - unitDiscount);
                    else
                    {
                        // Rebuilds the first and last day of the titled month from the "YYYYMM"
                        // string, so it must hold exactly that format.
                        var cur_susini_AnoMestitulo = new DateTime(Convert.ToInt16(cur_susAnoMes.Substring(0, 4)), Convert.ToInt16(cur_susAnoMes.Substring(4, 2)), 1);
                        var cur_susFim_AnoMestitulo = cur_susini_AnoMestitulo.ToEndOfMonth();
                        var suspensionStart = cur_susini.Value;
                        var suspensionEnd = cur_susFim.Value;

                        if (!(suspension.tsus_valortotal ?? false) &&
                            (suspensionStart != cur_susini_AnoMestitulo || suspensionEnd != cur_susFim_AnoMestitulo) &&
                            inscription.spotaxas.tax_unidmed != Tax_UnidMed.P.ToString() &&
                            inscription.spotaxas.tax_unidmed != Tax_UnidMed.R.ToString())
                        {
                            // Partial month proration by inclusive days. Example: a 30-day month,
                            // suspended from day 10 to day 19, gives 10 days and a fraction of
                            // 10/30. A price of 45 with a unit discount of 15 then yields 30 × 1/3
                            // = 10.
                            var dias = (decimal)(suspensionEnd - suspensionStart).TotalDays + 1;
                            var fracomes = dias / ((decimal)(cur_susFim_AnoMestitulo - cur_susini_AnoMestitulo).TotalDays + 1);
                            subTotalDiscount = ((inscription.ins_preco ?? 0) - unitDiscount) * fracomes;
                        }
                        else
                        {
                            subTotalDiscount = (inscription.ins_preco ?? 0) - unitDiscount;

                            // A P/R period can start before the inscription; the line's start is
                            // pulled forward to ins_inicio.
                            if ((inscription.spotaxas.tax_unidmed == Tax_UnidMed.P.ToString() ||
                                 inscription.spotaxas.tax_unidmed == Tax_UnidMed.R.ToString()) &&
                                cur_susini < inscription.ins_inicio)
                            {
                                cur_susini = inscription.ins_inicio;
                                suspensionStart = inscription.ins_inicio.Value;
                            }
                        }

                        subTotalDiscount = GetSuspensionValue(db, suspension, inscription, suspensionStart, suspensionEnd, subTotalDiscount, unitDiscount);
                    }

                    // Lines are looked up only among those created in this call, matched by type,
                    // client, active status, start and year-month. Reuse applies only to P/R
                    // units, so several P/R inscriptions sharing a period credit one line.
                    var existingSuspension = lstSuspensions.FirstOrDefault(s => s.sus_tsusid == suspension.tsus_id &&
                                                                            s.sus_indid == data.IND_ID &&
                                                                            (s.sus_status ?? false) &&
                                                                            s.sus_dadata == cur_susini &&
                                                                            s.sus_anomes == cur_susAnoMes);
                    Guid? suspensionID = existingSuspension?.sus_id;

                    if (suspensionID != null &&
                        (
                         inscription.spotaxas.tax_unidmed == Tax_UnidMed.P.ToString() ||
                         inscription.spotaxas.tax_unidmed == Tax_UnidMed.R.ToString()))
                    {
                        suspensionLine = existingSuspension;
                    }
                    else
                    {
                        // Every line starts with zero value and period count; both are filled in
                        // only after SetSuspensionEnrollment succeeds below.
                        suspensionID = Guid.NewGuid();

                        suspensionLine = new sposuspensoes()
                        {
                            sus_id = suspensionID.Value,
                            sus_indid = data.IND_ID,
                            sus_status = true,
                            sus_tsusid = suspension.tsus_id,
                            sus_anomes = cur_susAnoMes,
                            sus_dadata = cur_susini,
                            sus_adata = cur_susFim,
                            sus_todas = !lstInscriptions.Any(),
                            sus_obs = observations,
                            sus_valorsusp = 0,
                            sus_nperiodos = 0,
                            sus_opinsert = data.IDUSER,
                            sus_dtinsert = DateTime.Now,
                            sus_opmodified = data.IDUSER,
                            sus_dtmodified = DateTime.Now
                        };


                        db.sposuspensoes.Add(suspensionLine);

                        // Saved immediately so the line exists in the database before
                        // SetSuspensionEnrollment links the inscription to it.
                        db.SaveChanges();

                        lstSuspensions.Add(suspensionLine);
                    }

                    var overlappedSuspensionQty = 0;

                    if (SetSuspensionEnrollment(db, data, inscription, suspension, suspensionLine, ref overlappedSuspensionQty, automaticProcess))
                    {
                        // These increments happen after the SaveChanges above, so they are tracked
                        // changes persisted by the next SaveChanges on db.
                        suspensionLine.sus_valorsusp += subTotalDiscount;
                        suspensionLine.sus_nperiodos += overlappedSuspensionQty;
                    }

                    // Monthly walking moves to the first day of the next month. P/R units jump
                    // past endDate, so each such inscription yields at most one line.
                    if (inscription.spotaxas.tax_unidmed != Tax_UnidMed.P.ToString() &&
                        inscription.spotaxas.tax_unidmed != Tax_UnidMed.R.ToString())
                        cur_susini = new DateTime(cur_susini.Value.AddMonths(1).Year, cur_susini.Value.AddMonths(1).Month, 1);
                    else
                        cur_susini = endDate.AddDays(1);
                }
            }

            decimal subscriptionCount = 0;
            // For indication "P" the limit applies to the summed suspended value; otherwise it
            // applies to the number of lines created.
            if (suspension.tsus_indicacao == "P")
                subscriptionCount = lstSuspensions.Sum(j => j.sus_valorsusp ?? 0);
            else
                subscriptionCount = lstSuspensions.Count();

            // This check runs after the loop, so by now the new lines have already been saved
            // through db. Only this failure writes to errorMessage; the earlier false returns
            // leave it unchanged.
            if ((overlappedSuspensionCount + subscriptionCount) > suspension.tsus_naceites)
            {
                errorMessage += "O utente já utilizou o limite de suspensões permitidas para o tipo de suspensão indicado";
                return false;
            }

            return true;
        }
    }
}
