/*
 * Books a venue time slot for a user, records it as a schedule entry with an enrollment, and adds
 * a priced line to the user's shopping cart. AddReservation picks an active self-service rate for
 * the venue by cart type, user segment, date, weekday and hour range. It then creates the schedule
 * header and enrollment, checks occupancy against venue capacity, adds the schedule detail, prices
 * the line from the enrollment's debts and appends it to the cart master. It can also queue a
 * reminder email that carries an iCalendar attachment. The static helpers supply a random
 * reservation code and sanitise the text placed in that attachment.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Globalization;
using System.Security.Cryptography;
using eCom.DataContracts;
using eComBox;
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Integration;
using Shared.Pagamentos.PagamentosInterfaces;
using Shared.Pagamentos.SIBS;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using static ESPORT.Interfaces.Config;
using System.ServiceModel.Web;
using System.Web.Hosting;
using System.Net;
using Shared.Pagamentos.HiPay;
using ESPORT.Interfaces;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager : BaseManager
    {
        /// <summary>
        /// Returns a one-element list with the id of the queued reminder, or null when no reminder
        /// was created. Throws WebFaultException with ExpectationFailed when no rate matches or the
        /// venue is full. Saves to db several times along the way.
        /// </summary>
        private List<int> AddReservation(portalcarrinhocompras_master master, ShoppingCartReservationInputParameters item, ShoppingCartInputParameters request, Guid userID, Guid FirstUser, List<spoepocas> LstEpo, Shared.Utils.Interfaces.ILogger logger)
        {
            int Qt = 1;
            // Quotes are stripped and the sortable "s" pattern (yyyy-MM-ddTHH:mm:ss) is tried
            // first, then a general parse of the raw string; if both fail the date becomes
            // DateTime.MinValue.
            DateTime date = DateTime.TryParseExact(item.StartDate.Replace("\"", ""), "s", null, DateTimeStyles.None, out var parsedStart) ? parsedStart : DateTime.TryParse(item.StartDate, out parsedStart) ? parsedStart : DateTime.MinValue;
            // Parsed the same way as the start date; only stored as the cart line's pay-by date.
            DateTime billDate = DateTime.TryParseExact(item.BillDate.Replace("\"", ""), "s", null, DateTimeStyles.None, out var parsedBill) ? parsedBill : DateTime.TryParse(item.BillDate, out parsedBill) ? parsedBill : DateTime.MinValue;
            ShoppingCartTypes cartType = request.Type;
            spoagendamentoprocessos spoAppMails = null;

            //Obter o Tax consoante o recinto escolhido
            int? ind_segmento = db.spoindividuos.Find(userID)?.ind_segid;
            // Find returns null for an unknown venue id, so the rate query falls back to an empty
            // list.
            var rec = db.sporecintos.Find(item.RecId);
            // A rate qualifies when both the venue link and the rate are active, the rate is
            // self-service, its unit is "MR" and it is valid on the start date. Default carts
            // accept only rates with no segments. Personal carts accept rates for the user's
            // segment, or any rate when the user has no segment.
            var taxRec = rec?.sporectaxas
                ?.Where(rt => rt is { rtax_status: true, spotaxas: { tax_status: true, tax_selfservice: true } } &&
                    ((cartType == ShoppingCartTypes.Default && !rt.spotaxas.spotaxsegmentos.Any()) ||
                     (cartType == ShoppingCartTypes.Personal && (ind_segmento == null || rt.spotaxas.spotaxsegmentos.Any(ts => ts.txs_segid == ind_segmento)))) &&
                    rt.spotaxas.tax_inicio <= date && rt.spotaxas.tax_termino >= date &&
                    rt.spotaxas.tax_unidut == "MR")
                .ToList() ?? new List<sporectaxas>();

            // A Personal user whose segment has no rate falls back to rates without segment
            // restrictions, the same set a Default cart would get.
            if (!taxRec.Any() && cartType == ShoppingCartTypes.Personal)
            {
                taxRec.AddRange(rec?.sporectaxas.Where(rt => rt is { rtax_status: true, spotaxas: { tax_status: true, tax_selfservice: true } } &&
                        !rt.spotaxas.spotaxsegmentos.Any() &&
                        rt.spotaxas.tax_inicio <= date && rt.spotaxas.tax_termino >= date &&
                        rt.spotaxas.tax_unidut == "MR")
                    .ToList() ?? new List<sporectaxas>());
            }

            // DayOfWeek gives 0 for Sunday through 6 for Saturday, which is how rtax_dom through
            // rtax_sab are tested below.
            int weekDay = (int)date.DayOfWeek;
            // Hours are compared as "HH:mm" strings, so an end of "00:00" is rewritten as "24:00"
            // to sort after every other hour. For example, a 22:00–00:00 request fits a
            // 08:00–00:00 rate but not a 08:00–23:00 rate. The first rate whose start is at or
            // before FromHour, whose end is at or after ToHour and that allows the weekday wins.
            string toHour = item?.ToHour == "00:00" ? "24:00" : item?.ToHour;
            var tax = taxRec.FirstOrDefault(rt => !string.IsNullOrEmpty(rt.rtax_hinicio) &&
                                                  rt.rtax_hinicio.CompareTo(item.FromHour) <= 0 &&
                                                  toHour.CompareTo(rt.rtax_htermino == "00:00" ? "24:00" : rt.rtax_htermino) <= 0 &&
                                                  (weekDay == 0 && rt.rtax_dom == true ||
                                                   weekDay == 1 && rt.rtax_seg == true ||
                                                   weekDay == 2 && rt.rtax_ter == true ||
                                                   weekDay == 3 && rt.rtax_qua == true ||
                                                   weekDay == 4 && rt.rtax_qui == true ||
                                                   weekDay == 5 && rt.rtax_sex == true ||
                                                   weekDay == 6 && rt.rtax_sab == true))?.spotaxas;

            // For PlayersSelection the activity comes from the Guid stored in configuration entry
            // 4230; otherwise it is the chosen rate's activity.
            var activity = item?.ScheduleType == ScheduleTypes.PlayersSelection ? db.spocenproj.Find(Guid.Parse(db.spoconf.Find(4230)?.spo_valor)) : tax?.spocenproj;

            // In this mode both the rate and the venue are replaced: the first active "MR" rate of
            // that activity valid on the date, and the venue of that rate's first link, which may
            // differ from item.RecId.
            if (item?.ScheduleType == ScheduleTypes.PlayersSelection)
            {
                tax = activity.spotaxas.FirstOrDefault(t => t.tax_status == true && t.tax_inicio != null && t.tax_inicio.Value.Date <= date && t.tax_termino >= date && t.tax_unidut == "MR");
                rec = tax?.sporectaxas.FirstOrDefault()?.sporecintos;
            }

            // The error message is localised with the request's language.
            if (tax == null)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.NaoFoiEncontradaNenhumaTaxaValidaParaEfetuarAMarcacao, request?.Language), HttpStatusCode.ExpectationFailed);
            }

            // Random code in the range 0 to 9,999,999, stored as text on the header.
            int reservationCode = NextReservationCode(10000000);
            
            // The header spans only the date part of the start date. Its hom_thorid falls in the
            // 3000–5999 range used by the occupancy count below.
            var reservation = new spohorarios_master
            {
                hom_id = Guid.NewGuid(),
                hom_cenid = rec.rec_cenid,
                hom_uteid = userID,
                hom_cprid = activity.cpr_id,
                hom_taxid = tax.tax_id,
                hom_status = true,
                hom_evento = false,
                hom_descricao = $"{"Reserva de Recinto"}{(item?.ScheduleType == ScheduleTypes.PlayersSelection ? " para avaliação de modalidades" : "")}",
                hom_controlovagas = false,
                hom_thorid = 5000,
                hom_inicio = date.Date,
                hom_termino = date.Date,
                hom_concluido = false,
                hom_idmarcacao = reservationCode.ToString(),
                hom_opinsert = FirstUser,
                hom_opmodified = FirstUser,
                hom_dtinsert = DateTime.Now,
                hom_dtmodified = DateTime.Now
            };

            db.spohorarios_master.Add(reservation);
            // The header is saved here, before its hom_id is passed to the enrollment insert.
            db.SaveChanges();

            // The first payment method is only used when the rate has no hom_mp of its own.
            int mpID = db.spomeiospagamento.First().mp_id;

            Guid insID = ESPORT.BLL.Enrollments.InsertPackageActivityEnrollments(ref db, tax.tax_id, tax.tax_mp ?? mpID,
                tax.tax_unidmedEnum, tax.tax_tipoEnum, tax.tax_unidutEnum, date.Date,
                userID, FirstUser, LstEpo, new List<Guid>() { reservation.hom_id });

            // Counts existing bookings that overlap the requested hours on this venue and weekday.
            // The new booking has no detail row yet, so it is not counted. Headers are filtered in
            // SQL; details are filtered in memory after ToList, which is what lets TimeSpan.Parse
            // be used. hod_diasemana is stored as 1 for Sunday through 7 for Saturday. Ranges
            // overlap when each starts before the other ends, so 10:00–11:00 overlaps 10:30–11:30
            // but not 11:00–12:00.
            int day = db.spohorarios_master.AsNoTracking().Where(h =>
                    h.hom_status == true && h.hom_cenid == rec.rec_cenid &&
                    h.hom_inicio <= date.Date && h.hom_termino >= date.Date &&
                    h.hom_thorid >= 3000 && h.hom_thorid <= 5999)
                .SelectMany(h => h.spohorarios_detalhe)
                .ToList()
                .Where(hod => hod.hod_recid == rec.rec_id &&
                              hod.hod_status != false &&
                              hod.hod_dataini <= date.Date && hod.hod_datafim >= date.Date &&
                              (int?)(hod.hod_diasemana - 1) == (int)date.DayOfWeek &&
                              TimeSpan.Parse(hod.hod_horaini) < TimeSpan.Parse(item.ToHour == "00:00" ? "23:59" : item.ToHour) &&
                              TimeSpan.Parse(hod.hod_horafim == "00:00" ? "23:59" : hod.hod_horafim) > TimeSpan.Parse(item.FromHour))
                .Count();

            // When the overlapping count reaches rec_lotacao, the enrollment and the saved header
            // are removed before the error is thrown. With a capacity of 2 and two overlapping
            // bookings, the request is rejected.
            if (day >= rec.rec_lotacao)
            {
                //delete enrollment
                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, insID);
                db.spohorarios_master.Remove(reservation);
                db.SaveChanges();

                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(Internal), Internal.ORecintoJaSeEncontraLotadoParaOHorarioEscolhido, request?.Language), HttpStatusCode.ExpectationFailed);
            }

            // TryParse sets horaI to zero when FromHour is unreadable. An unreadable ToHour gives
            // a duration of zero.
            TimeSpan horaI = TimeSpan.Zero;
            TimeSpan horaF = TimeSpan.MaxValue;
            TimeSpan.TryParse(item.FromHour, out horaI);

            if (!TimeSpan.TryParse(item.ToHour, out horaF))
            {
                horaF = horaI;
            }
            else if (horaF == TimeSpan.Zero)
            {
                // An end of "00:00" means midnight at the end of the day.
                horaF = TimeSpan.FromDays(1);
            }

            // The weekday is stored 1-based to match the occupancy query. The venue capacity is
            // copied into hod_lotcheckin. A 22:00–00:00 slot gets a duration of 120 minutes.
            var spohorarios_detalhe = new spohorarios_detalhe
            {
                hod_id = Guid.NewGuid(),
                hod_homid = reservation.hom_id,
                hod_recid = rec.rec_id,
                hod_status = true,
                hod_diasemana = (short)((int)date.DayOfWeek + 1),
                hod_dataini = date,
                hod_datafim = date,
                hod_horaini = item.FromHour,
                hod_horafim = item.ToHour,
                hod_lotcheckin = rec.rec_lotacao,
                hod_duracao_min = (short)(horaF.TotalMinutes - horaI.TotalMinutes),
                hod_obs = $"{"Reserva de Recinto"}{(item?.ScheduleType == ScheduleTypes.PlayersSelection ? " para avaliação de modalidades" : "")}",
                hod_proid = activity.cpr_proid,
                hod_opinsert = FirstUser,
                hod_opmodified = FirstUser,
                hod_dtinsert = DateTime.Now,
                hod_dtmodified = DateTime.Now
            };

            // The detail is attached through the header's collection and the header is linked to
            // the enrollment, so the next SaveChanges persists both.
            reservation.spohorarios_detalhe = new List<spohorarios_detalhe>() { spohorarios_detalhe };

            reservation.hom_insid = insID;

            db.SaveChanges();

            // Debts are fetched for this enrollment only, up to the start date. A level-1 row is a
            // parent whose value is reset to the sum of its level-2 rows, so children of 10 and 15
            // give a parent of 25.
            List<Spo_selectDividasIndividuo> debts = Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, date, null, null, insID, true);

            if (debts.Any(c => c.HierarchyLevel == 1))
            {
                debts.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = debts.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
            }

            // The price is the parent row's value when a parent exists, otherwise the first
            // level-2 row's value.
            var totalProd = debts?.FirstOrDefault(c => c.HierarchyLevel == (debts.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? 0;

            //Caso não obtenhamos valor, vamos calcular pela próxima data de pagamento
            if (totalProd == 0)
            {
                // A zero price is recalculated with debts up to the second payment period in date
                // order. Any exception, including having fewer than two periods, is swallowed and
                // leaves the first debts in place.
                try
                {
                    // The using declaration disposes taxBLL at the end of the try block.
                    using var taxBLL = new Taxes();
                    var payPeriods = taxBLL.GetPaymentPeriods(date, tax, request.Language);
                    var firstPeriod = payPeriods.OrderBy(c => c.Date).ToList()[1];
                    var totalPaymentDate = firstPeriod.Date;
                    debts = Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, totalPaymentDate, null, null, insID, true);

                    if (debts.Any(c => c.HierarchyLevel == 1))
                    {
                        debts.FirstOrDefault(c => c.HierarchyLevel == 1).BillValue = debts.Where(c => c.HierarchyLevel == 2).Sum(c => c.BillValue);
                    }
                }
                catch
                {
                }
            }
            
            // Player-selection bookings are added at zero value. Other bookings take the same row
            // chosen for totalProd, read from the possibly recalculated debts.
            portalcarrinhocompras i = new portalcarrinhocompras
            {
                cc_insid = insID,
                cc_cenid = activity.cpr_cenid,
                cc_qt = Qt,
                cc_dtinicio = reservation.hom_inicio,
                cc_dttermino = reservation.hom_termino,
                cc_hrinicio = spohorarios_detalhe.hod_horaini,
                cc_hrtermino = spohorarios_detalhe.hod_horafim,
                cc_valor = item.ScheduleType == ScheduleTypes.PlayersSelection ? 0 : debts?.FirstOrDefault(c => c.HierarchyLevel == (debts.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? 0,
                cc_pagarate = billDate,
                cc_dtinsert = DateTime.Now,
                cc_dtmodified = DateTime.Now
            };

            // Falls back to the rate's own description when no debt row is found.
            i.cc_debtdesc = debts?.FirstOrDefault(c => c.HierarchyLevel == (debts.Any(d => d.HierarchyLevel == 1) ? 1 : 2))?.DescriptionToPresent ?? tax.tax_descricao;

            master.portalcarrinhocompras.Add(i);

            //Aplicar Voucher
            var insc = db.spoinscricoes.Find(insID);
            // The voucher code is written to the enrollment. Paid periods are only set on the cart
            // line when a code is present.
            insc.ins_voiid = item.VoucherCode;
            if (insc.ins_voiid != null) SetInscriptionPaidPeriods(insc, i);

            // A reminder needs a lead time and a recipient. Personal carts use the user's own
            // email; other carts need SendEmailTo.
            if (item.EmailMinutesBefore != null)
            {
                if (cartType == ShoppingCartTypes.Personal || !string.IsNullOrEmpty(item.SendEmailTo))
                {
                    //Adicionar notificações de aviso de utilização
                    //Id template: 9075
                    var userEmail = cartType == ShoppingCartTypes.Personal ? db.spoindividuos.Find(userID).ind_email : item.SendEmailTo;

                    // The reminder fires EmailMinutesBefore ahead of the start, so a 18:30 start
                    // with 60 minutes gives 17:30. An unreadable FromHour makes the reminder time
                    // count back from now instead.
                    DateTime ReservationDate = DateTime.Now;
                    if (TimeSpan.TryParse(item.FromHour, out var tsFromHour))
                    {
                        ReservationDate = date.AddTicks(tsFromHour.Ticks);
                    }
                    
                    ReservationDate = ReservationDate.AddMinutes(-item.EmailMinutesBefore.Value);
                    
                    var ComBox = new eComBox.ComBox();

                    // tsFromHour still holds the parsed start here; the next line then reuses it
                    // for ToHour. A "00:00" end becomes midnight of the following day.
                    var scheduledFromDt = date.AddTicks(tsFromHour.Ticks);
                    var scheduledUntilDt = (item.ToHour == "00:00") ? date.AddDays(1) : date.AddTicks(TimeSpan.TryParse(item.ToHour, out tsFromHour) ? tsFromHour.Ticks : 0);

                    // Used for both the CREATED and DTSTAMP fields.
                    var dtStamp = DateTime.Now.ToString("yyyyMMddTHHmmssZ");
                    // Each iCalendar line ends in CRLF. Start and end stamps are built from
                    // zero-padded date and time parts. The attendee name and email lose control
                    // characters and the name also loses quotes, so they cannot break a line or
                    // the quoted CN value. Free text goes through EscapeIcsText.
                    var icsEvent = $"BEGIN:VCALENDAR\r\n" +
                                      $"PRODID:-//{Preferences.CompanyBusinessName}//ESPORT.PORTAL//PT\r\n" +
                                      $"VERSION:2.0\r\n" +
                                      $"METHOD:REQUEST\r\n" +
                                      $"BEGIN:VEVENT\r\n" +
                                      $"CREATED:{dtStamp}\r\n" +
                                      $"DTSTART:{date.Year}{date.Month.ToString("D2")}{date.Day.ToString("D2")}T{scheduledFromDt.Hour.ToString("D2")}{scheduledFromDt.Minute.ToString("D2")}{scheduledFromDt.Second.ToString("D2")}\r\n" +
                                      $"DTEND:{date.Year}{date.Month.ToString("D2")}{date.Day.ToString("D2")}T{scheduledUntilDt.Hour.ToString("D2")}{scheduledUntilDt.Minute.ToString("D2")}{scheduledUntilDt.Second.ToString("D2")}\r\n" +
                                      $"DTSTAMP:{dtStamp}\r\n" +
                                      $"UID:{Guid.NewGuid()}\r\n" +
                                      $"ATTENDEE;CN=\"{StripIcsControl((cartType == ShoppingCartTypes.Personal) ? db.spoindividuos.Find(userID).ind_nome : "").Replace("\"", "")}\";RSVP=TRUE:mailto:{StripIcsControl(userEmail)}\r\n" +
                                      $"X-ALT-DESC;FMTTYPE=text/html:{EscapeIcsText("Reserva do recinto " + rec.rec_nome + " no dia " + scheduledFromDt.Date.ToString("dd/MM/yyyy") + " das " + spohorarios_detalhe.hod_horaini + " às " + spohorarios_detalhe.hod_horafim)}\r\n" +
                                      $"LOCATION:{EscapeIcsText(rec.spocentros.cen_morada1)}\r\n" +
                                      $"ORGANIZER;CN={Preferences.CompanyName}:mailto:{Preferences.CompanyWebmaster}\r\n" +
                                      $"SEQUENCE:0\r\n" +
                                      $"SUMMARY:{ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.External), ESPORT.Resources.External.ASuaReserva, item.Language)}\r\n" +
                                      $"TRANSP:OPAQUE\r\n" +
                                      $"END:VEVENT\r\n" +
                                      $"END:VCALENDAR";

                    // Create the binary attachment
                    var bytes = System.Text.Encoding.UTF8.GetBytes(icsEvent);
                    // apr_args carries the attachment marker text followed by this Base64 content.
                    var base64 = Convert.ToBase64String(bytes, 0, bytes.Length);

                    // Create Agendamento
                    spoAppMails = new spoagendamentoprocessos
                    {
                        apr_app = "ESPORT.PORTAL",
                        apr_email = true,
                        apr_emailid = 9075,
                        apr_status = true,
                        apr_args = $"{SchedulingMailArgsTypes.Attachment.GetEnumDescription()}{base64}",
                        apr_prpid = (int)ProcessType.Email,
                        apr_query = $"SELECT IND_EMAIL, IND_NOME, FORMAT (HOD_DATAINI, 'dd-MM-yyyy') as HOD_DATAINI, HOD_HORAINI, HOD_HORAFIM, REC_NOME FROM spoindividuos u, spohorarios_detalhe d, sporecintos r WHERE u.ind_email = '{userEmail?.Replace("'", "''")}' and d.hod_id = '{spohorarios_detalhe.hod_id.ToString()}' and r.rec_id = '{rec.rec_id.ToString()}'",
                        apr_filtercolumns = "IND_NOME;HOD_DATAINI;HOD_HORAINI;HOD_HORAFIM;REC_NOME;",
                        apr_scheduled = true,
                        apr_scheduledaytype = 1, //Ignorar dia de aviso
                        apr_scheduledfrom = ReservationDate.Date, //data mínima para enviar email, enquanto não passar envia todos os dias quando a hora atual ultrapassar a hora definida no schedulehour
                        apr_scheduleduntil = ReservationDate.Date, //data máxima para enviar email
                        apr_opinserted = FirstUser,
                        apr_opmodified = FirstUser,
                        apr_dtinserted = DateTime.Now,
                        apr_dtmodified = DateTime.Now
                    };
                    // The reminder is scheduled for a single day, the reminder date, and this full
                    // timestamp gives the hour at which it is sent.
                    spoAppMails.apr_schedulehour = ReservationDate; //Hora para enviar o email todos os dias após aticação
                    db.spoagendamentoprocessos.Add(spoAppMails);
                }
            }

            // Marks the master as holding a new enrollment. The final save persists the cart line,
            // voucher, reminder and this flag, after which apr_id is read.
            master.ccm_newenroll = true;
            db.SaveChanges();
            return spoAppMails != null ? new List<int> { spoAppMails.apr_id } : null;
        }

        /// <summary>
        /// Reads four random bytes as an unsigned integer and takes the remainder by maxExclusive,
        /// giving a value from 0 up to maxExclusive − 1. For example, 123456789 with a limit of
        /// 10000000 gives 3456789.
        /// </summary>
        private static int NextReservationCode(int maxExclusive)
        {
            using var rng = new RNGCryptoServiceProvider();
            var buffer = new byte[4];
            rng.GetBytes(buffer);
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxExclusive);
        }

        /// <summary>
        /// Null becomes empty. Removing control characters such as CR and LF keeps a value on its
        /// iCalendar line.
        /// </summary>
        private static string StripIcsControl(string value)
        {
            return new string((value ?? "").Where(c => !char.IsControl(c)).ToArray());
        }

        /// <summary>
        /// Backslashes are escaped first so the escapes added afterwards are not doubled.
        /// Semicolons and commas are then escaped, and any newline form becomes a literal \n, so
        /// "a, b; c" becomes "a\, b\; c". Null becomes empty.
        /// </summary>
        private static string EscapeIcsText(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,")
                .Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }
    }
}
