/*
 * Computes a tiered percentage discount for one enrolment's billed lines in a hierarchical debt
 * list and keeps a "Q"-type discount row in step with it. One pass over that enrolment's level-2
 * rows sums the counted periods and their amounts. The same pass takes the first billed row as the
 * reference for tier settings and copied fields, and records the position of an existing "Q" row.
 * If the reference has tax_descqt set and a tier is reached, a negative-valued row built from the
 * reference is appended or swapped in for the old one; otherwise an old row is removed. Each add
 * or removal also adjusts BillValue on the level-1 and level-0 ancestor rows reached through
 * ParentID and ListID, so parent totals keep matching the rows beneath them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using ESPORT.DataModel;
using ESPORT.Interfaces;
using ESPORT.Enums;
using System.ComponentModel.DataAnnotations;
using Shared.Utils.Utilities;
using Extender;
using ESPORT.Resources;

namespace ESPORT.BLL
{
    public partial class Dividas
    {

        /// <summary>
        /// Verifica desconto de Quantidade
        /// </summary>
        /// <param name="Ins_ID"></param>
        /// <param name="DividasList"></param>
        private static void CheckQuantityDiscount(Guid? Ins_ID, ref List<Spo_selectDividasIndividuo> DividasList)
        {
            // Written into ins_quant of the generated row and never changed, so the discount row
            // always carries a quantity of 1.
            int Quantity = 1;
            // Sign multiplier used at the end to turn a positive unit or owed value on the
            // discount row into a negative one.
            int QtyFactor = -1;

            // Set after the scan from the reference row's tax_descqt flag; false sends control to
            // the branch that only removes an existing discount.
            Boolean NeedVerify = false;
            // FoundQtyDesc and DescIndex record an existing "Q" row of this enrolment; if several
            // exist, the last one seen wins and only that one is replaced or removed.
            Boolean FoundQtyDesc = false;
            Int32 DescIndex = -1;

            // PMS accumulates the money amount of counted rows, while Ppp accumulates their period
            // count, which is what the tier thresholds are compared against.
            Decimal PMS = 0;
            Decimal Ppp = 0;
            // AmountToReduc holds the percentage of the tier reached (for example 10 for ten
            // percent); TotalAmountReduced is PMS times that percentage.
            Decimal AmountToReduc = 0;
            Decimal TotalAmountReduced = 0;

            // First billed level-2 row of this enrolment. It supplies tier thresholds,
            // percentages, the parent link and nearly every field copied to the discount row. It
            // stays null when no row is billed, which disables the discount.
            Spo_selectDividasIndividuo DividaRefQty = null;

            // The scan only reads the list; all insertions and removals happen after it, so the
            // foreach is never invalidated.
            foreach (var debt in DividasList)
            {
                // Only detail rows (level 2) of the requested enrolment are examined; a null
                // Ins_ID matches only rows whose ins_id is also null.
                if (debt.HierarchyLevel==2 && debt.Data.ins_id == Ins_ID)
                {
                    // Unbilled rows add nothing to the sums and cannot become the reference, but a
                    // "Q" row is still detected further down even when it is not billed.
                    if (debt.BILL)
                    {
                        // LimitDate matters only for mandatory rows, to decide whether a row due
                        // this month still counts today.
                        DateTime LimitDate;
                        // Example: a configured day of 10 gives the 10th of the current month; a
                        // configured day of 31 when the date returned by LastDayOfMonth falls on
                        // the 30th gives that returned date, so a day past the month's length is
                        // clamped.
                        if (debt.Data.cen_cfgmultadia.HasValue)
                        {
                            DateTime LastDay = Shared.Utils.Utilities.DateUtilities.LastDayOfMonth(0, DateTime.Today);
                            if (LastDay.Day < debt.Data.cen_cfgmultadia.Value)
                                LimitDate = LastDay;
                            else
                                LimitDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, (int)debt.Data.cen_cfgmultadia.Value);
                        }
                        else
                        {
                            // Without a configured day, the limit is whatever LastDayOfMonth
                            // returns for the first day of the current month.
                            LimitDate = Shared.Utils.Utilities.DateUtilities.LastDayOfMonth(0, new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1));
                        }

                        // A non-mandatory row counts only when it is not a fine (EMULTA), not E13
                        // and not itself a "Q" discount. In addition, no row of type "S" anywhere
                        // in the list (case-insensitive) may share its ins_txpid and ACOBRAREM.
                        // The != true tests treat null flags as false.
                        if ((debt.Data.EMULTA != true && debt.Data.E13 != true && debt.Data.OBRIGATORIO != true && debt.Data.ins_tipo != "Q") && !DividasList.Any(d => { if ("S".Equals(d.Data.ins_tipo, StringComparison.InvariantCultureIgnoreCase)) { return d.Data.ins_txpid == debt.Data.ins_txpid && d.Data.ACOBRAREM == debt.Data.ACOBRAREM; } else return false; }))
                        {
                            // Ppp adds the row's period count; Convert.ToDecimal of a null boxed
                            // value gives 0 here.
                            Ppp += Convert.ToDecimal(debt.Data.QUANTIDADEDIVIDA);
                            // PMS adds quantity times discounted unit price when that product is
                            // within 0.01 of BillValue, and BillValue itself otherwise. Example:
                            // quantity 2, unit 15.00, BillValue 30.004 gives a difference of
                            // 0.004, so 30.00 is added; BillValue 25.00 gives a difference of 5,
                            // so 25.00 is added. A null quantity counts as 1 and a null unit price
                            // as 0.
                            PMS += (Math.Abs(debt.BillValue - ((debt.Data.QUANTIDADEDIVIDA == null ? 1 : (decimal)debt.Data.QUANTIDADEDIVIDA) * debt.Data.UNITARIOCOMDESCONTO.GetValueOrDefault())) <= 0.01M) ? ((debt.Data.QUANTIDADEDIVIDA == null ? 1 : (decimal)debt.Data.QUANTIDADEDIVIDA) * debt.Data.UNITARIOCOMDESCONTO.GetValueOrDefault()) : debt.BillValue;
                        }
                        else if ((debt.Data.EMULTA != true && debt.Data.E13 != true && debt.Data.OBRIGATORIO == true) && debt.Data.ACOBRAREM != null && debt.Data.ACOBRAREM.Value.ToString("yyyyMM") == DateTime.Today.ToString("yyyyMM") && debt.Data.ins_tipo != "Q" && (DateTime.Today <= LimitDate || (DateTime.Today.ToString("yyyyMM") == debt.Data.ACOBRAREM.Value.ToString("yyyyMM") && debt.Data.ACOBRAREM.Value == debt.Data.ins_inicio.Value)) && !DividasList.Any(d => { if ("S".Equals(d.Data.ins_tipo, StringComparison.InvariantCultureIgnoreCase)) { return d.Data.ins_txpid == debt.Data.ins_txpid && d.Data.ACOBRAREM == debt.Data.ACOBRAREM; } else return false; }))
                        {
                            // Reached for mandatory rows (OBRIGATORIO true). These count only when
                            // ACOBRAREM falls in the current year and month, they are not fines,
                            // E13 or "Q" rows, and no matching "S" row exists. They also need
                            // today to be on or before LimitDate, or ACOBRAREM to equal
                            // ins_inicio. So a mandatory row due this month stops counting after
                            // the limit day unless it is the enrolment's first charge.
                            Ppp += Convert.ToDecimal(debt.Data.QUANTIDADEDIVIDA);
                            // Same amount rule as for non-mandatory rows: the computed product
                            // when it agrees with BillValue to within 0.01, else BillValue.
                            PMS += (Math.Abs(debt.BillValue - ((debt.Data.QUANTIDADEDIVIDA == null ? 1 : (decimal)debt.Data.QUANTIDADEDIVIDA) * debt.Data.UNITARIOCOMDESCONTO.GetValueOrDefault())) <= 0.01M) ? ((debt.Data.QUANTIDADEDIVIDA == null ? 1 : (decimal)debt.Data.QUANTIDADEDIVIDA) * debt.Data.UNITARIOCOMDESCONTO.GetValueOrDefault()) : debt.BillValue;
                        }

                        // The reference is the first billed row in list order, whether or not it
                        // passed the counting conditions above.
                        if (DividaRefQty == null)
                        {
                            DividaRefQty = debt;
                        }
                    }

                    // A "Q" row found here is never part of the sums, since both counting
                    // conditions require ins_tipo other than "Q".
                    if (debt.Data.ins_id == Ins_ID && debt.Data.ins_tipo == "Q")
                    {
                        FoundQtyDesc = true;
                        // The index stays valid because the list is not changed before the
                        // RemoveAt calls that use it.
                        DescIndex = DividasList.IndexOf(debt);
                    }
                }
            }

            // Rounded once after summing, e.g. 59.995 becomes 60.00, since AwayFromZero is used
            // instead of the default banker's rounding.
            PMS = Math.Round(PMS, 2, MidpointRounding.AwayFromZero);

            // The discount applies only if a reference exists and its tax_descqt is true; null or
            // false leads to removal of any old discount.
            if ((DividaRefQty == null ? false : DividaRefQty.Data.tax_descqt == true))
            {
                NeedVerify = true;
            }
            else
            {
                NeedVerify = false;
            }

            if (NeedVerify)
            {

                // The three tiers are tested in order and a later match overwrites an earlier one.
                // With thresholds of 3, 6 and 12 periods at 5, 10 and 15 percent, Ppp = 7 yields
                // 10. A tier with a threshold but no percentage sets 0, and if no threshold is
                // reached the percentage stays 0.
                if (DividaRefQty.Data.cpr_descppnper1.HasValue && DividaRefQty.Data.cpr_descppnper1 <= (Decimal?)Ppp)
                    AmountToReduc = DividaRefQty.Data.cpr_descppnper1p ?? 0;
                if (DividaRefQty.Data.cpr_descppnper2.HasValue && DividaRefQty.Data.cpr_descppnper2 <= (Decimal?)Ppp)
                    AmountToReduc = DividaRefQty.Data.cpr_descppnper2p ?? 0;
                if (DividaRefQty.Data.cpr_descppnper3.HasValue && DividaRefQty.Data.cpr_descppnper3 <= (Decimal?)Ppp)
                    AmountToReduc = DividaRefQty.Data.cpr_descppnper3p ?? 0;

                // A decimal overflow in the product is caught and treated as a reduction of 0,
                // which then counts as no discount.
                try
                {
                    // Example: PMS 120.00 at 10 percent gives 120.00 × 0.10 = 12.00.
                    TotalAmountReduced = PMS * (AmountToReduc / 100);
                }
                catch (Exception)
                {
                    TotalAmountReduced = 0;
                }


                // A zero result (no tier reached, a zero percentage, a zero PMS or a caught
                // overflow) goes to the branch that only removes an old discount.
                if(TotalAmountReduced!=0)
                {
                    // The discount is a new level-2 row under the same parent as the reference,
                    // with a fresh ListID so it never collides with existing rows.
                    Spo_selectDividasIndividuo DiscountData = new Spo_selectDividasIndividuo();
                    DiscountData.BILL = true;
                    // BillValue is the negated, rounded reduction, e.g. -12.00; this is the amount
                    // later added to the ancestor totals.
                    DiscountData.BillValue = Math.Round((TotalAmountReduced * -1),2,MidpointRounding.AwayFromZero);
                    // The description shows the reference's tax_descricao and the counted period
                    // total Ppp.
                    DiscountData.DescriptionToPresent = String.Format("Desconto de Pronto Pagamento de {0} [Pagamento de {1} periodo(s)]",DividaRefQty.Data.tax_descricao, Ppp);
                    DiscountData.HierarchyLevel = 2;
                    DiscountData.ListID = Guid.NewGuid();
                    DiscountData.ParentID = DividaRefQty.ParentID;
                    // Penalty, proration, tier and discount settings are copied from the reference
                    // so the row carries the enrolment's configuration.
                    DiscountData.Data.cpr_cenid = DividaRefQty.Data.cpr_cenid;
                    DiscountData.Data.cen_cfgmulta = DividaRefQty.Data.cen_cfgmulta;
                    DiscountData.Data.cen_cfgmultaadiar = DividaRefQty.Data.cen_cfgmultaadiar;
                    DiscountData.Data.cen_cfgmultadia = DividaRefQty.Data.cen_cfgmultadia;
                    DiscountData.Data.cen_cfgmultadia1 = DividaRefQty.Data.cen_cfgmultadia1;
                    DiscountData.Data.cen_cfgmultadia2 = DividaRefQty.Data.cen_cfgmultadia2;
                    DiscountData.Data.cen_cfgmultadia3 = DividaRefQty.Data.cen_cfgmultadia3;
                    DiscountData.Data.cen_cfgmultaforma = DividaRefQty.Data.cen_cfgmultaforma;
                    DiscountData.Data.cen_cfgmultatipo = DividaRefQty.Data.cen_cfgmultatipo;
                    DiscountData.Data.cen_cfgmultavp1 = DividaRefQty.Data.cen_cfgmultavp1;
                    DiscountData.Data.cen_cfgmultavp2 = DividaRefQty.Data.cen_cfgmultavp2;
                    DiscountData.Data.cen_cfgmultavp3 = DividaRefQty.Data.cen_cfgmultavp3;
                    DiscountData.Data.cen_cfgmultavp4 = DividaRefQty.Data.cen_cfgmultavp4;
                    DiscountData.Data.cen_descacumulaveis = DividaRefQty.Data.cen_descacumulaveis;
                    DiscountData.Data.cen_descforma = DividaRefQty.Data.cen_descforma;
                    DiscountData.Data.cpr_cfgpropfim = DividaRefQty.Data.cpr_cfgpropfim;
                    DiscountData.Data.cpr_cfgpropfimdia1 = DividaRefQty.Data.cpr_cfgpropfimdia1;
                    DiscountData.Data.cpr_cfgpropfimdia1p = DividaRefQty.Data.cpr_cfgpropfimdia1p;
                    DiscountData.Data.cpr_cfgpropfimdia2 = DividaRefQty.Data.cpr_cfgpropfimdia2;
                    DiscountData.Data.cpr_cfgpropfimdia2p = DividaRefQty.Data.cpr_cfgpropfimdia2p;
                    DiscountData.Data.cpr_cfgpropfimdia3 = DividaRefQty.Data.cpr_cfgpropfimdia3;
                    DiscountData.Data.cpr_cfgpropfimdia3p = DividaRefQty.Data.cpr_cfgpropfimdia3p;
                    DiscountData.Data.cpr_cfgpropfimdia4 = DividaRefQty.Data.cpr_cfgpropfimdia4;
                    DiscountData.Data.cpr_cfgpropfimdia4p = DividaRefQty.Data.cpr_cfgpropfimdia4p;
                    DiscountData.Data.cpr_cfgpropfimforma = DividaRefQty.Data.cpr_cfgpropfimforma;
                    DiscountData.Data.cpr_cfgpropinicio = DividaRefQty.Data.cpr_cfgpropinicio;
                    DiscountData.Data.cpr_cfgpropiniciodia1 = DividaRefQty.Data.cpr_cfgpropiniciodia1;
                    DiscountData.Data.cpr_cfgpropiniciodia1p = DividaRefQty.Data.cpr_cfgpropiniciodia1p;
                    DiscountData.Data.cpr_cfgpropiniciodia2 = DividaRefQty.Data.cpr_cfgpropiniciodia2;
                    DiscountData.Data.cpr_cfgpropiniciodia2p = DividaRefQty.Data.cpr_cfgpropiniciodia2p;
                    DiscountData.Data.cpr_cfgpropiniciodia3 = DividaRefQty.Data.cpr_cfgpropiniciodia3;
                    DiscountData.Data.cpr_cfgpropiniciodia3p = DividaRefQty.Data.cpr_cfgpropiniciodia3p;
                    DiscountData.Data.cpr_cfgpropiniciodia4 = DividaRefQty.Data.cpr_cfgpropiniciodia4;
                    DiscountData.Data.cpr_cfgpropiniciodia4p = DividaRefQty.Data.cpr_cfgpropiniciodia4p;
                    DiscountData.Data.cpr_cfgpropinicioforma = DividaRefQty.Data.cpr_cfgpropinicioforma;
                    DiscountData.Data.cpr_descppnper1 = DividaRefQty.Data.cpr_descppnper1;
                    DiscountData.Data.cpr_descppnper1p = DividaRefQty.Data.cpr_descppnper1p;
                    DiscountData.Data.cpr_descppnper2 = DividaRefQty.Data.cpr_descppnper2;
                    DiscountData.Data.cpr_descppnper2p = DividaRefQty.Data.cpr_descppnper2p;
                    DiscountData.Data.cpr_descppnper3 = DividaRefQty.Data.cpr_descppnper3;
                    DiscountData.Data.cpr_descppnper3p = DividaRefQty.Data.cpr_descppnper3p;
                    // Flags, counters and payment fields are reset rather than copied, so the row
                    // does not read as a fine, a mandatory charge or a row already in the
                    // database.
                    DiscountData.Data.DESCONTOUNITARIO = 0;
                    DiscountData.Data.EMULTA = false;
                    DiscountData.Data.E13 = false;
                    DiscountData.Data.EXISTENABD = false;
                    DiscountData.Data.FIMINSCRICAO = false;
                    DiscountData.Data.ind_ncont = DividaRefQty.Data.ind_ncont;
                    DiscountData.Data.ind_nome = DividaRefQty.Data.ind_nome;
                    DiscountData.Data.ind_nomecartao = DividaRefQty.Data.ind_nomecartao;
                    DiscountData.Data.ind_pais = DividaRefQty.Data.ind_pais;
                    // Start, charge and end dates are set to DateTime.MaxValue rather than copied
                    // from the reference.
                    DiscountData.Data.INICIODIVIDA = DateTime.MaxValue;
                    DiscountData.Data.ACOBRAREM = DateTime.MaxValue;
                    DiscountData.Data.ins_cprid = DividaRefQty.Data.ins_cprid;
                    DiscountData.Data.ins_dataultdeb = DividaRefQty.Data.ins_dataultdeb;
                    DiscountData.Data.ins_descod = DividaRefQty.Data.ins_descod;
                    DiscountData.Data.ins_desfamcod = DividaRefQty.Data.ins_desfamcod;
                    DiscountData.Data.ins_desfamperc = DividaRefQty.Data.ins_desfamperc;
                    DiscountData.Data.ins_desperc = DividaRefQty.Data.ins_desperc;
                    DiscountData.Data.ins_desprocod1 = DividaRefQty.Data.ins_desprocod1;
                    DiscountData.Data.ins_desprocod2 = DividaRefQty.Data.ins_desprocod2;
                    DiscountData.Data.ins_desprocod3 = DividaRefQty.Data.ins_desprocod3;
                    DiscountData.Data.ins_desprocod4 = DividaRefQty.Data.ins_desprocod4;
                    DiscountData.Data.ins_desprocod5 = DividaRefQty.Data.ins_desprocod5;
                    DiscountData.Data.ins_desprocod6 = DividaRefQty.Data.ins_desprocod6;
                    DiscountData.Data.ins_despronper1 = DividaRefQty.Data.ins_despronper1;
                    DiscountData.Data.ins_despronper2 = DividaRefQty.Data.ins_despronper2;
                    DiscountData.Data.ins_despronper3 = DividaRefQty.Data.ins_despronper3;
                    DiscountData.Data.ins_despronper4 = DividaRefQty.Data.ins_despronper4;
                    DiscountData.Data.ins_despronper5 = DividaRefQty.Data.ins_despronper5;
                    DiscountData.Data.ins_despronper6 = DividaRefQty.Data.ins_despronper6;
                    DiscountData.Data.ins_desproperc1 = DividaRefQty.Data.ins_desproperc1;
                    DiscountData.Data.ins_desproperc2 = DividaRefQty.Data.ins_desproperc2;
                    DiscountData.Data.ins_desproperc3 = DividaRefQty.Data.ins_desproperc3;
                    DiscountData.Data.ins_desproperc4 = DividaRefQty.Data.ins_desproperc4;
                    DiscountData.Data.ins_desproperc5 = DividaRefQty.Data.ins_desproperc5;
                    DiscountData.Data.ins_desproperc6 = DividaRefQty.Data.ins_desproperc6;
                    DiscountData.Data.ins_despropon1 = DividaRefQty.Data.ins_despropon1;
                    DiscountData.Data.ins_despropon2 = DividaRefQty.Data.ins_despropon2;
                    DiscountData.Data.ins_despropon3 = DividaRefQty.Data.ins_despropon3;
                    DiscountData.Data.ins_despropon4 = DividaRefQty.Data.ins_despropon4;
                    DiscountData.Data.ins_despropon5 = DividaRefQty.Data.ins_despropon5;
                    DiscountData.Data.ins_despropon6 = DividaRefQty.Data.ins_despropon6;
                    DiscountData.Data.ins_docempid = DividaRefQty.Data.ins_docempid;
                    DiscountData.Data.ins_doccentro = DividaRefQty.Data.ins_doccentro;
                    DiscountData.Data.ins_doccodtd = DividaRefQty.Data.ins_doccodtd;
                    DiscountData.Data.ins_docnumero = DividaRefQty.Data.ins_docnumero;
                    DiscountData.Data.ins_id = DividaRefQty.Data.ins_id;
                    DiscountData.Data.ins_indid = DividaRefQty.Data.ins_indid;
                    DiscountData.Data.ins_inicio = DividaRefQty.Data.ins_inicio;
                    DiscountData.Data.ins_ivacod = DividaRefQty.Data.ins_ivacod;
                    DiscountData.Data.ins_ivaperc = DividaRefQty.Data.ins_ivaperc;
                    DiscountData.Data.ins_japago = 0;
                    DiscountData.Data.ins_jarenovou = 0;
                    DiscountData.Data.ins_npagam = 0;
                    DiscountData.Data.ins_nperiodos = 0;
                    DiscountData.Data.ins_pago = 0;
                    // ins_preco holds the same negative amount as BillValue; the same line also
                    // copies ins_prmid.
                    DiscountData.Data.ins_preco = DiscountData.BillValue;DiscountData.Data.ins_prmid = DividaRefQty.Data.ins_prmid;
                    DiscountData.Data.ins_ptindid = DividaRefQty.Data.ins_ptindid;
                    DiscountData.Data.ins_qtacumulada = 0;
                    DiscountData.Data.ins_qtconsumida = 0;
                    DiscountData.Data.ins_quant = Quantity;
                    // ins_refid points back to the enrolment id of the reference.
                    DiscountData.Data.ins_refid = DividaRefQty.Data.ins_id;
                    DiscountData.Data.ins_renovoude = null;
                    DiscountData.Data.ins_respentid = DividaRefQty.Data.ins_respentid;
                    DiscountData.Data.ins_respindid = DividaRefQty.Data.ins_respindid;
                    DiscountData.Data.ins_termino = DividaRefQty.Data.ins_termino;
                    // Tagging the row "Q" is what lets the next call find it through FoundQtyDesc
                    // and keeps it out of the period and amount sums.
                    DiscountData.Data.ins_tipo = "Q";
                    DiscountData.Data.ins_tsusid = DividaRefQty.Data.ins_tsusid;
                    DiscountData.Data.ins_txpid = DividaRefQty.Data.ins_txpid;
                    DiscountData.Data.ins_ultvisita = DividaRefQty.Data.ins_ultvisita;
                    DiscountData.Data.NLINHA = (-1 * DividaRefQty.Data.NLINHA);
                    DiscountData.Data.OBRIGATORIO = false;
                    DiscountData.Data.PARARENOVAR = false;
                    DiscountData.Data.pro_tipo = DividaRefQty.Data.pro_tipo;
                    DiscountData.Data.QUANTIDADEDIVIDA = 1;
                    DiscountData.Data.tax_acumulasessoes = DividaRefQty.Data.tax_acumulasessoes;
                    DiscountData.Data.tax_des01 = DividaRefQty.Data.tax_des01;
                    DiscountData.Data.tax_des02 = DividaRefQty.Data.tax_des02;
                    DiscountData.Data.tax_des03 = DividaRefQty.Data.tax_des03;
                    DiscountData.Data.tax_des04 = DividaRefQty.Data.tax_des04;
                    DiscountData.Data.tax_des05 = DividaRefQty.Data.tax_des05;
                    DiscountData.Data.tax_des06 = DividaRefQty.Data.tax_des06;
                    DiscountData.Data.tax_des07 = DividaRefQty.Data.tax_des07;
                    DiscountData.Data.tax_des08 = DividaRefQty.Data.tax_des08;
                    DiscountData.Data.tax_des09 = DividaRefQty.Data.tax_des09;
                    DiscountData.Data.tax_des10 = DividaRefQty.Data.tax_des10;
                    DiscountData.Data.tax_des11 = DividaRefQty.Data.tax_des11;
                    DiscountData.Data.tax_des12 = DividaRefQty.Data.tax_des12;
                    DiscountData.Data.tax_descfam = DividaRefQty.Data.tax_descfam;
                    // tax_descqt is cleared, so if this row is ever taken as the reference it
                    // cannot itself enable a discount.
                    DiscountData.Data.tax_descqt = null;
                    DiscountData.Data.tax_descricao = DividaRefQty.Data.tax_descricao;
                    DiscountData.Data.tax_diasvalidade = DividaRefQty.Data.tax_diasvalidade;
                    DiscountData.Data.tax_fixo01 = DividaRefQty.Data.tax_fixo01;
                    DiscountData.Data.tax_fixo02 = DividaRefQty.Data.tax_fixo02;
                    DiscountData.Data.tax_fixo03 = DividaRefQty.Data.tax_fixo03;
                    DiscountData.Data.tax_fixo04 = DividaRefQty.Data.tax_fixo04;
                    DiscountData.Data.tax_fixo05 = DividaRefQty.Data.tax_fixo05;
                    DiscountData.Data.tax_fixo06 = DividaRefQty.Data.tax_fixo06;
                    DiscountData.Data.tax_fixo07 = DividaRefQty.Data.tax_fixo07;
                    DiscountData.Data.tax_fixo08 = DividaRefQty.Data.tax_fixo08;
                    DiscountData.Data.tax_fixo09 = DividaRefQty.Data.tax_fixo09;
                    DiscountData.Data.tax_fixo10 = DividaRefQty.Data.tax_fixo10;
                    DiscountData.Data.tax_fixo11 = DividaRefQty.Data.tax_fixo11;
                    DiscountData.Data.tax_fixo12 = DividaRefQty.Data.tax_fixo12;
                    DiscountData.Data.tax_fixos = DividaRefQty.Data.tax_fixos;
                    DiscountData.Data.tax_ivacod = DividaRefQty.Data.tax_ivacod;
                    DiscountData.Data.tax_multa = DividaRefQty.Data.tax_multa;
                    DiscountData.Data.tax_ndias = DividaRefQty.Data.tax_ndias;
                    DiscountData.Data.tax_nXpmes = DividaRefQty.Data.tax_nXpmes;
                    DiscountData.Data.tax_nXpsemana = DividaRefQty.Data.tax_nXpsemana;
                    DiscountData.Data.tax_nXpsemanahor = DividaRefQty.Data.tax_nXpsemanahor;
                    DiscountData.Data.tax_per01 = DividaRefQty.Data.tax_per01;
                    DiscountData.Data.tax_per02 = DividaRefQty.Data.tax_per02;
                    DiscountData.Data.tax_per03 = DividaRefQty.Data.tax_per03;
                    DiscountData.Data.tax_per04 = DividaRefQty.Data.tax_per04;
                    DiscountData.Data.tax_per05 = DividaRefQty.Data.tax_per05;
                    DiscountData.Data.tax_per06 = DividaRefQty.Data.tax_per06;
                    DiscountData.Data.tax_per07 = DividaRefQty.Data.tax_per07;
                    DiscountData.Data.tax_per08 = DividaRefQty.Data.tax_per08;
                    DiscountData.Data.tax_per09 = DividaRefQty.Data.tax_per09;
                    DiscountData.Data.tax_per10 = DividaRefQty.Data.tax_per10;
                    DiscountData.Data.tax_per11 = DividaRefQty.Data.tax_per11;
                    DiscountData.Data.tax_per12 = DividaRefQty.Data.tax_per12;
                    DiscountData.Data.tax_perciva = DividaRefQty.Data.tax_perciva;
                    DiscountData.Data.tax_pontosins = 0;
                    DiscountData.Data.tax_pontosper = 0;
                    DiscountData.Data.tax_pontosren = 0;
                    DiscountData.Data.tax_preco = DividaRefQty.Data.tax_preco;
                    DiscountData.Data.tax_promid = DividaRefQty.Data.tax_promid;
                    DiscountData.Data.tax_prominicio = DividaRefQty.Data.tax_prominicio;
                    DiscountData.Data.tax_promtermino = DividaRefQty.Data.tax_promtermino;
                    DiscountData.Data.tax_propfim = DividaRefQty.Data.tax_propfim;
                    DiscountData.Data.tax_propinicio = DividaRefQty.Data.tax_propinicio;
                    DiscountData.Data.tax_qtpost01 = DividaRefQty.Data.tax_qtpost01;
                    DiscountData.Data.tax_qtpost02 = DividaRefQty.Data.tax_qtpost02;
                    DiscountData.Data.tax_qtpost03 = DividaRefQty.Data.tax_qtpost03;
                    DiscountData.Data.tax_qtpost04 = DividaRefQty.Data.tax_qtpost04;
                    DiscountData.Data.tax_qtpost05 = DividaRefQty.Data.tax_qtpost05;
                    DiscountData.Data.tax_qtpost06 = DividaRefQty.Data.tax_qtpost06;
                    DiscountData.Data.tax_qtpost07 = DividaRefQty.Data.tax_qtpost07;
                    DiscountData.Data.tax_qtpost08 = DividaRefQty.Data.tax_qtpost08;
                    DiscountData.Data.tax_qtpost09 = DividaRefQty.Data.tax_qtpost09;
                    DiscountData.Data.tax_qtpost10 = DividaRefQty.Data.tax_qtpost10;
                    DiscountData.Data.tax_qtpost11 = DividaRefQty.Data.tax_qtpost11;
                    DiscountData.Data.tax_qtpost12 = DividaRefQty.Data.tax_qtpost12;
                    DiscountData.Data.tax_quant = DividaRefQty.Data.tax_quant;
                    DiscountData.Data.tax_renaut = DividaRefQty.Data.tax_renaut;
                    DiscountData.Data.tax_renovacao = DividaRefQty.Data.tax_renovacao;
                    DiscountData.Data.tax_renovapara = DividaRefQty.Data.tax_renovapara;
                    DiscountData.Data.tax_suspensoes = DividaRefQty.Data.tax_suspensoes;
                    DiscountData.Data.tax_tipo = DividaRefQty.Data.tax_tipo;
                    DiscountData.Data.tax_unidmed = DividaRefQty.Data.tax_unidmed;
                    DiscountData.Data.tax_unidmedren = DividaRefQty.Data.tax_unidmedren;
                    DiscountData.Data.tax_val01 = DividaRefQty.Data.tax_val01;
                    DiscountData.Data.tax_val02 = DividaRefQty.Data.tax_val02;
                    DiscountData.Data.tax_val03 = DividaRefQty.Data.tax_val03;
                    DiscountData.Data.tax_val04 = DividaRefQty.Data.tax_val04;
                    DiscountData.Data.tax_val05 = DividaRefQty.Data.tax_val05;
                    DiscountData.Data.tax_val06 = DividaRefQty.Data.tax_val06;
                    DiscountData.Data.tax_val07 = DividaRefQty.Data.tax_val07;
                    DiscountData.Data.tax_val08 = DividaRefQty.Data.tax_val08;
                    DiscountData.Data.tax_val09 = DividaRefQty.Data.tax_val09;
                    DiscountData.Data.tax_val10 = DividaRefQty.Data.tax_val10;
                    DiscountData.Data.tax_val11 = DividaRefQty.Data.tax_val11;
                    DiscountData.Data.tax_val12 = DividaRefQty.Data.tax_val12;
                    DiscountData.Data.tax_valpost01 = DividaRefQty.Data.tax_valpost01;
                    DiscountData.Data.tax_valpost02 = DividaRefQty.Data.tax_valpost02;
                    DiscountData.Data.tax_valpost03 = DividaRefQty.Data.tax_valpost03;
                    DiscountData.Data.tax_valpost04 = DividaRefQty.Data.tax_valpost04;
                    DiscountData.Data.tax_valpost05 = DividaRefQty.Data.tax_valpost05;
                    DiscountData.Data.tax_valpost06 = DividaRefQty.Data.tax_valpost06;
                    DiscountData.Data.tax_valpost07 = DividaRefQty.Data.tax_valpost07;
                    DiscountData.Data.tax_valpost08 = DividaRefQty.Data.tax_valpost08;
                    DiscountData.Data.tax_valpost09 = DividaRefQty.Data.tax_valpost09;
                    DiscountData.Data.tax_valpost10 = DividaRefQty.Data.tax_valpost10;
                    DiscountData.Data.tax_valpost11 = DividaRefQty.Data.tax_valpost11;
                    DiscountData.Data.tax_valpost12 = DividaRefQty.Data.tax_valpost12;
                    DiscountData.Data.TERMINODIVIDA = DateTime.MaxValue;
                    // Unit and owed values carry the same negated, rounded amount as BillValue.
                    DiscountData.Data.UNITARIOCOMDESCONTO = Math.Round((TotalAmountReduced * -1), 2, MidpointRounding.AwayFromZero);
                    DiscountData.Data.VALOREMDIVIDA = Math.Round((TotalAmountReduced * -1), 2, MidpointRounding.AwayFromZero);
                    // For a positive reduction these values are already negative and nothing
                    // changes. A positive value, which arises only from a negative reduction, is
                    // flipped to negative. ins_preco equals the unit value, so its check holds
                    // whenever the unit value is positive.
                    if ((DiscountData.Data.UNITARIOCOMDESCONTO>0) && (DiscountData.Data.ins_preco>0)) DiscountData.Data.UNITARIOCOMDESCONTO *=QtyFactor;
                    if (DiscountData.Data.VALOREMDIVIDA>0) DiscountData.Data.VALOREMDIVIDA *=QtyFactor;
                    // No old discount exists, so the new row is appended and its amount is added
                    // to the ancestor totals.
                    if (!FoundQtyDesc)
                    {
                        DividasList.Add(DiscountData);
                        // The row's ParentID is first matched to a level-1 row. If one is found,
                        // that row's own ParentID leads to the level-0 row, and both totals get
                        // the discount added. Example: totals 100.00 and 250.00 with a -12.00
                        // discount become 88.00 and 238.00.
                        Spo_selectDividasIndividuo Tax = DividasList.Where(T => T.ListID == DiscountData.ParentID && T.HierarchyLevel == 1).FirstOrDefault();
                        if (Tax != null)
                        {
                            Tax.BillValue += DiscountData.BillValue;
                            Spo_selectDividasIndividuo Price = DividasList.Where(T => T.ListID == Tax.ParentID && T.HierarchyLevel == 0).FirstOrDefault();
                            if (Price != null)
                                Price.BillValue += DiscountData.BillValue;
                        }
                        else
                        {
                            // When the parent is not a level-1 row, ParentID is matched directly
                            // to a level-0 row; if neither lookup finds a row, no totals change.
                            Spo_selectDividasIndividuo Price = DividasList.Where(T => T.ListID == DiscountData.ParentID && T.HierarchyLevel == 0).FirstOrDefault();
                            if (Price != null)
                                Price.BillValue += DiscountData.BillValue;
                        }
                    }
                    else
                    {
                        // The old row's amount is subtracted from the ancestors found through the
                        // old row's ParentID. The old row is then removed, the new one appended,
                        // and the new amount added to those same ancestors. Example: old -10.00,
                        // new -12.00 and a level-1 total of 90.00 give 100.00 and then 88.00.
                        Spo_selectDividasIndividuo OldDiscount = DividasList[DescIndex];
                        Spo_selectDividasIndividuo Tax = DividasList.Where(T => T.ListID == OldDiscount.ParentID && T.HierarchyLevel == 1).FirstOrDefault();
                        Spo_selectDividasIndividuo Price;
                        if (Tax != null)
                        {
                            Tax.BillValue -= OldDiscount.BillValue;
                            Price = DividasList.Where(T => T.ListID == Tax.ParentID && T.HierarchyLevel == 0).FirstOrDefault();
                            if (Price != null)
                                Price.BillValue -= OldDiscount.BillValue;
                        }
                        else
                        {
                            Price = DividasList.Where(T => T.ListID == OldDiscount.ParentID && T.HierarchyLevel == 0).FirstOrDefault();
                            if (Price != null)
                                Price.BillValue -= OldDiscount.BillValue;
                        }
                        // The removal uses the index taken during the scan, which still points at
                        // the old row because nothing was added or removed in between.
                        DividasList.RemoveAt(DescIndex);
                        DividasList.Add(DiscountData);
                        // Tax and Price were looked up through the old row's ParentID, while the
                        // new row's ParentID comes from the reference.
                        if (Tax != null)
                            Tax.BillValue += DiscountData.BillValue;
                        if (Price != null)
                            Price.BillValue += DiscountData.BillValue;
                    }
                }
                else
                {
                    // The reduction came out zero, so an existing discount no longer applies: its
                    // amount is backed out of the ancestors and the row is removed. Without an old
                    // row, nothing changes.
                    if (FoundQtyDesc)
                    {
                        Spo_selectDividasIndividuo OldDiscount = DividasList[DescIndex];
                        Spo_selectDividasIndividuo Tax = DividasList.Where(T => T.ListID == OldDiscount.ParentID && T.HierarchyLevel == 1).FirstOrDefault();
                        if (Tax != null)
                        {
                            Tax.BillValue -= OldDiscount.BillValue;
                            Spo_selectDividasIndividuo Price = DividasList.Where(T => T.ListID == Tax.ParentID && T.HierarchyLevel == 0).FirstOrDefault();
                            if (Price != null)
                                Price.BillValue -= OldDiscount.BillValue;
                        }
                        else
                        {
                            Spo_selectDividasIndividuo Price = DividasList.Where(T => T.ListID == OldDiscount.ParentID && T.HierarchyLevel == 0).FirstOrDefault();
                            if (Price != null)
                                Price.BillValue -= OldDiscount.BillValue;
                        }
                        // After this the parent totals and the list no longer include the old
                        // discount.
                        DividasList.RemoveAt(DescIndex);
                    }
                }


            }
            else
            {
                // The discount is not enabled for this enrolment, so an old "Q" row is backed out
                // of the ancestor totals and removed in the same way as above.
                if (FoundQtyDesc)
                {
                    Spo_selectDividasIndividuo OldDiscount = DividasList[DescIndex];
                    Spo_selectDividasIndividuo Tax = DividasList.Where(T => T.ListID == OldDiscount.ParentID && T.HierarchyLevel == 1).FirstOrDefault();
                    if (Tax != null)
                    {
                        Tax.BillValue -= OldDiscount.BillValue;
                        Spo_selectDividasIndividuo Price = DividasList.Where(T => T.ListID == Tax.ParentID && T.HierarchyLevel == 0).FirstOrDefault();
                        if (Price != null)
                            Price.BillValue -= OldDiscount.BillValue;
                    }
                    else
                    {
                        Spo_selectDividasIndividuo Price = DividasList.Where(T => T.ListID == OldDiscount.ParentID && T.HierarchyLevel == 0).FirstOrDefault();
                        if (Price != null)
                            Price.BillValue -= OldDiscount.BillValue;
                    }
                    // Removing at DescIndex relies on the list being unchanged since the scan.
                    DividasList.RemoveAt(DescIndex);
                }
            }
        }

    }
}
