/*
 * Rebuilds the cart lines for a package activity, and removes ticket lines from a cart. For each
 * cart row of the package, UpdateActivity deletes the row's existing enrollment and inserts a new
 * package enrollment with the requested start date and schedules. It checks the capacity of those
 * schedules, prices the new enrollment from the individual's debts, and adds a replacement row,
 * all inside one database transaction. DeleteTicket deletes the enrollments and cart rows of a
 * ticket, optionally only those starting on a given day. Both methods change the shared db context
 * and the cart master passed in, and persist through SaveChanges.
 */
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.ShoppingCartManager;

public partial class ShoppingCartManager : BaseManager
{
    #region utilities
    /// <summary>
    /// Before any transaction opens, this throws NotFound when the cart has no row for the package
    /// and ExpectationFailed when either date cannot be parsed.
    /// </summary>
    private void UpdateActivity(portalcarrinhocompras_master mast, ShoppingCartActivityInputParameters item, Guid userID, Guid FirstUser, List<spoepocas> LstEpo, List<Schedule> lstHor)
    {
        // Every replacement row is written with a quantity of one.
        int Quantity = 1;
        List<portalcarrinhocompras> itemOGS = mast.portalcarrinhocompras.Where(c => c.cc_pacid == item.Id).ToList();
        if (itemOGS == null || itemOGS.Count == 0)
            throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OItemNaoExisteNoCarrinhoDeCompras, item.Language), HttpStatusCode.NotFound);
        portalpacotes pacote = db.portalpacotes.FirstOrDefault(c => c.pac_id == item.Id);
        // The centre id comes from the package's first tax link and is stamped on every
        // replacement row.
        string cenID = pacote.portalpacotes_taxas.FirstOrDefault().spotaxas.spocenproj.cpr_cenid;
        // Double quotes are stripped and the sortable "s" pattern is tried first. If that fails, a
        // general parse runs on the raw string, and MinValue marks a failure.
        DateTime startDate = DateTime.TryParseExact(item.StartDate.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime dtDate) ?
            dtDate : DateTime.TryParse(item.StartDate, out dtDate) ?
            dtDate : DateTime.MinValue;
        DateTime billDate = DateTime.TryParseExact(item.BillDate.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime pagDate) ?
            pagDate : DateTime.TryParse(item.BillDate, out pagDate) ?
            pagDate : DateTime.MinValue;
        if (startDate == DateTime.MinValue || billDate == DateTime.MinValue)
            throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.ADataIndicadaNaoEValida, item.Language), HttpStatusCode.ExpectationFailed);

        // The connection is opened if it is closed so BeginTransaction can run; an error while
        // opening is ignored here.
        try
        {
            if (db.Database.Connection.State == System.Data.ConnectionState.Closed)
                db.Database.Connection.Open();
        }
        catch
        {
        }
        // One transaction covers every cart row, so an exception anywhere undoes the deletions and
        // inserts of all rows.
        using (var trans = db.Database.BeginTransaction())
            try
            {
                foreach (portalcarrinhocompras car in itemOGS)
                {
                    spoinscricoes ins = db.spoinscricoes.FirstOrDefault(c => c.ins_id == car.cc_insid);
                    spotaxas tax = ins.spotaxas;
                    List<Guid> lstHomIds = null;
                    Guid? homID;
                    try
                    {
                        // For HAT or HAFE tax units with schedules supplied, the distinct
                        // requested schedule ids are used. Otherwise the schedule that the package
                        // links to this tax is used. Any exception leaves the list null.
                        if ((tax.tax_unidut == "HAT" || tax.tax_unidut == "HAFE") && lstHor != null && lstHor.Count > 0)
                        {
                            lstHomIds = lstHor.Select(c => c.Id).Distinct().ToList();
                        }
                        else
                        {
                            homID = pacote.portalpacotes_taxas.FirstOrDefault(c => c.ptax_taxid == tax.tax_id)?.ptax_homid;
                            if (homID != null)
                            {
                                lstHomIds = new List<Guid>();
                                homID = pacote.portalpacotes_taxas.FirstOrDefault(c => c.ptax_taxid == tax.tax_id)?.ptax_homid;
                                lstHomIds.Add(homID.Value);
                            }
                        }
                    }
                    catch
                    {
                    }

                    Tax_UnidUt? taxUU = ins.spotaxas.tax_unidutEnum;
                    // If no schedule was chosen above, the non-null schedule ids already on the
                    // old enrollment are reused, so the replacement keeps the same schedules.
                    if ((lstHomIds == null) && (ins.spoinshorarios != null))
                    {
                        lstHomIds = ins.spoinshorarios
                            .Where(inh => inh.inh_homid != null)
                            .Select(inh => inh.inh_homid.Value)
                            .Distinct()
                            .ToList();
                    }
                    // The old enrollment must be deleted before anything else. Only then is its
                    // cart row removed and a new enrollment inserted; if the deletion fails,
                    // everything rolls back and ExpectationFailed is thrown.
                    if (ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, ins.ins_id))
                    {
                        mast.portalcarrinhocompras.Remove(car);
                        db.SaveChanges();
                        // The tax's own payment method is preferred, and the first payment method
                        // row is used only when the tax has none.
                        int payment_methodID = db.spomeiospagamento.First().mp_id;
                        // homID now holds the id of the newly inserted enrollment, not a schedule
                        // id.
                        homID = ESPORT.BLL.Enrollments.InsertPackageActivityEnrollments(ref db, tax.tax_id, tax.tax_mp ?? payment_methodID, ins.spotaxas.tax_unidmedEnum, tax.tax_tipoEnum, taxUU, startDate, userID, FirstUser, LstEpo, lstHomIds);
                        var hor = lstHomIds == null ? null : db.spohorarios_master.AsNoTracking().Where(h => lstHomIds.Contains(h.hom_id)).ToList();
                        if (hor != null)
                        {
                            // Free places are max + overbooking − enrolled − active waiting
                            // entries (status true, situation 0). For example, 20 + 2 − 21 − 2 =
                            // −1, which means the schedule is full. If any schedule goes negative,
                            // the new enrollment and row are removed and the throw sends control
                            // to the outer catch, which rolls back.
                            if (hor.Any(s => (((s.hom_maxinsc ?? 0) + (s.hom_overbooking ?? 0)) - (s.hom_insc_ea ?? 0) - db.spoespera.Where(esp => (esp.esp_homid == s.hom_id) && (esp.esp_status == true) && (esp.esp_situacao == 0)).Count()) < 0))
                            {
                                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, homID ?? Guid.Empty);
                                mast.portalcarrinhocompras.Remove(car);
                                db.SaveChanges();
                                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.LamentamosMasOHorarioEscolhidoFicouEsgotadoEnquantoTentavamosRealizarASuaInscricaoPorFavorTenteEscolherOutroHorarioOuInscreverseNaListaDeEspera, item.Language), HttpStatusCode.ExpectationFailed);
                            }
                        }
                    }
                    else
                    {
                        trans.Rollback();
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiPossivelActualizarOitem, item.Language), HttpStatusCode.ExpectationFailed);
                    }

                    // A null id means the new enrollment was not inserted. The throw reaches the
                    // outer catch and rolls back.
                    if (homID == null)
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiPossivelAdicionarOitem, item.Language), HttpStatusCode.ExpectationFailed);
                    }
                    // Debts are read for the new enrollment over a window from the later of start
                    // date and now to the later of bill date and now. The level 1 header's
                    // BillValue is then replaced by the sum of its level 2 lines.
                    var indv = Dividas.GetIndividualDebtsWrapped(db, informerDetails: true, individualID: userID, startDate > DateTime.Now ? startDate : DateTime.Now, billDate > DateTime.Now ? billDate : DateTime.Now, enrollmentID: homID);
                    if (indv.Any(c => c.HierarchyLevel == 1))
                        indv.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = indv.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
                    // The price is taken from the level 1 row if one exists, otherwise from a
                    // level 2 row. When that price is zero or missing, the debts are read again up
                    // to the second payment period.
                    if ((indv.FirstOrDefault(c => c.HierarchyLevel == (indv.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? decimal.Zero) == decimal.Zero)
                    {
                        try
                        {
                            using var taxBLL = new Taxes();
                            // Index 1 is the second period in date order. With fewer than two
                            // periods this throws, the error is swallowed, and the first result is
                            // kept.
                            var billDateB = taxBLL.GetPaymentPeriods(startDate, tax, item.Language).OrderBy(c => c.Date).ToList()[1].Date;
                            indv = Dividas.GetIndividualDebtsWrapped(db, informerDetails: true, individualID: userID, DateTime.Now, billDateB, enrollmentID: homID);
                            if (indv.Any(c => c.HierarchyLevel == 1))
                                indv.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = indv.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
                        }
                        catch
                        {
                        }
                    }
                    // The value and description come from the same level row. When no such row
                    // exists, the value is zero and the description falls back to the tax
                    // description.
                    mast.portalcarrinhocompras.Add(new portalcarrinhocompras()
                    {
                        cc_pacid = item.Id,
                        cc_insid = homID,
                        cc_cenid = cenID,
                        cc_qt = Quantity,
                        cc_dtinicio = startDate,
                        cc_pagarate = billDate,
                        cc_valorul = item.FreeUseValue,
                        cc_dtinsert = DateTime.Now,
                        cc_dtmodified = DateTime.Now,
                        cc_valor = indv.FirstOrDefault(c => c.HierarchyLevel == (indv.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? decimal.Zero,
                        cc_debtdesc = indv.FirstOrDefault(c => c.HierarchyLevel == (indv.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.DescriptionToPresent ?? tax.tax_descricao
                    });
                    // The new enrollment is tagged with the package id, and this change is
                    // persisted by the final SaveChanges.
                    var x = db.spoinscricoes.FirstOrDefault(c => c.ins_id == homID);
                    x.ins_pacid = item.Id;
                }

                db.SaveChanges();
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rollback also undoes the SaveChanges calls made inside the loop; the exception
                // is then rethrown to the caller.
                trans.Rollback();
                throw ex;
            }
    }

    private void DeleteTicket(portalcarrinhocompras_master mast, ShoppingCartTicketInputParameters item, Guid userID, Guid FirstUser, List<spoepocas> LstEpo)
    {
        // When the old date is blank or unparseable, it becomes null and every row of the ticket
        // is removed. Otherwise only rows whose start falls on that calendar day are removed.
        DateTime? oldDate =
            !string.IsNullOrWhiteSpace(item.OldDate) ?
            DateTime.TryParseExact(item.OldDate.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime pOldDate) ?
            pOldDate :
            DateTime.TryParse(item.OldDate, out pOldDate) ?
            pOldDate : (DateTime?)null
            : null;
        List<portalcarrinhocompras> itemsbac = mast.portalcarrinhocompras.Where(c => c.cc_bilid == item.Id && (oldDate == null || c.cc_dtinicio.Value.Date == oldDate.Value.Date)).ToList();
        if (itemsbac == null)
            throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OItemNaoExisteNoCarrinhoDeCompras, item.Language), HttpStatusCode.NotFound);
        // Each row's enrollment is deleted before the row is removed, whatever the deletion
        // returns. An empty list removes nothing.
        foreach (portalcarrinhocompras car in itemsbac.ToList())
        {
            ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, car.spoinscricoes.ins_id);
            mast.portalcarrinhocompras.Remove(car);
        }

        // A single save persists all removals, without an explicit transaction.
        db.SaveChanges();
    }
    #endregion
}
