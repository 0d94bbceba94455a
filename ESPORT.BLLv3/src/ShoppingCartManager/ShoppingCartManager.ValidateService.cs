/*
 * Removes reservation lines from a shopping cart and checks requested service bookings against the
 * database before they are accepted. DeleteReservation takes every cart line tied to one
 * enrollment id, releases time-based enrollments through BLL.Enrollments, and removes the lines.
 * ValidateService walks each requested service and throws a localized WebFaultException on the
 * first rule that fails: missing professional or service, segment restriction, voucher, inactive
 * area, booking lead time, a clash with the caller's own schedule, or the professional's capacity.
 * Both methods read and write through the manager's shared db context.
 */
using System;
using ESPORT.DataModel;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Globalization;
using Shared.Utils.Utilities;
using Shared.Utils.Interfaces;
using ESPORT.Contracts;
using ESPORT.Resources;
using Shared.Utils.Extensions;
using ESPORT.Enums;
using DayOfWeek = System.DayOfWeek;
using Shared.Pagamentos.SIBS;
using Shared.Pagamentos.EasyPay;
using Shared.Pagamentos.MEO;
using System.ServiceModel.Web;
using eCom.DataContracts;
using eCom.Interfaces;
using Shared.Integration;
using System.Net;
using System.Net.Http;
using Shared.Pagamentos.HiPay;
using ESPORT.Data;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        /// <summary>
        /// Releases the booking behind a cart entry and drops it from the cart; FirstUser is the
        /// identity passed to the enrollment deletion.
        /// </summary>
        private void DeleteReservation(portalcarrinhocompras_master mast, ESPORT.Contracts.ShoppingCartReservationInputParameters item, Guid userID, Guid FirstUser, List<spoepocas> LstEpo)
        {
            // Several cart lines can share one enrollment id, so all of them are collected and
            // removed together.
            var deletedItem = mast.portalcarrinhocompras.Where(c => c.cc_insid == item.Id).ToList();

            if (deletedItem == null || deletedItem.Count == 0)
                throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OItemNaoExisteNoCarrinhoDeCompras, item.Language, null), HttpStatusCode.NotFound);
            else
                foreach (var x in deletedItem)
                {
                    // Only time-unit services hold a schedule reservation that must be released;
                    // other items are just removed from the cart.
                    if (x.spoinscricoes.spotaxas.tax_unidutEnum == ESPORT.Enums.Tax_UnidUt.Tempos)
                    {
                        // A reservation counts as a project reservation when its cost-center
                        // project id, as text, equals configuration value 4230; a missing setting
                        // makes this false.
                        bool isReservaProjeto = x.spoinscricoes.spocenproj.cpr_id.ToString() == db.spoconf.Find(4230)?.spo_valor;
                        BLL.Enrollments.DeleteReservation(db, x.spoinscricoes.ins_id, FirstUser, false, isReservaProjeto);
                    }
                    mast.portalcarrinhocompras.Remove(x);
                    // Changes are saved once per removed line, so lines handled before a failure
                    // stay deleted.
                    db.SaveChanges();
                }
        }

        /// <summary>
        /// Throws on the first failing check, so services listed after a failing one are never
        /// validated.
        /// </summary>
        private void ValidateService(Guid userId, ESPORT.Contracts.ShoppingCartInputParameters d)
        {
            foreach (var s in d.Services)
            {
                // Takes the ISO sortable "s" format first, after stripping quotes left by JSON,
                // then a general culture parse; an unparseable value becomes DateTime.MinValue
                // instead of failing here.
                DateTime date = (DateTime.TryParseExact((s.StartDate).Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out DateTime result) ? result : (DateTime.TryParse((s.StartDate), out result) ? result : DateTime.MinValue));
                var inUser = db.spoindusers.Find(s.ProfId.Value);
                int? segmento = db.spoindividuos.Find(userId)?.ind_segid;
                ESPORT.DataModel.spotaxas tax = db.spotaxas.Find(s.TaxId);
                // The user id from sposaft row 3 is treated specially: a segment refusal then asks
                // them to log in, and the own-schedule conflict check is skipped for them.
                var indSegOrigem = db.sposaft.FirstOrDefault(sa => sa.saft_id == 3).saft_indid;

                if (inUser == null)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OProfissionalIndicadoNaoFoiEncontrado, d.Language, null), HttpStatusCode.NotFound);

                if (tax == null)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OServicoIndicadoNaoFoiEncontrado, d.Language, null), HttpStatusCode.NotFound);

                // A service with no segment rows is open to everyone; otherwise the caller's
                // segment must match an active row, and a caller without a segment never matches.
                if (tax.spotaxsegmentos != null && tax.spotaxsegmentos.Any() && !tax.spotaxsegmentos.Any(st => st.txs_status == true && st.txs_segid == segmento))
                {
                    if (userId != indSegOrigem)
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OSeuSegmentoNaoPermiteMarcarEsteServico, d.Language, null), HttpStatusCode.ExpectationFailed);
                    else
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.TemDeEfetuarOLoginParaPoderMarcarEsteServico, d.Language, null), HttpStatusCode.ExpectationFailed);
                }

                // CheckVoucher runs only when a code is supplied and is expected to throw on its
                // own if the code is refused.
                if (s.VoucherCode != null)
                {
                    CheckVoucher(s.VoucherCode, d.Language);
                }

                var activity = tax.spocenproj;

                // A null cpr_status counts as inactive, just like false.
                if (activity == null || activity.cpr_status != true)
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoFoiEncontradaNenhumaAreaValidaParaEfetuarAMarcacao, d.Language, null), HttpStatusCode.ExpectationFailed);

                // Hours must be "HH:mm" with at least five characters; for example StartDate
                // 2024-03-10 with FromHour "09:30" gives 10 March 09:30.
                DateTime fromDate = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(s.FromHour.Substring(0,2)), Convert.ToInt32(s.FromHour.Substring(3, 2)), 0);
                DateTime toDate = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(s.ToHour.Substring(0, 2)), Convert.ToInt32(s.ToHour.Substring(3, 2)), 0);

                // An end of "00:00" means midnight at the end of the day, so "23:00" to "00:00" on
                // the 10th runs until 00:00 on the 11th.
                if (s.ToHour == "00:00")
                {
                    toDate = toDate.AddDays(1);
                }
              
                // Setting 4120 is a lead time in minutes, negated so it moves the limit earlier:
                // with 60 and a 10:00 start, booking closes at 09:00; a missing or non-numeric
                // value only blocks starts already in the past.
                var antHorStr = db.spoconf.Find(4120)?.spo_valor;
                int antHor = int.TryParse(antHorStr, out var tmp) ? -tmp : 0;
                var minBooking = fromDate.AddMinutes(antHor);
                if (DateTime.Now > minBooking) throw new WebFaultException<string>(
                        Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.NaoEPossivelMarcarOServicoNoHorarioIndicado, d.Language, null),
                        HttpStatusCode.ExpectationFailed);


                // Collects the professional's slots that day in the service's center: weekly
                // details the professional teaches (schedule types 4000–4999), covers as an active
                // substitute on that date, or owns through the master, minus any detail handed to
                // another substitute that day. Types run 3000–5999, hod_diasemana 1 is Sunday, and
                // a null sub_status counts as active.
                List<ScheduleDetail> timesToClass = (from h in db.spohorarios_master
                                                     where h.hom_status == true && h.hom_cenid == tax.spocenproj.cpr_cenid && h.hom_inicio <= toDate.Date && h.hom_termino >= fromDate.Date && h.hom_thorid >= 3000 && h.hom_thorid <= 5999
                                                     from hod in h.spohorarios_detalhe
                                                     where (((((hod.spohorarios_master.hom_thorid >= 4000 && hod.spohorarios_master.hom_thorid <= 4999) && hod.hod_indid == inUser.inu_indid) || hod.sposubstituicoes1.Any(sb => sb.sub_status != false && sb.sub_indid_substitui == inUser.inu_indid && sb.sub_dataaula == date.Date)) || hod.spohorarios_master.hom_indid == inUser.inu_indid)
                                                                && !hod.sposubstituicoes.Any(sb => sb.sub_status != false && sb.sub_indid_substitui != inUser.inu_indid && sb.sub_dataaula == date.Date)) && hod.hod_status != false && hod.hod_dataini <= date.Date && hod.hod_datafim >= date.Date
                                                                && (int?)hod.hod_diasemana - 1 == (int)date.DayOfWeek
                                                     select hod).ToList().Select(hod =>
                                                     {
                                                         // Slot times combine the booking date with
                                                         // hod_horaini and hod_horafim, so each slot is
                                                         // the daily interval on that date.
                                                         // Hours must be "HH:mm".
                                                         DateTime hodFrom = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(hod.hod_horaini.Substring(0, 2)), Convert.ToInt32(hod.hod_horaini.Substring(3, 2)), 0);
                                                         DateTime hodTo = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(hod.hod_horafim.Substring(0, 2)), Convert.ToInt32(hod.hod_horafim.Substring(3, 2)), 0);
                                                         // Same midnight rule as the requested end time, so a
                                                         // slot ending "00:00" reaches the next day.
                                                         if (hod.hod_horafim == "00:00")
                                                             hodTo = hodTo.AddDays(1);
                                                         // The final Where keeps only slots that overlap the
                                                         // request, with strict bounds: a 09:00–10:00 slot
                                                         // does not clash with a 10:00–11:00 request.
                                                         return new ScheduleDetail()
                                                         {
                                                             WeekDay = (DayOfWeek)(hod.hod_diasemana - 1).Value,
                                                             FromDate = hodFrom,
                                                             ToDate = hodTo,
                                                             Id = hod.spohorarios_master.hom_uteid ?? Guid.Empty
                                                         };
                                                     }).Where(h => h.FromDate < toDate && h.ToDate > fromDate).ToList();

                // Skipped for the sposaft row 3 user, so that identity can hold overlapping
                // bookings.
                if (userId != indSegOrigem)
                {

                    // Finds the caller's own active schedule entries in the same center, on the
                    // same weekday and date range, that overlap the requested interval.
                    var conflictList = (from h in db.spohorarios_master
                                        where h.hom_uteid == userId && h.hom_status == true && h.hom_cenid == tax.spocenproj.cpr_cenid && h.hom_thorid >= 3000 && h.hom_thorid <= 5999
                                        from hod in h.spohorarios_detalhe
                                        where hod.hod_status != false && hod.hod_datafim >= date.Date && hod.hod_dataini <= date.Date
                                            && (int?)hod.hod_diasemana - 1 == (int)date.DayOfWeek
                                        select hod).ToList().Select(hod =>
                                        {
                                            DateTime hodFrom = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(hod.hod_horaini.Substring(0, 2)), Convert.ToInt32(hod.hod_horaini.Substring(3, 2)), 0);
                                            DateTime hodTo = new DateTime(date.Year, date.Month, date.Day, Convert.ToInt32(hod.hod_horafim.Substring(0, 2)), Convert.ToInt32(hod.hod_horafim.Substring(3, 2)), 0);
                                            if (hod.hod_horafim == "00:00")
                                                hodTo = hodTo.AddDays(1);
                                            return new ScheduleDetail()
                                            {
                                                WeekDay = (DayOfWeek)(hod.hod_diasemana - 1).Value,
                                                FromDate = hodFrom,
                                                ToDate = hodTo,
                                                Id = hod.spohorarios_master.hom_uteid ?? Guid.Empty
                                            };
                                        }).Where(h => h.FromDate < toDate && h.ToDate > fromDate).ToList();

                    // The query already keeps only masters owned by userId, so any overlapping row
                    // found here raises the conflict.
                    if (conflictList != null && conflictList.Any(r => r.Id == userId))
                        throw new WebFaultException<string>(
                            Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.JaTemUmaReserva_ServicoMarcadoQueCausaConflitoComOHorarioEscolhido, d.Language, null),
                            HttpStatusCode.ExpectationFailed);
                }
               
                if (timesToClass != null)
                {
                    // inu_ocusim caps how many overlapping slots the professional may hold; with
                    // 2, one existing overlap is allowed and a second is refused, and a null cap
                    // counts as 0 so every request is refused.
                    if (timesToClass.Count() >= inUser.inu_ocusim.GetValueOrDefault())
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Resources.Internal), Resources.Internal.OProfissionalNaoEstaDisponivelParaOHorarioEscolhido, d.Language, null), HttpStatusCode.ExpectationFailed);
                }
            }
        }
    }
}
