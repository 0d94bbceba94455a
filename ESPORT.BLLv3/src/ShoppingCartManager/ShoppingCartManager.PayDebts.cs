/*
 * Turns a person's outstanding debts into shopping cart lines so they can be paid. PayDebts either
 * hands the work to ProcessUserDebts, or loads debt rows through
 * Dividas.GetIndividualDebtsWrapped, either all of them or only the requested ids. It then drops
 * billed child rows in invoice or enrollment groups whose company total is negative. It stops if
 * another active cart already holds one of the enrollments, removes parents left without children
 * and sets each parent's value to its children's sum. Cart lines already holding the remaining
 * debts are replaced by one new line per debt group, and the context is saved once at the end.
 */
using ESPORT.Contracts;
using ESPORT.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using ESPORT.Resources;
using Newtonsoft.Json;
using Shared.Pagamentos.MEO;
using Shared.Pagamentos.SIBS;
using Shared.Utils.Extensions;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel.Web;
using ESPORT.BLL;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        private void PayDebts(portalcarrinhocompras_master mast, ShoppingCartInputParameters input)
        {
            // Every cart line created below gets this fixed quantity in cc_qt.
            var QUANTIDADEDIVIDA = 11;

            DateTime dtinicio;

            // Tries the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) on the value with double quotes
            // stripped, then a culture-based parse of the raw value, then falls back to now; a
            // null DebtDate fails both parses and yields now.
            dtinicio = DateTime.TryParseExact(input.DebtDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out DateTime _dt) ? _dt : DateTime.TryParse(input.DebtDate, out _dt) ? _dt : DateTime.Now;

            var lstDebts = new List<Spo_selectDividasIndividuo>();

            // Requires the cart owner to have an IndId; Nullable.Value throws otherwise.
            Guid _indId = mast.Users.IndId.Value;

            // A non-empty family member id replaces the owner, so that person's debts are loaded
            // instead.
            if (input.FamilyPersonId != null && input.FamilyPersonId != Guid.Empty)
                _indId = input.FamilyPersonId.Value;

            // When UserDebts are supplied, none of the steps below run, including the save at the
            // end.
            if (input.UserDebts?.Any() == true)
            {
                ProcessUserDebts(mast, input);
                return;
            }
            if (input.debts == null || input.debts.Count() == 0)
            {
                // Loads every debt of the person, passing null where the per-item call passes the
                // requested debt id.
                lstDebts =
                    (from dv in Dividas.GetIndividualDebtsWrapped(db, true, _indId, DateTime.Now, dtinicio, null, null, null, true)
                     select dv)
                    .ToList();
            }
            else
            {
                // Each requested debt is fetched on its own call, using its own bill date rather
                // than DebtDate.
                foreach (var item in input.debts)
                {
                    // Same parse chain as the header date, applied to this item's BillDate.
                    dtinicio = DateTime.TryParseExact(item.BillDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out _dt) ? _dt : DateTime.TryParse(item.BillDate, out _dt) ? _dt : DateTime.Now;

                    var _lstToAdd =
                              (from dv in Dividas.GetIndividualDebtsWrapped(db, true, _indId, DateTime.Now, dtinicio, null, null, item.Id, true)
                               select dv)
                        .ToList();

                    // A positive free-use amount replaces the BillValue of every row fetched for
                    // this item.
                    if (item.FreeUseValue > 0)
                        _lstToAdd.ForEach(c => { c.BillValue = item.FreeUseValue.GetValueOrDefault(); c.BILL = c.HierarchyLevel == 2; });

                    // All rows fetched for a requested debt end up flagged for billing.
                    _lstToAdd.ForEach(c => { c.BILL = true; });

                    // Rows from all requested items accumulate in one list, so the later grouping
                    // works across items.
                    lstDebts.AddRange(_lstToAdd);
                }
            }

            // Starts null so the collaborator lookup below always builds it.
            List<Dividas.ColaboradoresEmpresa> LstColEmpresas = null;

            //ANULACAO DE FACTURAS
            var oFac = (from c in lstDebts where c.Data.ins_doccodtd != null && c.HierarchyLevel == 2 && c.BILL select c).ToList();
            // Sums billed child invoice rows by the invoice's company and keeps only negative
            // totals, e.g. rows of 30 and -50 for one company give -20, so that company is kept
            // here.
            var dvGrp = (from c in (from c in oFac
                                    group c by c.Data.ins_docempid)
                         select new Dividas.DividasGroup(c.First().Data.ins_docempid, c.Sum(s => s.BillValue))
                        into c
                         where c.Total < 0
                         select c).ToList();

            // Drops every invoice row of a company kept above, so a net credit is never charged.
            lstDebts.RemoveAll(c =>
                oFac.Any(f =>
                    f.Data.ins_id == c.Data.ins_id &&
                    dvGrp.Any(g => g.EmpId == f.Data.ins_docempid)
                )
            );

            //INSCRICOES
            var oInsc = (from c in lstDebts where c.Data.ins_doccodtd == null && c.HierarchyLevel == 2 && c.BILL select c).ToList();

            //SE EXISTIR ALGUM CABAZ ASSOCIADO AUMA INSCRIÇÃO ENTÃO BARRA
            if (mast.Users.portalcarrinhocompras_master.Any(ccm => (ccm.ccm_estado == (int)ShoppingCartStatus.Current || ccm.ccm_estado == (int)ShoppingCartStatus.Finished || ccm.ccm_estado == (int)ShoppingCartStatus.Pending) && ccm.portalcarrinhocompras != null && ccm.ccm_status == true && ccm.portalcarrinhocompras.Any(cc => cc.cc_insid != null && cc.cc_pacid != null && oInsc.Any(ins => ins.Data.ins_id == cc.cc_insid && ins.Data.ins_pacid == cc.cc_pacid))))
            {
                // Fails with HTTP 417 and a message in the request language when an active cart
                // already holds the same enrollment and package as one of the enrollment rows.
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.JaTemUmCarrinhoAssociadoAUmaDasInscricoesDestasDividasParaProsseguirDeveProcederARegularizacaoDoMesmo, input.Language, null), HttpStatusCode.ExpectationFailed);
            }

            //Vou buscar as Empresas dos Colaboradores
            if (LstColEmpresas == null || LstColEmpresas.Count < 0)
            {
                // Collaborator ids come from the enrollment rows and may be null.
                var IDsColaboradores = from E in oInsc select E.Data.ins_ptindid;
                // Each distinct collaborator is looked up only once.
                var UniqueIDs = IDsColaboradores.Distinct();

                // Each entry links a collaborator to a company; enrollment rows are summed per
                // company through this list right after the loop.
                LstColEmpresas = new List<Dividas.ColaboradoresEmpresa>();
                //Pode vir a ter colaboradores diferentes
                foreach (var uniqueID in UniqueIDs)
                {
                    Dividas.ColaboradoresEmpresa ThisColaborador = new Dividas.ColaboradoresEmpresa();

                    ThisColaborador.IdColaborador = uniqueID;
                    // A null collaborator gets no database lookup.
                    if (ThisColaborador.IdColaborador != null)
                    {
                        // Takes the first user record for the collaborator, if any.
                        spoindusers UsruserColaborador = db.spoindusers.Where(I => I.inu_indid == ThisColaborador.IdColaborador.Value).FirstOrDefault();
                        // Collaborators without a user record are assigned company 1.
                        ThisColaborador.IdEmpresa = UsruserColaborador?.inu_empid ?? 1;
                        ThisColaborador.RVerde = UsruserColaborador != null ? UsruserColaborador.inu_rverde : false;
                    }
                    else
                    {
                        // Enrollments without a collaborator are assigned company 1, the same
                        // fallback used when no user record is found.
                        ThisColaborador.IdEmpresa = 1;
                        ThisColaborador.RVerde = false;
                    }

                    // One entry per distinct collaborator id, null included.
                    LstColEmpresas.Add(ThisColaborador);
                }
            }

            //Preciso de descobrir os valoR das inscrições por empresa
            dvGrp = (from c in (from c in (from i in oInsc
                                           join e in LstColEmpresas on i.Data.ins_ptindid ?? Guid.Empty
                                                                    equals e.IdColaborador ?? Guid.Empty
                                           select new { i.Data.ins_ptindid, empID = e.IdEmpresa, value = i.BillValue })
                                group c by c.empID)
                     select new Dividas.DividasGroup(c.First().empID, c.Sum(s => s.value))
                     into c
                     where c.Total < 0
                     select c).ToList();

            //Aqui para as inscrições só eh somente NC para as empresas ou para os colaboradores sem empresa
            lstDebts.RemoveAll(c =>
                oInsc.Any(i =>
                    i.Data.ins_id == c.Data.ins_id &&
                    LstColEmpresas.Any(e =>
                        e.IdColaborador == i.Data.ins_ptindid
                         && dvGrp.Any(g => g.EmpId == e.IdEmpresa)
                         && !oInsc.Any(i2 =>
                             i2.Data.tax_tipo != null && i2.Data.tax_unidmed != null &&
                             i2.Data.tax_tipo.ToUpper() == Tax_Tipo.DI.ToString().ToUpper() &&
                             i2.Data.tax_unidmed.ToUpper() == Tax_UnidMed.NA.ToString().ToUpper() &&
                             i2.Data.ins_tipo == null &&
                             i2.Data.ins_indid == e.IdColaborador)
                    )));
            //Remover os pais as inscrições que não têm filhos
            lstDebts.RemoveAll(c =>
                c.HierarchyLevel == 1 &&
                !lstDebts.Any(d => d.HierarchyLevel == 2 && d.ParentID == c.ListID)
            );

            //Atualizar o valor de cada inscrição para os pais
            lstDebts
                .Where(c => c.HierarchyLevel == 1)
                .ToList()
                .ForEach(c => c.BillValue = lstDebts.Where(d => d.HierarchyLevel == 2 && d.ParentID == c.ListID).Sum(d => d.BillValue));

            // At this point the list holds the surviving children and their parents, with parent
            // values set to the sum of their children. Any existing cart line for one of these
            // debts is removed, so the lines added below replace it instead of duplicating it.
            mast.portalcarrinhocompras.Where(c => lstDebts.Any(p => p.Data.ins_id == c.cc_insid)).ToList().ForEach(c => mast.portalcarrinhocompras.Remove(c));

            //Mostrar todos os filhos e pais selecionados no carrinho.
            var groupedDebts = (from c in lstDebts
                                where c.HierarchyLevel == 2 && c.BILL == true && c.BillValue != 0 &&
                                // Permitir formações atravessar anos(!existEnd anos divida)
                                // OU a divida não é uma formação (tipo == null ou != "S")
                                (c.Data.EXISTENABD == true || c.Data.ins_tipo != "S")
                                select c).GroupBy(c => (cenid: c.Data.cpr_cenid, parentID: c.ParentID, insid: c.Data.EXISTENABD == true || c.Data.ins_tipo != null || c.Data.ins_renovoude == null ? c.Data.ins_id : c.Data.ins_renovoude));

            // Each group shares a center, a parent and a key id: the row's own id for formations
            // that cross years, typed rows or rows that are not renewals; otherwise the id it was
            // renewed from. Rows with the same key id are therefore merged into one cart line.
            foreach (var item in groupedDebts)
            {
                // With explicit debts, the date is re-read from the input debt whose Id matches
                // the group key; no match gives null, both parses fail and now is used. Without
                // explicit debts, the date parsed from DebtDate is kept.
                dtinicio = !(input.debts == null || input.debts.Count() == 0) ? DateTime.TryParseExact(input.debts.FirstOrDefault(c => c.Id == item.Key.insid)?.BillDate?.Replace("\"", ""), "s", null, DateTimeStyles.None, out _dt) ? _dt : DateTime.TryParse(input.debts.FirstOrDefault(c => c.Id == item.Key.insid)?.BillDate, out _dt) ? _dt : DateTime.Now : dtinicio;

                // Start, end and pay-by dates all take the same date; the free-use value is copied
                // from the matching requested debt, or stays null.
                mast.portalcarrinhocompras.Add(new portalcarrinhocompras
                {
                    cc_cenid = item.Key.cenid,
                    cc_dtinicio = dtinicio,
                    cc_dtinsert = DateTime.Now,
                    cc_dtmodified = DateTime.Now,
                    cc_dttermino = dtinicio,
                    cc_insid = item.Key.insid,
                    cc_valorul = input.debts?.FirstOrDefault(c => c.Id == item.Key.insid)?.FreeUseValue,
                    cc_pagarate = dtinicio,
                    cc_qt = QUANTIDADEDIVIDA,
                    cc_valor = Math.Round(item.Sum(it =>
                    {
                        // Uses quantity (1 if missing) times discounted unit price unless
                        // BillValue differs from it by more than 0.01. For example, 10.005 against
                        // 2 × 5.00 uses 10.00, while 12 against 2 × 5.00 uses 12.
                        if (Math.Abs(it.BillValue - (decimal)it.Data.QUANTIDADEDIVIDA.GetValueOrDefault(1d) * it.Data.UNITARIOCOMDESCONTO.Value) > 0.01M)
                            return it.BillValue;
                        else
                            return (decimal)it.Data.QUANTIDADEDIVIDA.GetValueOrDefault(1d) * it.Data.UNITARIOCOMDESCONTO.Value;
                    }), 2, MidpointRounding.AwayFromZero),
                    cc_debtdesc = lstDebts.FirstOrDefault(c => c.ListID == item.Key.parentID)?.DescriptionToPresent
                });
            }

            // Marks the cart as not being a new enrollment, since it now holds debt lines.
            mast.ccm_newenroll = false;
            // Saves the removed and added cart lines together with the cart flag in one call.
            db.SaveChanges();
        }
    }
}
