/*
 * Puts a requested package into a shopping cart master by creating one enrollment and one cart
 * line for each active fee of the package that is not already covered. AddActivity parses the
 * request's start and bill dates. If the package is exclusive, it first empties the cart. It then
 * loads the current insurance or mandatory diverse enrollments, looked up by individual or by cart
 * session, so that fees already covered are skipped. For every other fee it inserts an enrollment
 * through the Enrollments helpers and checks schedule occupancy. It may also release one
 * reservation, then prices the line from the individual's debts. Everything works on the shared db
 * context, with intermediate saves on some paths and a final save at the end.
 */
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.Data;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;
using static ESPORT.BLL.Enrollments;
using static ESPORT.BLL.Spo_selectDividasIndividuo;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        #region Private Methods

        /// <summary>
        /// Adds one cart line per enrolled fee to mast.portalcarrinhocompras and marks the master
        /// as holding a new enrollment. Any validation or enrollment failure ends the call with a
        /// WebFaultException carrying ExpectationFailed.
        /// </summary>
        private void AddActivity(
            portalcarrinhocompras_master mast, ShoppingCartActivityInputParameters item, Guid userID, Guid FirstUser,
            List<spoepocas> LstEpo, List<Schedule> lstHor)
        {
            // Every cart line created here gets a quantity of 1.
            int qt = 1;

            Guid? insID = null;

            portalpacotes pac = db.portalpacotes.FirstOrDefault(c => c.pac_id == item.Id);

            if (string.IsNullOrWhiteSpace(item.CenterId))
            {
                // With no center given, the center is taken from the center project of the
                // package's first fee.
                item.CenterId = pac.portalpacotes_taxas.FirstOrDefault().spotaxas.spocenproj.cpr_cenid;
            }

            DateTime startDate;

            // The start date is parsed first without quotes in the sortable "s" pattern
            // (yyyy-MM-ddTHH:mm:ss), then loosely from the raw string. DateTime.MinValue marks a
            // failed parse.
            startDate = DateTime.TryParseExact(item.StartDate.Replace("\"", ""), "s", null, DateTimeStyles.None,
                out DateTime tExact) ? tExact : DateTime.TryParse(item.StartDate, out DateTime tLoose) ? tLoose : DateTime.MinValue;

            // The bill date is parsed the same way and becomes the line's pay-until date.
            DateTime fDate = DateTime.TryParseExact(item.BillDate.Replace("\"", ""), "s", null, DateTimeStyles.None,
                out tExact)
                ? tExact
                : DateTime.TryParse(item.BillDate, out tLoose) ? tLoose : DateTime.MinValue;

            // If either date fails to parse, the request is rejected before anything is changed.
            if (startDate == DateTime.MinValue || fDate == DateTime.MinValue)
            {
                throw new WebFaultException<string>(
                    Utilities.GetResourceWithCulture(typeof(Internal), Internal.ADataIndicadaNaoEValida,
                        item.Language),
                    HttpStatusCode.ExpectationFailed);
            }

            // An exclusive package replaces the whole cart. Each line's enrollment is deleted
            // first, and a failed deletion aborts the add.
            if (pac.pac_exclusivocarrinho == true && mast.portalcarrinhocompras.Any())
            {
                foreach (var itemDel in mast.portalcarrinhocompras.Where(c => true).ToList())
                {
                    if (itemDel.cc_insid != null)
                    {
                        if (!ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, itemDel.cc_insid.Value))
                        {
                            throw new WebFaultException<string>(
                                Utilities.GetResourceWithCulture(typeof(Internal),
                                    Internal.NaoFoiPossivelAdicionarOPacoteAoCarrinhoDeCompras,
                                    item.Language), HttpStatusCode.ExpectationFailed);
                        }
                    }
                }

                // The lines are removed from the context. The loop below also clears cc_insid on
                // the same objects, so they no longer point at the deleted enrollments.
                db.portalcarrinhocompras.RemoveRange(mast.portalcarrinhocompras.Where(c => true));

                mast.portalcarrinhocompras.Where(c => true).ToList().ForEach(c => { c.cc_insid = null; });

            }

            // Only schedules with a real id get TimesPerWeek, copied from the schedule master. A
            // missing value becomes 0.
            if (lstHor != null)
            {
                if (lstHor.Any(c => (c.Id != Guid.Empty)))
                {
                    foreach (var hor in lstHor.Where(c => (c.Id != Guid.Empty)))
                    {
                        hor.TimesPerWeek = db.spohorarios_master.FirstOrDefault(c => c.hom_id == hor.Id).hom_nxpsemana.GetValueOrDefault(0);
                    }
                }
            }

            List<spoinscricoes> lstInscriptionsINT = new List<spoinscricoes>();

            // A cart with a user id looks for enrollments of that individual. Otherwise it looks
            // for enrollments linked to any active cart in the same session.
            if (!string.IsNullOrWhiteSpace(mast.ccm_userid))
            {
                // An enrollment counts if it is active and has started by the start date. It must
                // also still run on that date, judged by its cancel date if cancelled and its end
                // date otherwise. Finally its fee must be of the Diverse type and be either
                // insurance or mandatory.
                lstInscriptionsINT = db.spoinscricoes.Where(c =>
                        c.ins_indid == userID
                        && c.ins_status == true
                        && c.ins_inicio <= startDate
                        && ((c.ins_jacancelou == true && c.ins_cancelarem >= startDate) || ((c.ins_jacancelou == false || c.ins_jacancelou == null) && c.ins_termino >= startDate))
                        && c.spotaxas.tax_tipo != null
                        && c.spotaxas.tax_tipo == Tax_Tipo.Diverse.ToString()
                        && (c.spotaxas.tax_seguro == true || c.spotaxas.tax_obrigatoria == true))
                    .ToList();
            }
            else
            {
                lstInscriptionsINT = db.spoinscricoes.Where(c =>
                    c.portalcarrinhocompras.Count() > 0
                    && c.portalcarrinhocompras.Any(p => p.portalcarrinhocompras_master.ccm_sessionid == mast.ccm_sessionid && p.portalcarrinhocompras_master.ccm_status == true)
                    && c.ins_status == true
                    && c.ins_inicio <= startDate
                    && ((c.ins_jacancelou == true && c.ins_cancelarem >= startDate) || ((c.ins_jacancelou == false || c.ins_jacancelou == null) && c.ins_termino >= startDate))
                    && c.spotaxas.tax_tipo != null
                    && c.spotaxas.tax_tipo == Tax_Tipo.Diverse.ToString()
                    && (c.spotaxas.tax_seguro == true || c.spotaxas.tax_obrigatoria == true)).ToList();
            }

            // Only the package's active fees are enrolled.
            var car = pac.portalpacotes_taxas.Where(c => c.spotaxas.tax_status == true);

            bool reservationReleased = false;

            foreach (var item2 in car)
            {
                spotaxas tax = item2.spotaxas;

                // An insurance fee is skipped when any existing enrollment already has an
                // insurance fee, even if it is a different fee.
                if (tax.tax_seguro == true)
                {
                    if (lstInscriptionsINT.Any(c => c.spotaxas.tax_seguro == true))
                    {
                        continue;
                    }
                }


                // A mandatory fee is skipped only when an enrollment for that exact fee exists.
                // Non-mandatory fees always go ahead.
                if (tax.tax_obrigatoria != true || !lstInscriptionsINT.Any(c => (c.ins_txpid == tax.tax_id)))
                {
                    List<Guid> lstHomIds = new List<Guid>();

                    try
                    {
                        // For these unit codes, the enrollment uses every distinct schedule the
                        // caller chose. Otherwise it uses the single schedule tied to this fee in
                        // the package, if there is one.
                        if ((tax.tax_unidut == "HAT" || tax.tax_unidut == "HAFE") && lstHor != null && lstHor.Count > 0)
                        {
                            lstHomIds =
                                lstHor.Select(c => c.Id).Distinct()
                                    .ToList();
                        }
                        else
                        {
                            Guid? homid =
                                pac.portalpacotes_taxas.FirstOrDefault(c => (c.ptax_taxid == tax.tax_id)).ptax_homid;

                            if (homid != null)
                            {
                                var lst1 = new List<Guid>();

                                homid =
                                    pac.portalpacotes_taxas.FirstOrDefault(c => (c.ptax_taxid == tax.tax_id))
                                        .ptax_homid;

                                lst1.Add(homid.Value);

                                lstHomIds = lst1;
                            }
                        }
                    }
                    catch
                    {
                    }

                    // A fee with no payment method falls back to the first payment method in the
                    // table. The package fee's discount id and percentage are passed along.
                    insID =
                        ESPORT.BLL.Enrollments.InsertPackageActivityEnrollments(ref this.db, tax.tax_id,
                            tax.tax_mp.GetValueOrDefault(db.spomeiospagamento.First().mp_id), tax.tax_unidmedEnum,
                            tax.tax_tipoEnum, tax.tax_unidutEnum, startDate, userID, FirstUser, LstEpo, lstHomIds,
                            item2.ptax_desid, item2.spodescontos?.des_percdesc);

                    // AsNoTracking reads the schedules straight from the database instead of the
                    // context's cached copies, so an occupancy change made meanwhile is seen.
                    var lstOcupHor = db.spohorarios_master.AsNoTracking().Where(h => lstHomIds.Contains(h.hom_id)).ToList();

                    // A schedule with no ocupar value is treated as full. The new enrollment is
                    // deleted and saved before the fault is raised.
                    if (lstOcupHor.Any(h => !h.ocupar.HasValue))
                    {
                        ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, insID ?? Guid.Empty);
                        db.SaveChanges();
                        
                        throw new WebFaultException<string>(
                                Utilities.GetResourceWithCulture(typeof(Internal), Internal.LamentamosMasOHorarioEscolhidoFicouEsgotadoEnquantoTentavamosRealizarASuaInscricaoPorFavorTenteEscolherOutroHorarioOuInscreverseNaListaDeEspera, item.Language),
                                HttpStatusCode.ExpectationFailed);
                    }

                    // If the package fee has a discount but the inserted enrollment holds a
                    // different one, the enrollment is corrected and saved at once.
                    if (item2.ptax_desid.HasValue)
                    {
                        spoinscricoes ins = db.spoinscricoes.FirstOrDefault(c => c.ins_id == insID);
                        if (ins.ins_descod != item2.ptax_desid)
                        {
                            ins.ins_descod = item2.ptax_desid;
                            ins.ins_desperc = item2.spodescontos?.des_percdesc;
                            db.SaveChanges();
                        }
                    }

                    // Runs at most once per call, and only for packages with an evaluation code.
                    if (!reservationReleased && !string.IsNullOrEmpty(pac.pac_codigoAvaliacao))
                    {
                        reservationReleased = true;
                        // A configuration value holds a center-project id, whose center and
                        // resource are then looked up.
                        spoconf cenConf = db.spoconf.Find(4230);
                        if (Guid.TryParse(cenConf?.spo_valor, out Guid cprTemp))
                        {
                            spocenproj iCenPr = db.spocenproj.Find(cprTemp);
                            if (iCenPr != null)
                            {
                                string cenId = db.spocentros.FirstOrDefault(c => c.spocenproj.Any(cpr => cpr.cpr_id == iCenPr.cpr_id))?.cen_id;

                                // The resource id comes from the first active fee with unit code
                                // "MR" that has resource links, using its first link.
                                Guid recId = iCenPr.spotaxas.FirstOrDefault(t => t.tax_unidut == "MR" && t.tax_status == true && t.sporectaxas.Count() > 0).sporectaxas
                                    .FirstOrDefault()
                                    .sporecintos
                                    .rec_id;

                                // Takes the earliest active detail of that resource, among active
                                // schedules of that center whose type id is between 3000 and 5999.
                                spohorarios_detalhe firstDetail = db.spohorarios_master.Where(h => h.hom_status == true && h.hom_cenid == cenId && h.hom_thorid >= 3000 && h.hom_thorid <= 5999)
                                    .SelectMany(h => h.spohorarios_detalhe)
                                    .Where(hod => hod.hod_recid == recId && hod.hod_status != false)
                                    .OrderBy(hod => hod.hod_dataini).FirstOrDefault();

                                if (firstDetail != null)
                                {
                                    // The enrollment owning that schedule is passed to
                                    // DeleteReservation, which frees its reservation.
                                    spoinscricoes myIscricao = db.spoinscricoes.Find(firstDetail.spohorarios_master.hom_insid);
                                    ESPORT.BLL.Enrollments.DeleteReservation(db, myIscricao.ins_id, FirstUser, true, true);
                                }
                            }
                        }
                    }

                    // A missing enrollment id means the insertion failed, so this fee gets no cart
                    // line.
                    if (!insID.HasValue)
                    {
                        throw new WebFaultException<string>(
                            Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiPossivelAdicionarOitem, item.Language),
                            HttpStatusCode.ExpectationFailed);
                    }

                    // Loads this enrollment's debts due up to the start date.
                    List<Spo_selectDividasIndividuo> div = Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, startDate, null, null, insID, true);

                    // The level-1 row is a total and is reset to the sum of the level-2 rows. For
                    // example, level-2 rows of 20 and 15 make it 35.
                    if (div.Any(c => c.HierarchyLevel == 1))
                    {
                        div.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = div.Where(c => c.HierarchyLevel == 2).Sum(c=>c.BillValue);
                    }

                    // The amount shown is the level-1 total when one exists, otherwise the first
                    // level-2 row.
                    decimal debt = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d=> d.HierarchyLevel==1) ? 1 : 2))?.BillValue ?? 0;

                    // A zero amount is recomputed up to the second payment period of the fee,
                    // sorted by date. If anything fails here, for example there are fewer than two
                    // periods, the error is swallowed and the first result stays.
                    if (debt == 0)
                    {
                        try
                        {
                            using (Taxes taxBLL = new Taxes())
                            {
                                DateTime infDate = taxBLL.GetPaymentPeriods(startDate, tax, item.Language).OrderBy(c => c.Date).ToList()[1].Date;

                                div = Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, infDate, null, null, insID, true);

                                if (div.Any(c => c.HierarchyLevel == 1))
                                {
                                    div.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = div.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
                                }
                            }
                        }
                        catch
                        {

                        }
                    }

                    // The value and description use the same row choice as the debt above, read
                    // from the possibly recomputed list. The description falls back to the fee's
                    // own description.
                    portalcarrinhocompras item3 = new portalcarrinhocompras()
                    {
                        cc_pacid = pac.pac_id,
                        cc_insid = insID,
                        cc_cenid = item.CenterId,
                        cc_qt = qt,
                        cc_dtinicio = startDate,
                        cc_pagarate = fDate,
                        cc_valorul = item.FreeUseValue,
                        cc_dtinsert = DateTime.Now,
                        cc_dtmodified = DateTime.Now,
                        cc_valor = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? 0,
                        cc_debtdesc = div.FirstOrDefault(c => c.HierarchyLevel == (div.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.DescriptionToPresent ?? tax.tax_descricao,
                    };

                    mast.portalcarrinhocompras.Add(item3);

                    // The enrollment is linked to the package and to the voucher given in the
                    // request.
                    spoinscricoes scr = db.spoinscricoes.Find(insID);

                    scr.ins_pacid = item.Id;
                    scr.ins_voiid = item.VoucherCode;

                    // With a voucher, SetInscriptionPaidPeriods sets the paid periods of the
                    // enrollment from this cart line.
                    if (scr.ins_voiid.HasValue)
                    {
                        SetInscriptionPaidPeriods(scr, item3);
                    }
                }
            }

            // Saving here also persists the cart lines, the enrollment links and any earlier
            // removals.
            mast.ccm_newenroll = true;

            db.SaveChanges();
        }

        #endregion
    }
}
