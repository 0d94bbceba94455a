/*
 * Turns a person's or an organisation's chosen debt rows into unsaved billing documents
 * (spodocumentos_master), each with detail lines, period breakdowns and VAT rows. Both public
 * overloads keep only level-2 rows marked BILL and flatten them into DebtToBill items. They then
 * hand the items to one shared builder. The builder groups the items by billing company and payer,
 * looks up address, card and VAT data in the context, and accumulates totals as it goes. It
 * creates its own context only when none is passed, and disposes only a context it created.
 */
using ESPORT.DataModel;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ESPORT.BLL
{
    public partial class Dividas
    {
        /// <summary>
        /// A debt row chosen for billing (level 2, BILL) with the amount to bill and its payer.
        /// </summary>
        private class DebtToBill
        {
            /// <summary>
            /// The debt row as the stored procedure returned it; its fields are read late-bound, so
            /// a misspelt field fails only at run time.
            /// </summary>
            public dynamic Data;
            public decimal Value;
            /// <summary>
            /// Only one of IndID and EntID is set per item, and that one picks the payer. Items
            /// with different payers never share a document.
            /// </summary>
            public Guid? IndID;
            public Guid? EntID;
            public string Name;
            public string Nif;
            public string Country;
        }

        /// <summary>
        /// Builds the documents that bill a person's chosen debts: one per company and payer, one
        /// line per enrolment, one breakdown per debt period.
        /// </summary>
        public static List<spodocumentos_master> CreateDocumentStructureFromDebtsList(ESDataModel ctx, List<Spo_selectDividasIndividuo> _DividasList, string BillingCenter, string DocumentType, Guid UserId, spo_selectIndividuo_Result IndCurrent, spo_selectEntidade_Result EntCurrent, bool PararAbatimentos, out List<Spo_selectDividasIndividuo> oLstCorrecoesAbatimentos)
        {
            // The corrections list is always returned null by this overload.
            oLstCorrecoesAbatimentos = null;
            // Every row is billed to its person here, so EntID stays null.
            var lines = _DividasList.Where(d => d.HierarchyLevel == 2 && d.BILL).Select(d => new DebtToBill { Data = d.Data, Value = d.BillValue, IndID = d.Data.ins_indid, Name = d.Data.ind_nome, Nif = d.Data.ind_ncont, Country = d.Data.ind_pais }).ToList();
            return CreateDocumentStructureFromDebts(ctx, lines, BillingCenter, DocumentType, UserId);
        }

        /// <summary>
        /// As above for an organisation's debts; rows of the organisation are billed to it, the
        /// others to their person.
        /// </summary>
        public static List<spodocumentos_master> CreateDocumentStructureFromDebtsList(List<Spo_selectDividasEntidade> _DividasList, string BillingCenter, string DocumentType, Guid UserId, spo_selectEntidade_Result CurrentEntity, bool PararAbatimentos, out List<Spo_selectDividasEntidade> oLstCorrecoesAbatimentos)
        {
            // The corrections list is always returned null by this overload too.
            oLstCorrecoesAbatimentos = null;
            // A row whose enrolment has an organisation (ins_entid) is billed to that
            // organisation. Any other row is billed to its person.
            var lines = _DividasList.Where(d => d.HierarchyLevel == 2 && d.BILL).Select(d => d.Data.ins_entid != null
                ? new DebtToBill { Data = d.Data, Value = d.BillValue, EntID = d.Data.ins_entid, Name = d.Data.ent_nome, Nif = d.Data.ent_ncont, Country = d.Data.ent_pais }
                : new DebtToBill { Data = d.Data, Value = d.BillValue, IndID = d.Data.ins_indid, Name = d.Data.ind_nome, Nif = d.Data.ind_ncont, Country = d.Data.ind_pais }).ToList();
            // No context is passed, so the builder always opens and disposes its own for
            // organisation debts.
            return CreateDocumentStructureFromDebts(null, lines, BillingCenter, DocumentType, UserId);
        }

        private static List<spodocumentos_master> CreateDocumentStructureFromDebts(ESDataModel ctx, List<DebtToBill> lines, string BillingCenter, string DocumentType, Guid UserId)
        {
            bool createCtxInstance = false;
            List<spodocumentos_master> masterList = new List<spodocumentos_master>();
            try
            {
                // A context passed by the caller is left open for it; one created here is disposed
                // in the finally block, and any error from that dispose is ignored.
                if (ctx == null)
                {
                    ctx = EFLoader.LoadInstance();
                    // int.MaxValue lifts the time limit for commands on this context.
                    ctx.Database.CommandTimeout = int.MaxValue;
                    createCtxInstance = true;
                }

                // As for a single debit item, an enrolment with no document company is billed by
                // company 1.
                foreach (var byDoc in lines.GroupBy(l => new { Emp = (int?)l.Data.ins_docempid ?? 1, l.IndID, l.EntID }))
                {
                    // A billing company marked as blocked stops the whole run with an exception,
                    // so no document is returned even for other companies.
                    int empID = byDoc.Key.Emp;
                    var company = ctx.empresa.FirstOrDefault(e => e.emp_id == empID);
                    if (company?.emp_bloqueado ?? false)
                        throw new Exception(Internal.FaturacaoDeItemsAssociadosAEmpresasBloqueadas);

                    // The payer fields are copied from the group's first item. That is enough
                    // because the grouping key already holds the payer.
                    var first = byDoc.First();
                    spodocumentos_master master = new spodocumentos_master()
                    {
                        cma_desconto = 0,
                        cma_iliquido = 0,
                        cma_ivaintermedio = 0,
                        cma_ivaisento = 0,
                        cma_ivanormal = 0,
                        cma_ivaoutros = 0,
                        cma_ivareduzido = 0,
                        cma_empid = empID,
                        cma_centro = BillingCenter,
                        cma_codtd = DocumentType,
                        cma_dataemi = DateTime.Now,
                        cma_indid = first.IndID,
                        cma_entid = first.EntID,
                        cma_nif = first.Nif,
                        cma_nome = first.Name,
                        cma_pais = first.Country,
                        cma_opinsert = UserId,
                        cma_opmodified = UserId,
                        cma_status = true,
                        cma_via = 0,
                    };
                    if (first.IndID != null)
                    {
                        // The address and postal code come from the person's own record. An
                        // organisation payer gets neither here.
                        var Individual = ctx.spoindividuos.Where(I => I.ind_id == first.IndID).FirstOrDefault();
                        if (Individual != null)
                        {
                            master.cma_morada = string.Concat(Individual.ind_morada1, " ", Individual.ind_morada2);
                            master.cma_codpostal = Individual.ind_codpostal;
                        }
                        // The card with the highest car_tipo gives the document its visible card
                        // number and string.
                        var cartoes = ctx.spocartoes.Where(C => C.car_indid == first.IndID).OrderByDescending(p => p.car_tipo).FirstOrDefault();
                        if (cartoes != null)
                        {
                            master.cma_visnum = cartoes.car_visnum;
                            master.cma_visstr = cartoes.car_visstr;
                        }
                    }
                    // Document types starting with "RE" (any case) get no VAT region here and no
                    // VAT rows below.
                    if (!DocumentType.ToUpper().StartsWith("RE"))
                    {
                        int? ivaCod = first.Data.ins_ivacod;
                        master.cma_ivacodregiao = ctx.spoiva.Where(p => p.iva_cod == ivaCod).FirstOrDefault()?.iva_codregiao;
                    }

                    // Within a document, each enrolment (ins_id) becomes one detail line.
                    foreach (var byIns in byDoc.GroupBy(l => (Guid?)l.Data.ins_id))
                    {
                        var ins = byIns.First().Data;
                        spodocumentos_detalhe detalhe = new spodocumentos_detalhe()
                        {
                            cde_id = Guid.NewGuid(),
                            cde_insid = byIns.Key,
                            cde_empid = master.cma_empid,
                            cde_centro = master.cma_centro,
                            cde_codtd = master.cma_codtd,
                            cde_numero = master.cma_numero,
                            cde_codti = ins.ins_ivacod,
                            cde_perciva = ins.ins_ivaperc,
                            cde_descod = ins.ins_descod,
                            cde_desperc = (int?)ins.ins_descod == null && (decimal?)ins.ins_desperc == 0 ? null : (decimal?)ins.ins_desperc,
                            cde_desfamcod = ins.ins_desfamcod,
                            cde_desfamperc = (int?)ins.ins_desfamcod == null && (decimal?)ins.ins_desfamperc == 0 ? null : (decimal?)ins.ins_desfamperc,
                            cde_obs = ins.ins_obs,
                            cde_estempid = ins.ins_docempid,
                            cde_estcentro = ins.ins_doccentro,
                            cde_estcodtd = ins.ins_doccodtd,
                            cde_estnumero = ins.ins_docnumero,
                            cde_quant = 0,
                            cde_valordesconto = 0,
                            cde_valordescquant = 0,
                            cde_valormulta = 0,
                        };
                        // With no source document the tax description is used. Otherwise the
                        // reference joins centre, company padded to three digits and type with the
                        // number. For example, company 7 becomes "0000"+"7" = "00007", whose last
                        // three characters are "007".
                        detalhe.cde_descricao = (string)ins.ins_doccodtd == null ? (string)ins.tax_descricao :
                            Internal.Documento + " " + ins.ins_doccentro + "." + ("0000" + ins.ins_docempid).Substring(("0000" + ins.ins_docempid).Length - 3) + "-" + ins.ins_doccodtd + "-" + ins.ins_docnumero;

                        // One breakdown per debt period. The unit price is the price before the
                        // unit discount; what the billed value leaves of quantity × price is the
                        // breakdown's discount (a partial payment included).
                        decimal gross = 0;
                        foreach (var line in byIns)
                        {
                            var d = line.Data;
                            // A debt with no quantity counts as one unit.
                            decimal quant = (decimal)((double?)d.QUANTIDADEDIVIDA ?? 1);
                            // The unit price is rebuilt as the discounted unit price plus the unit
                            // discount, which gives the price before the discount.
                            decimal punit = ((decimal?)d.UNITARIOCOMDESCONTO ?? 0) + ((decimal?)d.DESCONTOUNITARIO ?? 0);
                            DateTime inicio = (DateTime?)d.INICIODIVIDA ?? DateTime.Today;
                            var jus = new spodocumentos_justificacao()
                            {
                                jus_id = Guid.NewGuid(),
                                jus_cdeid = detalhe.cde_id,
                                jus_anomes = inicio.ToString("yyyyMM"),
                                jus_anomesdif = Convert.ToInt32(inicio.ToString("yyyyMM")) > Convert.ToInt32(DateTime.Today.ToString("yyyyMM")) ? inicio.ToString("yyyyMM") : DateTime.Today.ToString("yyyyMM"),
                                jus_codti = d.ins_ivacod,
                                jus_perciva = d.ins_ivaperc,
                                jus_descod = detalhe.cde_descod,
                                jus_desperc = detalhe.cde_desperc,
                                jus_desfamcod = detalhe.cde_desfamcod,
                                jus_desfamperc = detalhe.cde_desfamperc,
                                jus_dtinicio = inicio,
                                jus_dttermino = (DateTime?)d.TERMINODIVIDA ?? inicio,
                                jus_quant = quant,
                                jus_punit = punit,
                                jus_valordesconto = line.Value - Math.Round(quant * punit, 2, MidpointRounding.AwayFromZero),
                                jus_valordescquant = 0,
                                jus_valormulta = 0,
                            };
                            detalhe.spodocumentos_justificacao.Add(jus);
                            detalhe.cde_quant += quant;
                            detalhe.cde_valordesconto += jus.jus_valordesconto;
                            gross += quant * punit;
                        }
                        // The detail price is the quantity-weighted average of its periods. For
                        // example, 1 × 20 and 2 × 15 give a gross of 50 over 3 units, about 16.67.
                        // A zero quantity gives 0 instead of dividing by zero.
                        detalhe.cde_punit = detalhe.cde_quant != 0 ? gross / detalhe.cde_quant : 0;
                        master.spodocumentos_detalhe.Add(detalhe);

                        // The gross amount is rounded per detail line before it is added to the
                        // document total.
                        master.cma_iliquido += Math.Round(gross, 2, MidpointRounding.AwayFromZero);
                        master.cma_desconto += detalhe.cde_valordesconto;

                        if (!DocumentType.ToUpper().StartsWith("RE"))
                        {
                            // Prices include VAT, so the base is the total less its VAT part.
                            var Iva = master.spodocumentos_iva.Where(p => p.diva_ivacod == detalhe.cde_codti).FirstOrDefault();
                            if (Iva == null)
                            {
                                var taxaReferente = ctx.spoiva.Where(i => i.iva_cod == detalhe.cde_codti).FirstOrDefault();
                                Iva = new spodocumentos_iva()
                                {
                                    diva_id = Guid.NewGuid(),
                                    diva_empid = master.cma_empid,
                                    diva_centro = master.cma_centro,
                                    diva_codtd = master.cma_codtd,
                                    diva_codregiao = taxaReferente.iva_codregiao,
                                    diva_codtaxa = taxaReferente.iva_codtaxa,
                                    diva_ivacod = detalhe.cde_codti,
                                    diva_perciva = detalhe.cde_perciva,
                                    diva_incidencia = 0,
                                };
                                master.spodocumentos_iva.Add(Iva);
                            }
                            // The rounded gross plus the (usually negative) discount gives back
                            // the billed value, which includes VAT. In the running example this is
                            // 20 + (−2) = 18.
                            decimal total = Math.Round(gross, 2, MidpointRounding.AwayFromZero) + (detalhe.cde_valordesconto ?? 0);
                            decimal perc = (detalhe.cde_perciva ?? 0) / 100;
                            // This equals total / (1 + perc). At 23%, 18 − 18 × 0.23 / 1.23 ≈
                            // 14.63.
                            Iva.diva_incidencia += total - (total * perc) / (1 + perc);
                        }
                    }

                    foreach (spodocumentos_iva iva in master.spodocumentos_iva)
                    {
                        // VAT is taken on the accumulated base with Math.Round's default to-even
                        // rounding, so 14.63 × 23% gives 3.37. A tax code outside the five cases
                        // below adds to no total.
                        iva.diva_valoriva = Math.Round((iva.diva_incidencia ?? 0) * ((iva.diva_perciva ?? 0) / 100), 2);
                        switch (iva.diva_codtaxa.ToUpper())
                        {
                            case "ISE": master.cma_ivaisento += iva.diva_valoriva ?? 0; break;
                            case "RED": master.cma_ivareduzido += iva.diva_valoriva ?? 0; break;
                            case "INT": master.cma_ivaintermedio += iva.diva_valoriva ?? 0; break;
                            case "NOR": master.cma_ivanormal += iva.diva_valoriva ?? 0; break;
                            case "OUT": master.cma_ivaoutros += iva.diva_valoriva ?? 0; break;
                        }
                    }
                    masterList.Add(master);
                }
                return masterList;
            }
            finally
            {
                // Only a context opened by this method is disposed.
                if (createCtxInstance)
                {
                    try
                    {
                        ctx.Dispose();
                    }
                    catch
                    { }
                }
            }
        }
    }
}
