/*
 * Builds one billing document graph in memory from a single debit item for a member: a master
 * record, one detail line, its justification row and one VAT summary per VAT code. It opens its
 * own data context when none is passed, and disposes that one context at the end. It fills the
 * master from the member, the member's card and the inscription, and the detail and justification
 * from the item's prices, quantity and discounts. It then runs a totals pass: discounts are signed
 * against the unit price, amounts are rounded, and VAT incidence and VAT amounts go into the
 * master. The graph is returned without being added to a context or saved.
 */
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Printing.EPrint.Document;
using Shared.Printing.EPrint.Interfaces;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using TXTextControl;
using TXTextControl.DocumentServer;

namespace ESPORT.BLL
{
    public partial class Dividas
    {
        #region [METHODS] GET, UPDATE, INSERT and REMOVE from database

        /// <summary>
        /// Returns the new master with its detail, justification and VAT rows attached. The context
        /// is passed by ref: when it is null, a new instance is assigned to the caller's variable
        /// and disposed before returning. Member and Item.Inscription must be non-null.
        /// DocumentType needs at least two characters, because its first two letters are compared
        /// with "ND" throughout.
        /// </summary>
        public static spodocumentos_master CreateDocumentStructureFromDebitItem(ref ESDataModel ctx, DebitItem Item, string BillingCenter, string DocumentType, spoindividuos Member, Guid UserId)
        {
            // Multiplier used only to flip a sign: a discount multiplied by -1 changes from
            // positive to negative or back.
            int iDocSignal = -1;

            // An inscription with no document company is billed under company 1. The same fallback
            // is repeated when the master's company is set below.
            int iEmpID = Item.Inscription.ins_docempid ?? 1;
            var Company = ctx?.empresa.FirstOrDefault(e => e.emp_id == iEmpID);
            bool ItemIsChargeable = Company?.emp_bloqueado ?? false;

            List<spodocumentos_master> documentsToSave = new List<spodocumentos_master>();
            // Amount fields start at zero so the running sums in the totals pass add onto a
            // number.
            spodocumentos_master newDocument = new spodocumentos_master() { cma_desconto = 0, cma_iliquido = 0, cma_ivaintermedio = 0, cma_ivaisento = 0, cma_ivanormal = 0, cma_ivaoutros = 0, cma_ivareduzido = 0 };
            spodocumentos_detalhe newDetail = new spodocumentos_detalhe() { cde_quant = 0, cde_valordesconto = 0, cde_valordescquant = 0, cde_valormulta = 0 };
            spodocumentos_justificacao newJustification = new spodocumentos_justificacao() { jus_quant = 0, jus_valordesconto = 0, jus_valordescquant = 0, jus_valormulta = 0 };
            // These two values hold the inscription type and start date of the justification being
            // filled. A change in either one closes that row and opens a new one.
            string taxType = null;
            DateTime periodType = new DateTime();

            newDocument.cma_indid = null;
            newDetail.cde_id = Guid.NewGuid();
            newDetail.cde_insid = null;
            newJustification.jus_id = Guid.NewGuid();
            newDocument.cma_empid = Item.Inscription.ins_docempid ?? 1;
            newDocument.cma_centro = BillingCenter;
            newDocument.cma_codtd = DocumentType;
            newDocument.cma_dataemi = DateTime.Now;
            newDocument.cma_indid = Member.ind_id;
            newDocument.cma_nif = Member.ind_ncont;
            newDocument.cma_nome = Member.ind_nome;
            newDocument.cma_opinsert = UserId;
            newDocument.cma_opmodified = UserId;
            newDocument.cma_pais = Member.ind_pais;
            newDocument.cma_status = true;
            newDocument.cma_via = 0;
            newDocument.cma_morada = Member.ind_morada1 + " " + Member.ind_morada2;
            newDocument.cma_codpostal = Member.ind_codpostal;
            // For inscriptions of type "Q" no period is tracked. For every other type, ins_inicio
            // must have a value, or .Value throws.
            if (Item.Inscription.ins_tipo != "Q")
            {
                taxType = Item.Inscription.ins_tipo;
                periodType = Item.Inscription.ins_inicio.Value;
            }

            bool disposeContext = false;
            try
            {
                // The context is created here only when the caller gave none, and the flag makes
                // the finally block dispose only that instance. The timeout of Int32.MaxValue
                // seconds removes any practical limit on command time.
                if (ctx == null)
                {
                    ctx = EFLoader.LoadInstance();
                    ctx.Database.CommandTimeout = Int32.MaxValue;
                    disposeContext = true;
                }
                // The inscription's VAT code must exist in spoiva; if it is missing, taxRate is
                // null and the next line throws.
                var taxRate = ctx.spoiva.FirstOrDefault(p => p.iva_cod == Item.Inscription.ins_ivacod);
                newDocument.cma_ivacodregiao = taxRate.iva_codregiao;
                // Among the member's cards, the one with the highest car_tipo supplies the card
                // number fields. A member with no card leaves them unset.
                var Card = ctx.spocartoes.Where(C => C.car_indid == Member.ind_id)?.OrderByDescending(p => p.car_tipo).FirstOrDefault();
                if (Card != null)
                {
                    newDocument.cma_visnum = Card.car_visnum;
                    newDocument.cma_visstr = Card.car_visstr;
                }
                newDetail.cde_empid = newDocument.cma_empid;
                newDetail.cde_centro = newDocument.cma_centro;
                newDetail.cde_codtd = newDocument.cma_codtd;
                // The detail copies the master's number as it stands; nothing in this method
                // assigns cma_numero.
                newDetail.cde_numero = newDocument.cma_numero;
                newDetail.cde_codti = Item.Inscription.ins_ivacod;
                newDetail.cde_perciva = Item.Inscription.ins_ivaperc;
                if (Item.UDDiscount != null)
                {
                    newDetail.cde_descod = Item.UDDiscount.des_id;
                    newDetail.cde_desperc = Item.UDDiscount.des_percdesc;
                }
                else
                {
                    newDetail.cde_descod = null;
                    newDetail.cde_desperc = null;
                }
                newDetail.cde_descricao = Item.Desc;
                // The description gets a date suffix. A monthly tax with no estimated document
                // gets a range from the start day and month to the full end date, or one full date
                // when start and end are equal. An item with an estimated document code gets the
                // start date after the resource word.
                if (Item.Inscription.spotaxas != null && Item.Inscription.ins_doccodtd == null)
                {
                    // The tax type is compared case-insensitively with the name of the
                    // Tax_Tipo.mensal enum value.
                    if (Item.Inscription.spotaxas.tax_tipo.ToUpper() == Tax_Tipo.mensal.ToString().ToUpper())
                    {
                        if (Item.UDInitialDate != Item.EndingDate)
                        {
                            newDetail.cde_descricao += " " + Internal.de + " " + DateUtilities.DayMonth(Item.UDInitialDate) + " " + Internal.a + " " + DateUtilities.DayMonthYear(Item.EndingDate);
                        }
                        else
                        {
                            newDetail.cde_descricao += " " + DateUtilities.DayMonthYear(Item.UDInitialDate);
                        }
                    }
                }
                else if (Item.Inscription.ins_doccodtd != null)
                {
                    newDetail.cde_descricao += " " + Internal.de + " " + DateUtilities.DayMonthYear(Item.UDInitialDate);
                }

                // A failed schedule lookup is swallowed and only leaves the notes without schedule
                // text. The inscription notes are later appended after this text.
                try
                {
                    // The stored procedure returns schedule lines for the inscription, its tax
                    // unit and the item's date range. Each DESCRICAO goes on its own line. If
                    // spotaxas is null, the access throws and the catch below drops it.
                    List<spo_selectInscricaoHorario_Result> aux = ctx.spo_selectInscricaoHorario(Item.Inscription.ins_id, Item.Inscription.spotaxas.tax_unidut, Item.UDInitialDate, Item.EndingDate).ToList();
                    string auxString = "";
                    foreach (spo_selectInscricaoHorario_Result item in aux)
                    {
                        auxString += item.DESCRICAO + Environment.NewLine;
                    }
                    // At this point cde_obs is still empty, so the schedule text makes up the
                    // whole note, and the inscription notes are appended after it below.
                    newDetail.cde_obs = auxString + newDetail.cde_obs;
                }
                catch (Exception)
                {

                }



                newDetail.cde_desfamcod = Item.Inscription.ins_desfamcod;
                newDetail.cde_desfamperc = Item.Inscription.ins_desfamperc;
                // Picks the first of six progressive-discount tiers whose percentage is set and
                // whose payment limit is still above the number of payments made. Example: with
                // ins_npagam 3, a tier-1 limit of 3 fails because 3 > 3 is false, and a tier-2
                // limit of 6 is chosen. If no tier qualifies, both fields are cleared.
                if (Item.Inscription.ins_desproperc1 != null && Item.Inscription.ins_despronper1 > Item.Inscription.ins_npagam)
                {
                    newDetail.cde_desprocod = Item.Inscription.ins_desprocod1;
                    newDetail.cde_desproperc = Item.Inscription.ins_desproperc1;
                }
                else if (Item.Inscription.ins_desproperc2 != null && Item.Inscription.ins_despronper2 > Item.Inscription.ins_npagam)
                {
                    newDetail.cde_desprocod = Item.Inscription.ins_desprocod2;
                    newDetail.cde_desproperc = Item.Inscription.ins_desproperc2;
                }
                else if (Item.Inscription.ins_desproperc3 != null && Item.Inscription.ins_despronper3 > Item.Inscription.ins_npagam)
                {
                    newDetail.cde_desprocod = Item.Inscription.ins_desprocod3;
                    newDetail.cde_desproperc = Item.Inscription.ins_desproperc3;
                }
                else if (Item.Inscription.ins_desproperc4 != null && Item.Inscription.ins_despronper4 > Item.Inscription.ins_npagam)
                {
                    newDetail.cde_desprocod = Item.Inscription.ins_desprocod4;
                    newDetail.cde_desproperc = Item.Inscription.ins_desproperc4;
                }
                else if (Item.Inscription.ins_desproperc5 != null && Item.Inscription.ins_despronper5 > Item.Inscription.ins_npagam)
                {
                    newDetail.cde_desprocod = Item.Inscription.ins_desprocod5;
                    newDetail.cde_desproperc = Item.Inscription.ins_desproperc5;
                }
                else if (Item.Inscription.ins_desproperc6 != null && Item.Inscription.ins_despronper6 > Item.Inscription.ins_npagam)
                {
                    newDetail.cde_desprocod = Item.Inscription.ins_desprocod6;
                    newDetail.cde_desproperc = Item.Inscription.ins_desproperc6;
                }
                else
                {
                    newDetail.cde_desprocod = null;
                    newDetail.cde_desproperc = null;
                }
                // A zero percentage with no discount code is stored as null rather than 0; the
                // family discount below follows the same rule.
                if (newDetail.cde_descod == null && newDetail.cde_desperc == 0)
                    newDetail.cde_desperc = null;
                if (newDetail.cde_desfamcod == null && newDetail.cde_desfamperc == 0)
                    newDetail.cde_desfamperc = null;
                // A debit item with no prior detail id is tied to its own inscription. Otherwise
                // the inscription of that earlier detail is reused. If the lookup fails, finds
                // nothing (the property access then throws and is caught), or finds no inscription
                // id, the item's inscription is used.
                if (Item.Dce_id == null)
                {
                    newDetail.cde_insid = Item.Inscription.ins_id;
                }
                else
                {
                    Guid? guid = null;
                    try
                    {
                        guid = ctx.spodocumentos_detalhe.FirstOrDefault(d => d.cde_id == Item.Dce_id).cde_insid;
                    }
                    catch (Exception) { }
                    if (guid != null)
                        newDetail.cde_insid = guid;
                    else
                        newDetail.cde_insid = Item.Inscription.ins_id;
                }
                newDetail.cde_obs = string.IsNullOrEmpty(newDetail.cde_obs) ? Item.Inscription.ins_obs : newDetail.cde_obs + Item.Inscription.ins_obs;
                // cde_quant starts at 0, so this gives the item quantity, or 0 when it is null.
                newDetail.cde_quant = newDetail.cde_quant + Convert.ToDecimal(Item.UDQuantity ?? 0);
                newDetail.cde_punit = Item.UDUnitPrice;
                newDetail.cde_valormulta = 0;
                newDetail.cde_estempid = Item.Inscription.ins_docempid;
                newDetail.cde_estcentro = Item.Inscription.ins_doccentro;
                newDetail.cde_estcodtd = Item.Inscription.ins_doccodtd;
                newDetail.cde_estnumero = Item.Inscription.ins_docnumero;
                // Links the new detail to the earlier detail the item was raised from, if there is
                // one.
                newDetail.cde_cdeid = Item.Dce_id;
                if (Item.Inscription.ins_tipo != "Q")
                {
                    // Because taxType and periodType were taken from this same inscription at the
                    // start, this check compares them with the values recorded there.
                    if (taxType != Item.Inscription.ins_tipo || periodType != Item.Inscription.ins_inicio)
                    {
                        newDetail.spodocumentos_justificacao.Add(newJustification);
                        if (Item.Inscription.ins_tipo != "Q")
                        {
                            taxType = Item.Inscription.ins_tipo;
                            periodType = Item.Inscription.ins_inicio.Value;
                        }
                        newJustification = new spodocumentos_justificacao() { jus_quant = 0, jus_valordesconto = 0, jus_valordescquant = 0, jus_valormulta = 0 };
                        newJustification.jus_id = Guid.NewGuid();
                    }
                    // jus_anomes is the inscription start month in yyyyMM form. jus_anomesdif is
                    // the later of that month and the current month. A start month in the past
                    // therefore records the current month, and a future start month keeps its own
                    // value.
                    newJustification.jus_anomes = Item.Inscription.ins_inicio.Value.ToString("yyyyMM");
                    if (Convert.ToInt32(newJustification.jus_anomes) > Convert.ToInt32(DateTime.Today.ToString("yyyyMM")))
                    {
                        newJustification.jus_anomesdif = Item.Inscription.ins_inicio.Value.ToString("yyyyMM");
                    }
                    else
                    {
                        newJustification.jus_anomesdif = DateTime.Today.ToString("yyyyMM");
                    }
                    newJustification.jus_cdeid = newDetail.cde_id;
                    newJustification.jus_codti = Item.Inscription.ins_ivacod;
                    newJustification.jus_perciva = Item.Inscription.ins_ivaperc;
                    if (Item.UDDiscount != null)
                    {
                        newJustification.jus_descod = Item.UDDiscount.des_id;
                        newJustification.jus_desperc = Item.UDDiscount.des_percdesc;
                    }
                    else
                    {
                        newJustification.jus_descod = null;
                        newJustification.jus_desperc = null;
                    }
                    newJustification.jus_desfamcod = Item.Inscription.ins_desfamcod;
                    newJustification.jus_desfamperc = Item.Inscription.ins_desfamperc;
                    if (Item.Inscription.ins_desproperc1 != null && Item.Inscription.ins_despronper1 > Item.Inscription.ins_npagam)
                    {
                        newJustification.jus_desprocod = Item.Inscription.ins_desprocod1;
                        newJustification.jus_desproperc = Item.Inscription.ins_desproperc1;
                    }
                    else if (Item.Inscription.ins_desproperc2 != null && Item.Inscription.ins_despronper2 > Item.Inscription.ins_npagam)
                    {
                        newJustification.jus_desprocod = Item.Inscription.ins_desprocod2;
                        newJustification.jus_desproperc = Item.Inscription.ins_desproperc2;
                    }
                    else if (Item.Inscription.ins_desproperc3 != null && Item.Inscription.ins_despronper3 > Item.Inscription.ins_npagam)
                    {
                        newJustification.jus_desprocod = Item.Inscription.ins_desprocod3;
                        newJustification.jus_desproperc = Item.Inscription.ins_desproperc3;
                    }
                    else if (Item.Inscription.ins_desproperc4 != null && Item.Inscription.ins_despronper4 > Item.Inscription.ins_npagam)
                    {
                        newJustification.jus_desprocod = Item.Inscription.ins_desprocod4;
                        newJustification.jus_desproperc = Item.Inscription.ins_desproperc4;
                    }
                    else if (Item.Inscription.ins_desproperc5 != null && Item.Inscription.ins_despronper5 > Item.Inscription.ins_npagam)
                    {
                        newJustification.jus_desprocod = Item.Inscription.ins_desprocod5;
                        newJustification.jus_desproperc = Item.Inscription.ins_desproperc5;
                    }
                    else if (Item.Inscription.ins_desproperc6 != null && Item.Inscription.ins_despronper6 > Item.Inscription.ins_npagam)
                    {
                        newJustification.jus_desprocod = Item.Inscription.ins_desprocod6;
                        newJustification.jus_desproperc = Item.Inscription.ins_desproperc6;
                    }
                    else
                    {
                        newJustification.jus_desprocod = null;
                        newJustification.jus_desproperc = null;
                    }
                    if (newJustification.jus_descod == null && newJustification.jus_desperc == 0)
                        newJustification.jus_desperc = null;
                    if (newJustification.jus_desfamcod == null && newJustification.jus_desfamperc == 0)
                        newJustification.jus_desfamperc = null;
                    newJustification.jus_dtinicio = Item.UDInitialDate;
                    newJustification.jus_dttermino = Item.EndingDate;
                    newJustification.jus_punit = Item.UDUnitPrice;
                    newJustification.jus_quant = Item.UDQuantity != null ? Convert.ToDecimal(Item.UDQuantity) : 0;
                    newJustification.jus_valordesconto = Item.DiscountValue;
                    // Both branches apply the same steps. First, a discount with the same sign as
                    // the unit price is negated, so it always reduces the line. Second, when the
                    // item carries a total and a nonzero discount, the discount is reset so that
                    // quantity times price plus discount equals that total. Example: 2 × 10 with
                    // discount 3 becomes -3. With TotalValue 18, 20 - 3 = 17 does not match 18, so
                    // the discount becomes 18 - 20 = -2.
                    if (DocumentType.Substring(0, 2).ToUpper() == "ND")
                    {
                        if (newJustification.jus_valordesconto > 0 && newJustification.jus_punit > 0)
                        {
                            newJustification.jus_valordesconto = newJustification.jus_valordesconto * iDocSignal;
                        }
                        else if (newJustification.jus_valordesconto < 0 && newJustification.jus_punit < 0)
                        {
                            newJustification.jus_valordesconto = newJustification.jus_valordesconto * iDocSignal;
                        }

                        if (Item.TotalValue != null && (newJustification.jus_valordesconto ?? 0) != 0 && (newJustification.jus_quant * newJustification.jus_punit) + newJustification.jus_valordesconto != Item.TotalValue)
                            newJustification.jus_valordesconto = Item.TotalValue - (newJustification.jus_quant * newJustification.jus_punit);
                    }
                    else
                    {
                        if (newJustification.jus_valordesconto > 0 && newJustification.jus_punit > 0)
                        {
                            newJustification.jus_valordesconto = newJustification.jus_valordesconto * iDocSignal;
                        }
                        else if (newJustification.jus_valordesconto < 0 && newJustification.jus_punit < 0)
                        {
                            newJustification.jus_valordesconto = newJustification.jus_valordesconto * iDocSignal;
                        }

                        if (Item.TotalValue != null && (newJustification.jus_valordesconto ?? 0) != 0 && (newJustification.jus_quant * newJustification.jus_punit) + newJustification.jus_valordesconto != Item.TotalValue)
                            newJustification.jus_valordesconto = Item.TotalValue - (newJustification.jus_quant * newJustification.jus_punit);
                    }
                }
                // The justification is attached whatever the inscription type. For type "Q" it
                // carries only its id and the zero amounts set when it was created.
                newDetail.spodocumentos_justificacao.Add(newJustification);
                newDocument.spodocumentos_detalhe.Add(newDetail);
                documentsToSave.Add(newDocument);
                #region MasterSum
                // Totals pass: for each detail it sums the justification rows, builds VAT
                // incidence, signs and rounds the detail discount, adds to the master totals, and
                // spreads any quantity discount over months.
                foreach (var Doc in documentsToSave)
                {
                    foreach (var Detalhe in Doc.spodocumentos_detalhe)
                    {
                        decimal discount = 0;
                        Decimal quantity = 0;
                        Decimal value = 0;
                        decimal multa = 0;
                        DateTime? minDate = null;
                        DateTime? maxDate = null;
                        decimal discountGlob = 0;
                        int discountGlobNMonths = 0;

                        foreach (var item in Detalhe.spodocumentos_justificacao)
                        {
                            if (item.jus_valordesconto != null)
                            {
                                // The discount is a running sum over the detail's rows. After each
                                // addition it is re-signed against that row's unit price, using
                                // the same rule as when the justification was filled.
                                discount = discount + (Decimal)item.jus_valordesconto;
                                if (DocumentType.Substring(0, 2).ToUpper() == "ND")
                                {
                                    if (discount > 0 && item.jus_punit > 0)
                                    {
                                        discount = discount * iDocSignal;
                                    }
                                    else if (discount < 0 && item.jus_punit < 0)
                                    {
                                        discount = discount * iDocSignal;
                                    }
                                }
                                else
                                {
                                    if (discount > 0 && item.jus_punit > 0)
                                    {
                                        discount = discount * iDocSignal;
                                    }
                                    else if (discount < 0 && item.jus_punit < 0)
                                    {
                                        discount = discount * iDocSignal;
                                    }
                                }

                            }
                            // Quantity and unit price are each rounded to two decimals before they
                            // are multiplied and summed. The line value is therefore built from
                            // rounded inputs.
                            quantity = quantity + Math.Round(item.jus_quant ?? 0, 2);
                            value = value + Math.Round(item.jus_quant ?? 0, 2) * Math.Round(item.jus_punit ?? 0, 2);
                            if (item.jus_valormulta != null)
                                multa = multa + Math.Round(item.jus_valormulta ?? 0, 2);
                            if (item.jus_dtinicio < minDate)
                                minDate = item.jus_dtinicio;
                            if (item.jus_dttermino > maxDate)
                                maxDate = item.jus_dttermino;

                            // One VAT summary is kept per VAT code. When none exists for this
                            // detail's code, a separate short-lived context loads the rate, which
                            // must exist, and the summary is created with zero incidence.
                            var ivaValues = Doc.spodocumentos_iva.Where(I => I.diva_ivacod == Detalhe.cde_codti).FirstOrDefault();
                            if (ivaValues == null)
                            {
                                spoiva ivaRate;
                                using (ESDataModel _ctx = EFLoader.LoadInstance())
                                {
                                    _ctx.Database.CommandTimeout = Int32.MaxValue;
                                    ivaRate = _ctx.spoiva.Where(i => i.iva_cod == Detalhe.cde_codti).FirstOrDefault();
                                    ivaValues = new spodocumentos_iva()
                                    {
                                        diva_centro = Doc.cma_centro,
                                        diva_codregiao = ivaRate.iva_codregiao,
                                        diva_codtaxa = ivaRate.iva_codtaxa,
                                        diva_codtd = Doc.cma_codtd,
                                        diva_id = Guid.NewGuid(),
                                        diva_incidencia = 0,
                                        diva_ivacod = Detalhe.cde_codti,
                                        diva_perciva = Detalhe.cde_perciva
                                    };
                                    Doc.spodocumentos_iva.Add(ivaValues);
                                }
                            }
                            // Before the base is computed, an "ND" document makes a positive
                            // running discount negative. Other types flip the discount only when
                            // it and the unit price are both negative.
                            if (DocumentType.Substring(0, 2).ToUpper() == "ND")
                            {
                                if (discount > 0)
                                {
                                    discount = discount * iDocSignal;
                                }
                            }
                            else if (discount < 0 && item.jus_punit < 0)
                            {
                                discount = discount * iDocSignal;
                            }

                            // The VAT-inclusive amount (value + penalty + discount + quantity
                            // discount) is reduced to its net base by removing the VAT part.
                            // Example at 23%: 123 × 0.23 = 28.29, and 28.29 / 1.23 = 23, so the
                            // base added to the incidence is 123 - 23 = 100.
                            decimal xDisc = value + multa + discount;
                            decimal discPerc = (xDisc + (Detalhe.cde_valordescquant ?? 0)) * ((Detalhe.cde_perciva ?? 0) / 100);
                            decimal discBase = discPerc / (1 + (Detalhe.cde_perciva ?? 0) / 100);
                            decimal iBase = xDisc + (Detalhe.cde_valordescquant ?? 0) - discBase;
                            ivaValues.diva_incidencia = ivaValues.diva_incidencia + iBase;
                        }

                        // After all rows are summed, the detail discount is re-signed against the
                        // detail's own unit price. A positive price forces a non-positive
                        // discount, and a negative price forces a non-negative one. Both branches
                        // are the same.
                        if (DocumentType.Substring(0, 2).ToUpper() == "ND")
                        {
                            if (discount > 0)
                            {
                                if (Detalhe.cde_punit > 0)
                                {
                                    discount = discount * iDocSignal;
                                }
                            }
                            else if (discount < 0)
                            {
                                if (Detalhe.cde_punit < 0)
                                {
                                    discount = discount * iDocSignal;
                                }
                            }
                        }
                        else
                        {
                            if (discount > 0)
                            {
                                if (Detalhe.cde_punit > 0)
                                {
                                    discount = discount * iDocSignal;
                                }
                            }
                            else if (discount < 0)
                            {
                                if (Detalhe.cde_punit < 0)
                                {
                                    discount = discount * iDocSignal;
                                }
                            }
                        }
                        // The value is rounded half away from zero, and the discount is replaced
                        // by the rounded difference it makes to that value. Example: value 20 and
                        // discount -2.004 give 20 - round(20 - 2.00) = 2, negated to -2.
                        value = Math.Round(value, 2, MidpointRounding.AwayFromZero);
                        discount = (value - Math.Round(value + Math.Round(discount, 2, MidpointRounding.AwayFromZero), 2, MidpointRounding.AwayFromZero)) * -1;
                        Detalhe.cde_valordesconto = discount;
                        Detalhe.cde_quant = quantity;
                        Detalhe.cde_valormulta = multa;

                        // The stored detail discount goes through the same sign check against the
                        // unit price once more.
                        if (DocumentType.Substring(0, 2).ToUpper() == "ND")
                        {
                            if (Detalhe.cde_valordesconto > 0)
                            {
                                if (Detalhe.cde_punit > 0)
                                {
                                    Detalhe.cde_valordesconto = Detalhe.cde_valordesconto * iDocSignal;
                                }
                            }
                            else if (Detalhe.cde_valordesconto < 0)
                            {
                                if (Detalhe.cde_punit < 0)
                                {
                                    Detalhe.cde_valordesconto = Detalhe.cde_valordesconto * iDocSignal;
                                }
                            }
                        }
                        else
                        {
                            if (Detalhe.cde_valordesconto > 0)
                            {
                                if (Detalhe.cde_punit > 0)
                                {
                                    Detalhe.cde_valordesconto = Detalhe.cde_valordesconto * iDocSignal;
                                }
                            }
                            else if (Detalhe.cde_valordesconto < 0)
                            {
                                if (Detalhe.cde_punit < 0)
                                {
                                    Detalhe.cde_valordesconto = Detalhe.cde_valordesconto * iDocSignal;
                                }
                            }
                        }

                        // The quantity discount is signed against the unit price with the same
                        // rule. On a fresh detail it starts at 0, and zero passes through
                        // unchanged.
                        if (DocumentType.Substring(0, 2).ToUpper() == "ND")
                        {
                            if (Detalhe.cde_valordescquant > 0)
                            {
                                if (Detalhe.cde_punit > 0)
                                    Detalhe.cde_valordescquant = Detalhe.cde_valordescquant * iDocSignal;
                            }
                            else if (Detalhe.cde_valordescquant < 0)
                            {
                                if (Detalhe.cde_punit < 0)
                                    Detalhe.cde_valordescquant = Detalhe.cde_valordescquant * iDocSignal;
                            }
                        }
                        else
                        {
                            if (Detalhe.cde_valordescquant > 0)
                            {
                                if (Detalhe.cde_punit > 0)
                                    Detalhe.cde_valordescquant = Detalhe.cde_valordescquant * iDocSignal;
                            }
                            else if (Detalhe.cde_valordescquant < 0)
                            {
                                if (Detalhe.cde_punit < 0)
                                    Detalhe.cde_valordescquant = Detalhe.cde_valordescquant * iDocSignal;
                            }
                        }
                        // Master totals accumulate per detail: the discount field gets both
                        // discounts, and the net amount gets the rounded value plus penalties.
                        Doc.cma_desconto = Doc.cma_desconto + (Detalhe.cde_valordesconto ?? 0) + (Detalhe.cde_valordescquant ?? 0);
                        Doc.cma_iliquido = Doc.cma_iliquido + value + (Detalhe.cde_valormulta ?? 0);

                        // A nonzero quantity discount is spread over the justification rows dated
                        // in the current month or later. The loop starts at the last N rows, where
                        // N is the number of such rows. The negated amount is split into equal
                        // shares rounded to two decimals, and each share is assigned until the
                        // remainder reaches zero.
                        discountGlob = Detalhe.cde_valordescquant ?? 0;
                        discountGlobNMonths = 0;
                        if (discountGlob != 0)
                        {
                            for (int i = 0; i <= Detalhe.spodocumentos_justificacao.Count - 1; i++)
                            {
                                if (Convert.ToInt32(Detalhe.spodocumentos_justificacao.ElementAt(i).jus_anomes) >= Convert.ToInt32(DateTime.Today.ToString("yyyyMM")))
                                {
                                    discountGlobNMonths++;
                                }
                            }

                            discountGlob = discountGlob * -1;

                            // Example: a stored -10 over 3 qualifying rows gives 10 and a share of
                            // 3.33. The rows get -3.33 three times, and the remainder goes 6.67,
                            // 3.34, 0.01. If the remainder is less than one share, the row gets
                            // the remainder itself instead.
                            decimal account = Math.Round(discountGlob / discountGlobNMonths, 2);
                            for (int i = Detalhe.spodocumentos_justificacao.Count - discountGlobNMonths; i <= Detalhe.spodocumentos_justificacao.Count - 1; i++)
                            {
                                if (Convert.ToInt32(Detalhe.spodocumentos_justificacao.ElementAt(i).jus_anomes) >= Convert.ToInt32(DateTime.Today.ToString("yyyyMM")))
                                {
                                    if (discountGlob < account)
                                    {
                                        Detalhe.spodocumentos_justificacao.ElementAt(i).jus_valordescquant = discountGlob * -1;
                                    }
                                    else
                                    {
                                        Detalhe.spodocumentos_justificacao.ElementAt(i).jus_valordescquant = account * -1;
                                    }
                                    discountGlob = discountGlob + (Detalhe.spodocumentos_justificacao.ElementAt(i).jus_valordescquant ?? 0);
                                }
                                if (discountGlob == 0)
                                    break;
                            }
                            // Leftover from rounding is added to the last row only when its sign
                            // matches the document type: positive for "ND", negative otherwise. In
                            // the example above, an "ND" document moves the 0.01 onto the last
                            // row, making it -3.34.
                            if (DocumentType.Substring(0, 2).ToUpper() == "ND")
                            {
                                if (discountGlob > 0)
                                    Detalhe.spodocumentos_justificacao.ElementAt(Detalhe.spodocumentos_justificacao.Count - 1).jus_valordescquant = Detalhe.spodocumentos_justificacao.ElementAt(Detalhe.spodocumentos_justificacao.Count - 1).jus_valordescquant + (discountGlob * -1);
                            }
                            else
                            {
                                if (discountGlob < 0)
                                {
                                    Detalhe.spodocumentos_justificacao.ElementAt(Detalhe.spodocumentos_justificacao.Count - 1).jus_valordescquant = Detalhe.spodocumentos_justificacao.ElementAt(Detalhe.spodocumentos_justificacao.Count - 1).jus_valordescquant + (discountGlob * -1);
                                }
                            }
                        }

                    }
                    foreach (var item in Doc.spodocumentos_iva)
                    {
                        // Each VAT summary's amount is incidence × rate / 100, rounded to two
                        // decimals; for example, 100 at 23% gives 23.00. It is added to the master
                        // field for its rate code. A code outside the five listed changes no
                        // master field.
                        item.diva_valoriva = Math.Round(((decimal)item.diva_incidencia) * ((decimal)item.diva_perciva / 100), 2);
                        if (item.diva_codtaxa.ToUpper() == "ISE")
                            Doc.cma_ivaisento = Doc.cma_ivaisento + (item.diva_valoriva ?? 0);
                        else if (item.diva_codtaxa.ToUpper() == "RED")
                            Doc.cma_ivareduzido = Doc.cma_ivareduzido + (item.diva_valoriva ?? 0);
                        else if (item.diva_codtaxa.ToUpper() == "INT")
                            Doc.cma_ivaintermedio = Doc.cma_ivaintermedio + (item.diva_valoriva ?? 0);
                        else if (item.diva_codtaxa.ToUpper() == "NOR")
                            Doc.cma_ivanormal = Doc.cma_ivanormal + (item.diva_valoriva ?? 0);
                        else if (item.diva_codtaxa.ToUpper() == "OUT")
                            Doc.cma_ivaoutros = Doc.cma_ivaoutros + (item.diva_valoriva ?? 0);
                    }
                }
                #endregion
                // The list only ever holds the one document built above, so its first entry is the
                // result.
                return documentsToSave[0];
            }
            finally
            {
                // Only a context created inside this method is disposed, and any exception thrown
                // while disposing it is ignored.
                if (disposeContext)
                {
                    try
                    {
                        ctx.Dispose();
                    }
                    catch { }
                }
            }
        }
    }
    #endregion
}
