/*
 * Builds one member's debt statement. It loads the member's debt rows through Dividas, drops
 * billed groups whose per-company totals come out negative, and rolls child amounts up into their
 * parent rows. It then adds any pending SDD debit date and payment reference tied to the remaining
 * inscriptions. Rows sit at hierarchy levels linked by ParentID to ListID, and the removal steps
 * must run before the roll-ups so removed rows add nothing to any total. ParseQuantityDiscount
 * supplies per-row discount tiers, which the first QuantityDiscounts overload reduces to the tiers
 * shared by all non-negative debts; the second overload merges tiers across projects.
 */
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.Debts
{
    /// <summary>
    /// The db context used by these methods is not declared here and comes from the base class.
    /// </summary>
    public class DebtsManager : BaseManager
    {
        /// <summary>
        /// Returns the member's filtered and totalled debts with tax details, localized periodicity
        /// and the discount tiers common to them. A missing id fails with ExpectationFailed, and an
        /// id that is not a Guid makes the Guid constructor throw.
        /// </summary>
        public ESPORT.Contracts.Debts GetDebts(string id, DebtsInputParameters input)
        {
            if (id == null)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal), Internal.AIndicacaoDoIdEObrigatoria, input.Language), HttpStatusCode.ExpectationFailed);

            // The Guid constructor throws FormatException on a malformed string, so only the null
            // case gets the localized fault.
            var indID = new Guid(id);
            List<Spo_selectDividasIndividuo> lstDebts = null;
            DateTime dt;
            // Quotes are stripped first so a JSON-quoted value still matches the sortable "s"
            // pattern, such as 2020-01-31T10:00:00. A general parse comes next, and a null or
            // unparseable DebtDate falls back to the current time.
            var debtDate = DateTime.TryParseExact(input.DebtDate?.Replace("\"", string.Empty).ToString(), "s", null, System.Globalization.DateTimeStyles.None, out dt) ?
                dt : (DateTime.TryParse(input.DebtDate, out dt) ? dt : DateTime.Now);

            // With MinHierarchyLevel the query starts at now and keeps only rows at that level or
            // deeper. Without it, both dates are the debt date.
            if (input.MinHierarchyLevel != null)
                lstDebts = Dividas.GetIndividualDebtsWrapped(db, true, indID, DateTime.Now, debtDate).Where(c => c.HierarchyLevel >= input.MinHierarchyLevel.Value).ToList();
            else
                lstDebts = Dividas.GetIndividualDebtsWrapped(db, false, indID, debtDate, debtDate);


            #region Remove invalid debts 

            // Get FAC debts
            List<Dividas.ColaboradoresEmpresa> LstColEmpresas = null;

            // Billed level-2 rows that carry a document code. They are grouped by the company on
            // that document, and only companies whose billed sum is negative are kept.
            var oFac = lstDebts.Where(c => c.Data.ins_doccodtd != null && c.HierarchyLevel == 2 && c.BILL).ToList();
            var dvGrp = oFac.GroupBy(c => c.Data.ins_docempid).Select(c => new Dividas.DividasGroup(c.First().Data.ins_docempid, c.Sum(s => s.BillValue))).Where(c => c.Total < 0).ToList();
            // Any row sharing an inscription id with a document row of a negative company is
            // removed. For example, company rows of -10 and 4 total -6, so both go.
            lstDebts.RemoveAll(c => oFac.Any(f => f.Data.ins_id == c.Data.ins_id && dvGrp.Any(g => g.EmpId == f.Data.ins_docempid)));


            // Get inscription debts
            var oInsc = lstDebts.Where(c => c.Data.ins_doccodtd == null && c.HierarchyLevel == 2 && c.BILL).ToList();

            // LstColEmpresas is null at this point, so the member-to-company map is always built
            // here.
            if (LstColEmpresas == null || LstColEmpresas.Count<0)
            {

                // Distinct member ids of the billed level-2 rows without a document code; a null
                // id appears at most once.
                var oEnt = oInsc.Select(E => E.Data.ins_ptindid).Distinct();
                LstColEmpresas = new List<Dividas.ColaboradoresEmpresa>();
                // A separate data model instance is used for the lookups and disposed when the
                // loop ends.
                using (ESDataModel dbt = EFLoader.LoadInstance())
                {
                    foreach (var item in oEnt)
                    {
                        var ThisColaborador = new Dividas.ColaboradoresEmpresa();
                        ThisColaborador.IdColaborador = item;
                        if (ThisColaborador.IdColaborador != null)
                        {
                            var indUser = dbt.spoindusers.Where(I => I.inu_indid == ThisColaborador.IdColaborador.Value).FirstOrDefault();
                            // FirstOrDefault yields null when the member has no spoindusers row,
                            // which is treated like a null company id. A null company id falls back
                            // to company 1.
                            ThisColaborador.IdEmpresa = indUser?.inu_empid ?? 1;
                            // With no spoindusers row, the flag defaults to false.
                            ThisColaborador.RVerde = indUser?.inu_rverde ?? false;
                        }
                        else
                        {
                            // A row with no member id is mapped to company 1 with the flag off.
                            ThisColaborador.IdEmpresa = 1;
                            ThisColaborador.RVerde = false;
                        }
                        LstColEmpresas.Add(ThisColaborador);
                    }
                }
            }
            // Null member ids on either side compare as Guid.Empty, so a row without a member
            // matches the map entry built for the null id. The joined rows are summed per company,
            // and only negative totals are kept.
            dvGrp = oInsc.Join(LstColEmpresas, i => i.Data.ins_ptindid ?? Guid.Empty, e => e.IdColaborador ?? Guid.Empty, (i, e) => new { i, e })
                    .GroupBy(c => c.e.IdEmpresa)
                    .Select(c => new Dividas.DividasGroup(c.First().e.IdEmpresa, c.Sum(s => s.i.BillValue)))
                    .Where(c => c.Total < 0).ToList();


            // Removes every row sharing an inscription id with such a member's row when the
            // member's company total is negative. The removal is skipped when that member also has
            // a row with perpetual-entry, single-account tax and no ins_tipo. Tax names are
            // compared case-insensitively against the enum names.
            lstDebts.RemoveAll(c => oInsc.Any(i => i.Data.ins_id == c.Data.ins_id && LstColEmpresas.Any(e => e.IdColaborador == i.Data.ins_ptindid && dvGrp.Any(g => g.EmpId == e.IdEmpresa) && !oInsc.Any(i2 => i2.Data.tax_tipo != null && i2.Data.tax_unidmed != null && i2.Data.tax_tipo.ToUpper() == Tax_Tipo.EntradasPerpetuas.ToString().ToUpper() && i2.Data.tax_unidmed.ToUpper() == Tax_UnidMed.ContaUnica.ToString().ToUpper() && i2.Data.ins_tipo==null && i2.Data.ins_indid == e.IdColaborador))));

            // Level-1 rows left with no level-2 children after the removals are dropped, so empty
            // groups do not show up.
            lstDebts.RemoveAll(c => c.HierarchyLevel == 1 && !lstDebts.Any(d => d.HierarchyLevel == 2 && d.ParentID == c.ListID));

            #endregion

            foreach (var item in lstDebts.Where(D => D.HierarchyLevel == 1))
            {
                // A level-1 total counts only billed children. For example, billed children of 5
                // and 7 plus an unbilled 3 give 12.
                var value = lstDebts.Where(a => a.HierarchyLevel == 2 && a.ParentID == item.ListID && a.BILL).ToList().Sum(D => D.BillValue);
                item.BillValue = value;
            }

            //soma de totais para as settings

            decimal amountToPayInGreenInvoice = 0;

            foreach (var item in lstDebts.Where(D => D.HierarchyLevel == 0))
            {
                // A level-0 total adds its level-1 children, whose totals were set in the loop
                // above. It also adds its level-2 children that are perpetual single-account rows
                // with no ins_tipo, or that carry a document code, whether billed or not.
                var value = lstDebts.Where(a => a.ParentID == item.ListID && (a.HierarchyLevel == 1 || (a.HierarchyLevel == 2 && a.Data.tax_tipo != null && a.Data.tax_unidmed != null && a.Data.tax_tipo.ToUpper() == Tax_Tipo.EntradasPerpetuas.ToString().ToUpper() && a.Data.tax_unidmed.ToUpper() == Tax_UnidMed.ContaUnica.ToString().ToUpper() && a.Data.ins_tipo==null) || (a.HierarchyLevel == 2 && a.Data.ins_doccodtd != null))).ToList().Sum(D => D.BillValue);
                item.BillValue = value;
                amountToPayInGreenInvoice += value;
            }
            // Every remaining row must have an inscription id, since Value throws on null.
            var lstInsc = lstDebts.Select(c => c.Data.ins_id.Value).Distinct().ToList();
            // The first open SDD detail for this member is taken: not concluded, its emission
            // active, the deadline today or later, and justified by one of the remaining
            // inscriptions. Its parent emission gives the debit date.
            var sdd = db.spoSDDEmissoesDetalhes.FirstOrDefault(c => c.sed_concluido == false && c.spoSDDEmissoes.sdd_status == true && (c.sed_datamax >= DateTime.Today) && c.sed_indid == indID && c.spoSDDEmissoesJustificacoes.Any(j => lstInsc.Contains(j.sej_insid.Value)))?.spoSDDEmissoes;
            // Same search over payment-service details: still open, both detail and emission
            // active, the limit date not passed, and linked to a remaining inscription.
            var pag = db.spoPagServEmissoesDetalhes.FirstOrDefault(c => c.psd_concluido == 0 && c.psd_status == true && c.spoPagServEmissoes.pse_status == true && c.psd_datalimite >= DateTime.Today && c.psd_indid == indID && c.spoPagServEmissoesJustificacoes.Any(j => lstInsc.Contains(j.psj_insid.Value)));
            // The reference details are filled only when the payment method is PS; otherwise only
            // Id is set and the type is reported as MBWay. The PS reference is zero-padded to nine
            // digits, so 12345 becomes 000012345.
            var res = new ESPORT.Contracts.Debts()
            {
                Currency = Internal.Currency,
                CurrencySymbol = Internal.CurrencySymbol,
                SDDDebitDate = sdd?.sdd_dataproc,
                MBReference = (pag == null ? null : new MBReference
                {
                    Id = pag.psd_id,
                    Entity = pag.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? pag.psd_entidade : null,
                    Reference = pag.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? pag.psd_referencia.ToString().PadLeft(9, '0') : null,
                    PaymentLimitDate = pag.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? (DateTime?)pag.psd_datalimite : null,
                    Value = pag.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? pag.psd_valormin : (decimal?)null,
                    SIBSId = pag.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? pag.psd_sibsid : null,
                    PaymentType = pag.psd_mpid == (int)ESPORT.Enums.PaymentType.PS ? (int)ESPORT.Enums.PaymentType.PS : (int)ESPORT.Enums.PaymentType.MBWay,
                }),
                UserDebts = lstDebts.Select(p => new UserDebts
                {
                    Bill = p.BILL,
                    BillValue = p.BillValue,
                    Quantity = p.Data.QUANTIDADEDIVIDA ?? 1,
                    UnitaryDiscount = p.Data.UNITARIOCOMDESCONTO,
                    Until = p.Data.TERMINODIVIDA,
                    ShortDescription = p.DescriptionToPresent,
                    Description = p.DescriptionToPresent,
                    EnrollmentId = p.Data.EXISTENABD == true || p.Data.ins_tipo!=null ? p.Data.ins_id.Value : (p.Data.ins_renovoude ?? p.Data.ins_id.Value),
                    PackageId = p.Data.ins_pacid ?? p.Data.ins_bilid,
                    HierarchyLevel = p.HierarchyLevel,
                    Id = p.ListID ?? Guid.Empty,
                    ParentID = p.ParentID,
                    QuantityDiscounts = ParseQuantityDiscount(p),
                    Tax = new Tax
                    {
                        Id = p.Data.ins_txpid.Value,
                        Description = p.Data.tax_descricao,
                        FreeUseIncrement = p.Data.tax_ulvalorinc ?? 0,
                        FreeUseMinimumValue = p.Data.tax_ulvalorminimo ?? 0,
                        Image = FileUtilities.ToBase64(db.spotaximages.FirstOrDefault(c => c.txi_taxid == p.Data.ins_txpid)?.txi_image),
                        MeasureUnitOfUse = p.Data.tax_unidut,
                        Periodicity = p.Data.tax_unidmed,
                        Type = p.Data.tax_tipo,
                        Price = p.Data.tax_preco,
                        Quantity = p.Data.tax_quant,
                        Center = new Center()
                        {
                            Id = p.Data.cpr_cenid
                        },
                        PaymentPeriods = Taxes.GetPaymentPeriods(p.Data, input.Language)
                    }
                })?.ToList() ?? new List<UserDebts>()
            };

            // Built from the localized-free UserDebts list; Periodicity still holds the raw tax
            // unit until the loop below.
            res.QuantityDiscounts = QuantityDiscounts(res.UserDebts);
            // The raw periodicity value is used as the resource key for the requested language.
            foreach (var item in res.UserDebts)
                item.Tax.Periodicity = Utilities.GetResourceWithCulture(typeof(External), item.Tax.Periodicity, input.Language);

            return res;
        }

        /// <summary>
        /// Turns a row's three optional discount tiers into a list. A tier is added only when its
        /// period count is set, and a missing percent becomes 0. Fractional period counts are
        /// truncated by the int cast, and a row with no tiers yields null rather than an empty
        /// list.
        /// </summary>
        private static IList<ESPORT.Contracts.QuantityDiscount> ParseQuantityDiscount(Spo_selectDividasIndividuo p)
        {
            IList<ESPORT.Contracts.QuantityDiscount> lst = new List<ESPORT.Contracts.QuantityDiscount>();
            if (p.Data.cpr_descppnper1 != null)
                lst.Add(new ESPORT.Contracts.QuantityDiscount() { NumberOfPeriods = (int)p.Data.cpr_descppnper1.GetValueOrDefault(), Percent = (p.Data.cpr_descppnper1p).GetValueOrDefault() });
            if (p.Data.cpr_descppnper2 != null)
                lst.Add(new ESPORT.Contracts.QuantityDiscount() { NumberOfPeriods = (int)p.Data.cpr_descppnper2.GetValueOrDefault(), Percent = (p.Data.cpr_descppnper2p).GetValueOrDefault() });
            if (p.Data.cpr_descppnper3 != null)
                lst.Add(new ESPORT.Contracts.QuantityDiscount() { NumberOfPeriods = (int)p.Data.cpr_descppnper3.GetValueOrDefault(), Percent = (p.Data.cpr_descppnper3p).GetValueOrDefault() });
            return lst.Any() ? lst : null;
        }

        /// <summary>
        /// Keeps the tiers that every debt with a non-negative BillValue shares. The first positive
        /// percent seen for each period count becomes the candidate, and it survives only if each
        /// such debt's list holds a match under QuantityDiscountEquality. One such debt without
        /// tiers leaves the result empty. Example: A has 3 at 5% and 6 at 10%, B has only 3 at 5%,
        /// so 3 at 5% remains.
        /// </summary>
        public static IList<QuantityDiscount> QuantityDiscounts(List<UserDebts> debts)
        {
            IList<QuantityDiscount> lst = new List<QuantityDiscount>();
            if (debts != null && debts.Any())
            {
                var differentDiscounts = debts?.Where(e => e.BillValue >= 0)?.Select(e => e.QuantityDiscounts)?.ToList();
                if (differentDiscounts != null && differentDiscounts.Any())
                {
                    var dic = new Dictionary<int, decimal>();
                    foreach (var item in differentDiscounts)
                    {
                        if (item != null && item.Any())
                        {
                            foreach (var i in item)
                                if (i.Percent > 0 && !dic.ContainsKey(i.NumberOfPeriods))
                                    dic.Add(i.NumberOfPeriods, i.Percent);
                        }
                    }

                    if (dic != null && dic.Any())
                    {
                        foreach (var item in dic)
                        {
                            var desc = new QuantityDiscount() { NumberOfPeriods = item.Key, Percent = item.Value };
                            if (differentDiscounts.All(e => e != null && e.Contains(desc, new QuantityDiscountEquality())))
                                lst.Add(desc);
                        }
                    }
                }
            }

            // Empty input, or input where every debt is negative, gives an empty list, never null;
            // tiers come out ordered by period count.
            return lst.OrderBy(e => e.NumberOfPeriods).ToList();
        }

        /// <summary>
        /// Unlike the debt overload, this takes the union across projects. Each period count keeps
        /// the first positive percent found, so {3:5%} and {3:8%, 6:10%} give 3 at 5% and 6 at 10%.
        /// </summary>
        public static IList<QuantityDiscount> QuantityDiscounts(List<spocenproj> projects)
        {
            IList<QuantityDiscount> lst = new List<QuantityDiscount>();
            if (projects != null && projects.Any())
            {
                var dic = new Dictionary<int, decimal>();
                foreach (var item in projects)
                {
                    // Tiers with a zero, negative or missing percent are skipped, and later
                    // duplicates of a period count are ignored.
                    if (item.cpr_descppnper1 != null && item.cpr_descppnper1p > 0)
                        if (!dic.ContainsKey((int)item.cpr_descppnper1.Value))
                            dic.Add((int)item.cpr_descppnper1.Value, item.cpr_descppnper1p.Value);
                    if (item.cpr_descppnper2 != null && item.cpr_descppnper2p > 0)
                        if (!dic.ContainsKey((int)item.cpr_descppnper2.Value))
                            dic.Add((int)item.cpr_descppnper2.Value, item.cpr_descppnper2p.Value);
                    if (item.cpr_descppnper3 != null && item.cpr_descppnper3p > 0)
                        if (!dic.ContainsKey((int)item.cpr_descppnper3.Value))
                            dic.Add((int)item.cpr_descppnper3.Value, item.cpr_descppnper3p.Value);
                }

                if (dic != null && dic.Any())
                {
                    foreach (var item in dic)
                    {
                        var desc = new ESPORT.Contracts.QuantityDiscount() { NumberOfPeriods = item.Key, Percent = item.Value };
                        lst.Add(desc);
                    }
                }

            }
            return lst.OrderBy(e => e.NumberOfPeriods).ToList();
        }
    }
}
