/*
 * Checks every reservation in a shopping cart and throws a localized WebFaultException with status
 * ExpectationFailed at the first check that fails. For each reservation it parses the start date
 * and picks the venue's active self-service "MR" taxes that match the cart type and the user's
 * segment. It then narrows them by hour window and weekday, resolves the activity and tax, and
 * counts overlapping schedule details on the venue against its capacity. Apart from the call to
 * CheckVoucher, it only reads db.
 */
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using DayOfWeek = System.DayOfWeek;
using ESPORT.Resources;
using Shared.AccessControl.Devices;
using Shared.Pagamentos.HiPay;
using Shared.Pagamentos.MEO;
using Shared.Pagamentos.SIBS;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Globalization;
using System.Linq;
using System.Net;
using System.ServiceModel.Web;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        /// <summary>
        /// Expects d.Reservations to be non-null, and FromHour and ToHour to be zero-padded "HH:mm"
        /// strings, since they are cut with Substring and compared as text. The reservation passes
        /// when the loop ends without throwing.
        /// </summary>
        private void ValidateReservation(Guid userId, ShoppingCartInputParameters d)
        {
            foreach (var reservation in d.Reservations)
            {
                // Quotes are stripped first so a JSON-quoted sortable value such as
                // "\"yyyy-MM-ddTHH:mm:ss\"" matches the exact "s" format. Otherwise the unstripped
                // string is parsed loosely, and if that also fails the date becomes
                // DateTime.MinValue.
                DateTime date = DateTime.TryParseExact(reservation.StartDate.Replace("\"", ""), "s", null, DateTimeStyles.None, out DateTime tmp)
                    ? tmp
                    : DateTime.TryParse(reservation.StartDate, out tmp) ? tmp : DateTime.MinValue;

                // Null when the user is not found or has no segment. The B2B filter below treats
                // null as "any segment".
                int? userSegmentID = db.spoindividuos.Find(userId)?.ind_segid;
                sporecintos rec = db.sporecintos.Find(reservation.RecId);
                // The individual stored in sposaft row 3 is exempted from the per-user conflict
                // check further down.
                var finalConsumer = db.sposaft.FirstOrDefault(s => s.saft_id == 3).saft_indid;

                // B2C accepts only taxes linked to no segment. B2B accepts any tax when the user
                // has no segment, otherwise only taxes linked to that segment. A missing venue or
                // tax collection yields an empty list.
                List<sporectaxas> validTaxes = (rec?.sporectaxas?
                        .Where(rt => rt != null &&
                                     rt.rtax_status == true &&
                                     rt.spotaxas != null &&
                                     rt.spotaxas.tax_status == true &&
                                     rt.spotaxas.tax_selfservice == true &&
                                     ((d.Type == ShoppingCartTypes.B2C &&
                                       !rt.spotaxas.spotaxsegmentos.Any())
                                      || (d.Type == ShoppingCartTypes.B2B &&
                                       (!userSegmentID.HasValue ||
                                        rt.spotaxas.spotaxsegmentos.Any(ts =>
                                            ts.txs_segid == userSegmentID.Value)))) &&
                                     rt.spotaxas.tax_inicio <= date &&
                                     rt.spotaxas.tax_termino >= date && rt.spotaxas.tax_unidut == "MR")
                        .ToList()) ??
                                new List<sporectaxas>();

                // A B2B user whose segment matched nothing falls back to the unsegmented taxes
                // that B2C would get.
                if (!validTaxes.Any() && d.Type == ShoppingCartTypes.B2B)
                {
                    validTaxes.AddRange(rec?.sporectaxas?.Where(rt => rt != null &&
                                                             rt.rtax_status == true &&
                                                             rt.spotaxas != null &&
                                                             rt.spotaxas.tax_status == true &&
                                                             rt.spotaxas.tax_selfservice == true &&
                                                             !rt.spotaxas.spotaxsegmentos.Any()
                                                             &&
                                                             rt.spotaxas.tax_inicio <= date &&
                                                             rt.spotaxas.tax_termino >= date && rt.spotaxas.tax_unidut == "MR")
                        .ToList() ?? new List<sporectaxas>());
                }
                if (!validTaxes.Any())
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.NaoFoiEncontradaNenhumaTaxaValidaCorrespondenteAoSeuSegmento, d.Language),
                        HttpStatusCode.ExpectationFailed);

                }

                if (reservation.VoucherCode.HasValue)
                {
                    CheckVoucher(reservation.VoucherCode, d.Language);
                }

                int weekDay = (int)date.DayOfWeek;
                // An end of "00:00" means midnight at the end of the day. It becomes "24:00" so
                // the ordinal comparison puts it after every other hour, for example "24:00" >
                // "23:00".
                string toHour = reservation.ToHour == "00:00" ? "24:00" : reservation.ToHour;

                // Ordinal comparison orders zero-padded "HH:mm" text correctly. A rule fits when
                // it starts at or before FromHour, ends at or after the end hour, and is enabled
                // for the weekday. DayOfWeek runs from 0 (Sunday) to 6 (Saturday), matching
                // rtax_dom through rtax_sab.
                var validPricingRules = validTaxes
                        .Where(rt => !string.IsNullOrEmpty(rt.rtax_hinicio) &&
                                     string.Compare(rt.rtax_hinicio, reservation.FromHour, StringComparison.Ordinal) <= 0 &&
                                     string.Compare(toHour, rt.rtax_htermino == "00:00" ? "24:00" : rt.rtax_htermino, StringComparison.Ordinal) <= 0
                                     && ((weekDay == 0 && rt.rtax_dom == true)
                                         || (weekDay == 1 && rt.rtax_seg == true)
                                         || (weekDay == 2 && rt.rtax_ter == true)
                                         || (weekDay == 3 && rt.rtax_qua == true)
                                         || (weekDay == 4 && rt.rtax_qui == true)
                                         || (weekDay == 5 && rt.rtax_sex == true)
                                         || (weekDay == 6 && rt.rtax_sab == true)))
                        .ToList() ?? new List<sporectaxas>();

                // Evaluations skip this check, because their tax is chosen from the activity
                // further down.
                if (!validPricingRules.Any() && reservation.ScheduleType != ScheduleTypes.Evaluation)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.NaoFoiEncontradaNenhumaTaxaValidaParaEfetuarAMarcacao, d.Language),
                        HttpStatusCode.ExpectationFailed);
                }

                spotaxas tax = validPricingRules.FirstOrDefault()?.spotaxas;

                // For evaluations the activity id is read from configuration entry 4230. Otherwise
                // it comes from the first fitting rule's tax, or Guid.Empty, whose text always
                // parses. So TryParse can only fail for the configuration value.
                if (!Guid.TryParse(reservation.ScheduleType == ScheduleTypes.Evaluation ? db.spoconf.Find(4230)?.spo_valor : (tax?.spocenproj?.cpr_id ?? Guid.Empty).ToString(), out Guid activityId))
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.NaoFoiPossivelRealizarAOperacaoDesejadaPorFavorTenteNovamente, d.Language),
                        HttpStatusCode.ExpectationFailed);
                }

                spocenproj act = db.spocenproj.Find(activityId);

                if (act == null || act.cpr_status != true)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.NaoFoiEncontradaNenhumaAtividadeValidaParaEfetuarAMarcacao, d.Language),
                        HttpStatusCode.ExpectationFailed);
                }

                // For evaluations, tax and rec are replaced by the activity's first current "MR"
                // tax and that tax's first linked venue. tax_inicio is compared by its date part
                // only.
                if (reservation.ScheduleType == ScheduleTypes.Evaluation)
                {
                    tax = act.spotaxas?.FirstOrDefault(t => t.tax_status == true
                                                    && t.tax_inicio != null
                                                    && t.tax_inicio.Value.Date <= date
                                                    && t.tax_termino >= date && t.tax_unidut == "MR");

                    rec = tax?.sporectaxas?.FirstOrDefault()?.sporecintos;
                }


                if (tax == null)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.NaoFoiEncontradaNenhumaTaxaValidaParaEfetuarAMarcacao, d.Language),
                        HttpStatusCode.ExpectationFailed);
                }

                if (rec == null)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.ORecintoSelecionadoNaoEValidoParaEfetuarAMarcacaoPorFavorTenteNovamente,
                            d.Language),
                        HttpStatusCode.ExpectationFailed);
                }

                // Hours and minutes come from character positions 0-1 and 3-4. Convert.ToInt32
                // throws on malformed text.
                DateTime fromDate = new DateTime(date.Year, date.Month, date.Day,
                    Convert.ToInt32(reservation.FromHour.Substring(0, 2)),
                    Convert.ToInt32(reservation.FromHour.Substring(3, 2)), 0);

                // An end of "00:00" first gives midnight at the start of the same day, so it is
                // moved one day forward. For example, 22:00–00:00 becomes 22:00 to next-day 00:00.
                DateTime toDate = new DateTime(date.Year, date.Month, date.Day,
                    Convert.ToInt32(reservation.ToHour.Substring(0, 2)),
                    Convert.ToInt32(reservation.ToHour.Substring(3, 2)), 0);

                if (reservation.ToHour == "00:00")
                {
                    toDate = toDate.AddDays(1);
                }

                // Collects active schedule masters on the venue's centre with type ids 3000–5999
                // and date ranges covering the booking day. Their details for this venue that are
                // not inactive (null status counts as active) and fall on the same weekday are
                // kept. hod_diasemana is 1-based, with 1 meaning Sunday. ToList runs the query
                // before the in-memory time conversion.
                List<ScheduleDetail> schedulesInUse = db.spohorarios_master.Where(h => h.hom_status == true &&
                        h.hom_cenid == rec.rec_cenid && h.hom_inicio <= toDate.Date &&
                        h.hom_termino >= fromDate.Date && h.hom_thorid >= 3000 && h.hom_thorid <= 5999).SelectMany(h => h.spohorarios_detalhe)
                    .Where(hod => hod.hod_recid == rec.rec_id && hod.hod_status != false &&
                                  hod.hod_dataini <= toDate.Date && hod.hod_datafim >= fromDate.Date &&
                                  hod.hod_diasemana - 1 == (int)fromDate.DayOfWeek).ToList().Select(h =>
                    {
                        // Each detail's hours are placed on the booking day so they can be
                        // compared with fromDate and toDate.
                        DateTime detailFrom = new DateTime(fromDate.Year, fromDate.Month,
                            fromDate.Day, Convert.ToInt32(h.hod_horaini.Substring(0, 2)), Convert.ToInt32(h.hod_horaini.Substring(3, 2)), 0);
                        DateTime detailTo = new DateTime(fromDate.Year, fromDate.Month,
                            fromDate.Day, Convert.ToInt32(h.hod_horafim.Substring(0, 2)), Convert.ToInt32(h.hod_horafim.Substring(3, 2)), 0);

                        if (h.hod_horafim == "00:00")
                        {
                            detailTo = detailTo.AddDays(1);
                        }

                        // Id is the master's hom_uteid, or Guid.Empty when it is unset.
                        return new ScheduleDetail()
                        {
                            WeekDay = (DayOfWeek)(h.hod_diasemana - 1),
                            FromDate = detailFrom,
                            ToDate = detailTo,
                            Id = h.spohorarios_master.hom_uteid ?? Guid.Empty
                        };
                    }).ToList()
                    .Where(h => h.FromDate < toDate && h.ToDate > fromDate).ToList();

                // A user may hold only one pending evaluation. Any active schedule of the same
                // type range on this venue with a detail ending today or later blocks a new one.
                if ( reservation.ScheduleType == ScheduleTypes.Evaluation && db.spohorarios_master.Any(h => h.hom_uteid == userId && h.hom_status == true &&
                        h.hom_cenid == rec.rec_cenid && h.hom_thorid >= 3000 && h.hom_thorid <= 5999  &&  h.spohorarios_detalhe.Any(hod => hod.hod_recid == rec.rec_id && hod.hod_status != false &&  hod.hod_datafim >= DateTime.Today)))
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.JaSeEncontraInscritoParaUmaAvaliacao, d.Language),
                        HttpStatusCode.ExpectationFailed);
                }

                // Rejects a booking that overlaps one of the user's own schedules, except for the
                // sposaft row-3 individual.
                if (userId != finalConsumer && schedulesInUse != null)
                {
                    if (schedulesInUse.Any(r => r.Id == userId))
                    {
                        throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                                Internal.JaTemUmaReservaMarcadaQueCausaConflitoComOHorarioEscolhido, d.Language),
                            HttpStatusCode.ExpectationFailed);
                    }
                }

                // Capacity is full once the overlapping details reach rec_lotacao. For example,
                // with a capacity of 4, four overlaps reject the booking and three allow it.
                if (schedulesInUse != null && schedulesInUse.Count() >= rec.rec_lotacao)
                {
                    throw new WebFaultException<string>(Utilities.GetResourceWithCulture(typeof(Internal),
                            Internal.ORecintoJaSeEncontraLotadoParaOHorarioEscolhido, d.Language),
                        HttpStatusCode.ExpectationFailed);
                }
            }
        }
    }
}
