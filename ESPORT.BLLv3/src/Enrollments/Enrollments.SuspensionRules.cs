/*
 * Static helpers for a partial manager class: they check a suspension type's settings and
 * requested dates, look for existing active suspensions and count them against an allowed number
 * per counting window, turn an inscription price into a signed suspension amount, and count tax
 * periods up to a date. Each method takes what it needs as parameters, and those that query take
 * the data context, so they share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using System.Transactions;
using Shared.AccessControl.Devices;
using System.Data.Entity;
using ESPORT.Resources;
using System.Runtime.Serialization.Json;
using Shared.Utils.Utilities;
using Shared.Utils.Interfaces;
using QRCoder;
using Shared.SSO.SSOInterfaces;
using System.Runtime.Caching;

namespace ESPORT.BLLv3.Enrollments
{
    public partial class Enrollments : BaseManager
    {
        /// <summary>
        /// Returns false at the first rule broken, else true. Without automaticProcess, startDate
        /// and endDate may not fall before the first day of the current month. Code fields are
        /// checked by substring containment in comma lists such as "M,P", and a null code becomes
        /// "" first. tsus_todas "T" needs no inscriptions and "U" needs some. tsus_naceites must be
        /// non-zero, tsus_percabater 0 to 100 with null failing, tsus_valorminimo and
        /// tsus_nperiodos not negative, and type "O" allows at most one period and only indication
        /// "M".
        /// </summary>
        private static bool ValidateSuspension(spotsuspensoes suspension, bool hasInscriptions, bool automaticProcess,
            DateTime startDate, DateTime endDate)
        {
            if (!automaticProcess)
            {
                var currentSuspensionsDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                if (startDate < currentSuspensionsDate)
                {
                    return false;
                }

                if (endDate < currentSuspensionsDate)
                {
                    return false;
                }
            }
            if (suspension == null)
            {
                return false;
            }
            if (suspension.tsus_tipo == null || (suspension.tsus_tipo != "A" && suspension.tsus_tipo != "O"))
            {
                return false;
            }
            if (!"M,P".Contains(suspension.tsus_indicacao ?? ""))
            {
                return false;
            }
            if (suspension.tsus_todas == "T" && hasInscriptions)
            {
                return false;
            }
            if (suspension.tsus_todas == "U" && !hasInscriptions)
            {
                return false;
            }
            if (!"T,U,O".Contains(suspension.tsus_todas ?? ""))
            {
                return false;
            }
            if (!"E,C,A".Contains(suspension.tsus_fcontagem ?? ""))
            {
                return false;
            }
            if ((suspension.tsus_naceites ?? 0) == 0)
            {
                return false;
            }
            if ((suspension.tsus_percabater ?? -1) < 0 || (suspension.tsus_percabater ?? -1) > 100)
            {
                return false;
            }
            if ((suspension.tsus_valorminimo ?? 0) < 0)
            {
                return false;
            }
            if (suspension.tsus_nperiodos < 0)
            {
                return false;
            }
            if (suspension.tsus_tipo == "O")
            {
                if (suspension.tsus_nperiodos > 1)
                {
                    return false;
                }
                if (suspension.tsus_indicacao != "M")
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true only when alreadyDone ends up zero. The ref parameter gives the caller the
        /// count either way.
        /// </summary>
        private static bool OverlappedSuspensions(ESDataModel db, Guid indId,
            List<spoinscricoes> lstInscriptions, DateTime startDate,
            DateTime endDate, ref int alreadyDone)
        {
            // Stays an unexecuted query and is composed into the count below. It keeps the
            // individual's active suspensions whose sus_adata is on or after startDate and whose
            // sus_dadata is on or before endDate.
            var lstSuspensions = db.sposuspensoes.Where(p => p.sus_indid == indId && (p.sus_status ?? false)
                                                         && p.sus_adata >= startDate
                                                         && p.sus_dadata <= endDate)
                .Select(p => new { p.sus_id, p.spoinscricoes });
            alreadyDone = 0;
            // With inscriptions given, counts active inscriptions tied by ins_susid to one of
            // those suspensions whose ins_susinsid is one of the given ins_id values. Without
            // them, counts suspensions that have any active inscription.
            if (lstInscriptions.Any())
            {
                var insIds = lstInscriptions.Select(i => i.ins_id).ToList();
                alreadyDone = db.spoinscricoes.Count(p => lstSuspensions.Select(q => q.sus_id).Contains(p.ins_susid ?? Guid.Empty)
                                                       && (p.ins_status ?? false) && insIds.Contains(p.ins_susinsid ?? Guid.Empty));
            }
            else
            {
                alreadyDone = lstSuspensions.Count(p => p.spoinscricoes.Any(i => i.ins_status ?? false));
            }

            if (alreadyDone > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns true while the number already used in the counting window is below
        /// tsus_naceites. A null tsus_naceites makes the lifted comparison false, so the result is
        /// true.
        /// </summary>
        private static bool MaxSuspensionsReached(ESDataModel db, Guid indId,
            spotsuspensoes suspension, DateTime startDate,
            DateTime endDate)
        {
            var count = 0;
            var from = startDate;
            var to = endDate;

            // "E" uses a September to August window. A start in October of year Y gives 1
            // September Y to 31 August Y+1. A start in March gives 1 September Y-1 to 31 August of
            // endDate's year. "C" spans the calendar years of start and end, "A" the 365 days up
            // to startDate, and any other code keeps the given dates.
            if (suspension.tsus_fcontagem == "E")
            {
                if (from.Month >= 9)
                {
                    from = new DateTime(startDate.Year, 9, 1, 0, 0, 0);
                    to = new DateTime(startDate.Year + 1, 8, 31, 23, 59, 59);
                }
                else
                {
                    from = new DateTime(startDate.Year - 1, 9, 1, 0, 0, 0);
                    to =  new DateTime(endDate.Year, 8, 31, 23, 59, 59);
                }
            }
            else if (suspension.tsus_fcontagem == "C")
            {
                from = new DateTime(startDate.Year, 1, 1, 0, 0, 0);
                to = new DateTime(endDate.Year, 12, 31, 23, 59, 59);
            }
            else if (suspension.tsus_fcontagem == "A")
            {
                from = startDate.AddDays(-365);
                to = startDate;
            }

            // For indication "P" the usage is summed in 31-day units per suspension with integer
            // division, so a DiffDays result of 61 counts (61+1)/31 = 2. Otherwise each suspension
            // counts once. An empty Sum yields null, which becomes 0.
            if (suspension.tsus_indicacao == "P")
            {
                count = db.sposuspensoes.AsNoTracking()
                              .Where(p => (p.sus_status ?? false)
                                       && p.sus_indid == indId && p.sus_tsusid == suspension.tsus_id
                                       && p.sus_adata >= from && p.sus_dadata <= to)
                              .Sum(p => (DbFunctions.DiffDays(p.sus_dadata, p.sus_adata) + 1) / 31) ?? 0;
            }
            else
            {
                count = db.sposuspensoes.AsNoTracking()
                              .Count(p => (p.sus_status ?? false)
                                       && p.sus_indid == indId && p.sus_tsusid == suspension.tsus_id
                                       && p.sus_adata >= from && p.sus_dadata <= to);
            }
            if (count >= suspension.tsus_naceites)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The incoming returnValue is first brought to a monthly figure by the tax unit. Then
        /// tsus_percabater percent of it is taken and the result is returned as a negative amount,
        /// or 0.
        /// </summary>
        private static decimal GetSuspensionValue(ESDataModel db, spotsuspensoes suspension, spoinscricoes inscription,
            DateTime sus_inicioper,
            DateTime sus_terminoper,
            decimal returnValue, decimal unitDiscount)
        {
            Tax_UnidMed taxUnitMed;
            // The TryParse result is ignored, so an unparsed unit leaves the enum's default value.
            // Units not listed in the switch leave returnValue unchanged.
            Enum.TryParse(inscription.spotaxas.tax_unidmed, out taxUnitMed);
            int i;
            switch (taxUnitMed)
            {
                case Tax_UnidMed.Epocas:
                    returnValue = returnValue / 2;
                    break;
                case Tax_UnidMed.Trimestre:
                    returnValue = returnValue / 3;
                    break;
                case Tax_UnidMed.Semestre:
                    returnValue = returnValue / 6;
                    break;
                case Tax_UnidMed.Mensal:
                    break;
                case Tax_UnidMed.UtilizacaoAnual:
                    returnValue = returnValue / 12;
                    break;
                case Tax_UnidMed.SemestreExtensivo:
                case Tax_UnidMed.ModalidadeCandidato:
                case Tax_UnidMed.ModalidadeDetail:
                case Tax_UnidMed.Utilizacao:
                case Tax_UnidMed.Mediacao:
                case Tax_UnidMed.CandidaturaHomologada:
                    returnValue = 0;
                    break;
                case Tax_UnidMed.Diario:
                    // Daily taxes price the suspended days inclusively: 15 days at price 30 with
                    // tax_ndias 30 gives 15. A null tax_ndias divides by 1.
                    returnValue = (inscription.ins_preco ?? 0) * (decimal)((sus_terminoper - sus_inicioper).TotalDays + 1) / (inscription.spotaxas.tax_ndias ?? 1);
                    break;
                case Tax_UnidMed.Epoca:
                    // Takes the day length of the first season that contains the whole period and
                    // has the same special flag as the tax. The price is prorated over it, and no
                    // match gives 0.
                    i = db.spoepocas.Where(p => p.epo_inicio <= sus_inicioper && p.epo_termino >= sus_terminoper
                                             && (p.epo_especial ?? "") == (inscription.spotaxas.tax_epoespecial ?? "")).Select(p =>
                                          DbFunctions.DiffDays(p.epo_inicio, p.epo_termino)).FirstOrDefault() ?? 0;
                    returnValue = i == 0 ? 0 : (inscription.ins_preco ?? 0) * ((decimal)((sus_terminoper - sus_inicioper).TotalDays + 1) / i);
                    break;
            }
            // .Value needs a non-null tsus_percabater. The percentage is divided by 100 only after
            // the multiplication.
            returnValue = (suspension.tsus_percabater * returnValue).Value;
            returnValue = returnValue / 100;
            if (suspension.tsus_tipo == "A")
            {
                // For type "A" the credit may not bring the price net of unitDiscount below
                // tsus_valorminimo. With price 30, discount 5, computed 20 and minimum 10,
                // 30-5-20=5 is below 10, so the result is -(25-10) = -15.
                if (
                  inscription.ins_preco - unitDiscount - returnValue < suspension.tsus_valorminimo
                  )
                {
                    returnValue = -((inscription.ins_preco - unitDiscount ?? 0) - (suspension.tsus_valorminimo ?? 0));
                    // When the net price is already at or below the minimum, nothing is credited.
                    if ((inscription.ins_preco - unitDiscount ?? 0) <= suspension.tsus_valorminimo)
                    {
                        returnValue = 0;
                    }
                }
                else
                {
                    returnValue = -returnValue;
                }
            }
            else
            {
                returnValue = -returnValue;
            }
            return returnValue;
        }

        /// <summary>
        /// Counts how many period ends must be computed, starting the day before startDate, before
        /// one falls on or after till. If till is on or before that day, it returns 0. The loop
        /// ends only once PeriodEnd returns such a date. The same lstTaxDates list is passed on
        /// every call.
        /// </summary>
        private static int GetInscriptionPeriodIndex(DateTime startDate, DateTime endDate, DateTime till, spotaxas tax)
        {
            var lastEdate = startDate.AddDays(-1);
            var index = 0;
            var lstTaxDates = new List<spotaxperiodos>();
            while (lastEdate < till)
            {
                index++;
                lastEdate = ClientDebts.ClientDebts.PeriodEnd(lstTaxDates, startDate, endDate, tax.tax_tipo,
                                                                                          tax.tax_unidmed, (short?)tax.tax_ndias, false).Value;
            }

            return index;
        }
    }
}
