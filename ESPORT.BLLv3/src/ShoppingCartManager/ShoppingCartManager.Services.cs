/*
 * Books a single service appointment with a professional and adds it to a shopping cart, or
 * removes such entries again, working through the class's db context. AddService creates a
 * schedule master row, enrolls the user in the service's tax, and checks the professional's
 * capacity for that slot; if the slot is full it undoes both and fails. Only then does it add the
 * one timed detail row, price the enrollment from the debt calculation, and append a cart line. It
 * can also queue a reminder email carrying an iCalendar invitation, and it returns the queued
 * process id. DeleteService removes the cart lines for an enrollment and, for custom-unit taxes,
 * the enrollment itself.
 */
using ESPORT.BLL;
using ESPORT.Contracts;
using ESPORT.DataModel;
using ESPORT.Enums;
using ESPORT.Interfaces;
using eComBox;
using QRCoder;
using Shared.Utils.Extensions;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Data.Entity.Spatial;
using System.Drawing.Imaging;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;

namespace ESPORT.BLLv3.ShoppingCartManager
{
    public partial class ShoppingCartManager
    {
        #region Service

        /// <summary>
        /// Returns a one-element list with the queued email process id, or null when no reminder
        /// was requested; throws HTTP 417 if the professional is fully booked for the slot.
        /// </summary>
        private List<int> AddService(portalcarrinhocompras_master master, ShoppingCartServiceInputParameters item, ShoppingCartInputParameters request, Guid userID, Guid FirstUser, List<spoepocas> LstEpo, ILogger logger)
        {
            // Each booking is one unit, stored as the cart line quantity.
            var qt = 1;
            // Quotes are stripped first so a JSON-quoted sortable value ("s" pattern,
            // yyyy-MM-ddTHH:mm:ss) parses exactly; otherwise a culture-dependent parse is tried,
            // and an unparseable value becomes DateTime.MinValue rather than an error.
            var date = DateTime.TryParseExact(item.StartDate.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out var startFormatted)
                ? startFormatted
                : DateTime.TryParse(item.StartDate, out startFormatted) ? startFormatted : DateTime.MinValue;

            // Parsed the same way as the start date and stored on the cart line as its pay-by
            // date.
            var billDate = DateTime.TryParseExact(item.BillDate.Replace("\"", ""), "s", null, System.Globalization.DateTimeStyles.None, out var billFormatted)
                ? billFormatted
                : DateTime.TryParse(item.BillDate, out billFormatted) ? billFormatted : DateTime.MinValue;

            var shoppingCartsType = request.Type;

            // Stays null unless the reminder branch runs, which decides the return value.
            var sendEmailQuery = default(spoagendamentoprocessos);

            var regid = db.spoindividuos.Find(userID)?.ind_segid;

            var tax = db.spotaxas.Find(item.TaxId);
            // The tax's linked activity supplies the center and project ids for the schedule and
            // detail rows.
            var activity = tax.spocenproj;
            var professional = db.spoindusers.Find(item.ProfId);

            //====================================================================================================
            // H O R Á R I O 
            //====================================================================================================

            var hom = new spohorarios_master
            {
                hom_id = Guid.NewGuid(),
                hom_cenid = activity.cpr_cenid,
                hom_uteid = userID,
                hom_indid = item.ProfId,//Professor
                hom_cprid = activity.cpr_id,
                hom_taxid = tax.tax_id,
                hom_status = true,
                hom_evento = false,
                hom_thorid = 4000,
                hom_descricao = "Marcação de serviço " + tax.tax_descricao,
                hom_controlovagas = false,
                hom_inicio = date.Date,
                hom_termino = date.Date,
                hom_concluido = false,
                hom_opinsert = FirstUser,
                hom_opmodified = FirstUser,
                hom_dtinsert = DateTime.Now,
                hom_dtmodified = DateTime.Now
            };


            //====================================================================================================
            // I N S C R I Ç Ã O
            //====================================================================================================

            db.spohorarios_master.Add(hom);
            // The master row is saved before enrolling because the enrollment call receives its
            // id.
            db.SaveChanges();

            // First() throws when no payment methods exist; this id is only used when the tax has
            // no payment method of its own.
            int Meio_Pagamento = db.spomeiospagamento.First().mp_id;

            //====================================================================================================
            // INSCRIÇÃO 
            //====================================================================================================
            var insid = ESPORT.BLL.Enrollments.InsertPackageActivityEnrollments(ref db, tax.tax_id, tax.tax_mp ?? Meio_Pagamento, tax.tax_unidmedEnum, tax.tax_tipoEnum, tax.tax_unidutEnum, date.Date, userID, FirstUser, LstEpo, new List<Guid>() { hom.hom_id });

            // check availability again
            var totalOccupied = (from h in db.spohorarios_master.AsNoTracking().Where<spohorarios_master>(h => h.hom_status == true && h.hom_cenid == tax.spocenproj.cpr_cenid && h.hom_inicio <= date.Date && h.hom_termino >= date.Date && h.hom_thorid >= 3000 && h.hom_thorid <= 5999) select h.spohorarios_detalhe)
                          .SelectMany
                             (h => h.Where<spohorarios_detalhe>
                                (hod => (hod.spohorarios_master.hom_thorid >= 4000
                                            && hod.spohorarios_master.hom_thorid <= 4999
                                            && hod.hod_indid == professional.inu_indid
                                            || hod.sposubstituicoes1.Any<sposubstituicoes>(sb => sb.sub_status != false && sb.sub_indid_substitui == professional.inu_indid && sb.sub_dataaula == date.Date)
                                            || hod.spohorarios_master.hom_indid == professional.inu_indid) &&
                                            !hod.sposubstituicoes.Any<sposubstituicoes>(sb => sb.sub_status != false && sb.sub_indid_substitui != professional.inu_indid && sb.sub_dataaula == date.Date)
                                            && hod.hod_status != false &&
                                            hod.hod_dataini <= date.Date &&
                                            hod.hod_datafim >= date.Date &&
                                            (int?)hod.hod_diasemana - 1 == (int)date.DayOfWeek)
                                  ).ToList().Where(hod => TimeSpan.Parse(hod.hod_horaini) < TimeSpan.Parse(item.ToHour == "00:00" ? "23:59" : item.ToHour) && (TimeSpan.Parse(hod.hod_horafim == "00:00" ? "23:59" : hod.hod_horafim) > TimeSpan.Parse(item.FromHour))).Count();
            // Counts active detail rows in the same center on this date whose schedule type is
            // 3000–5999 and that belong to this professional: as a 4000-range service, as a
            // substitute that day, or through the master's professional, unless someone else
            // substitutes them that day. The weekday must match (stored 1 = Sunday), and times
            // must overlap in memory, with an end of "00:00" read as 23:59. The new master has no
            // detail yet, so it does not count itself. A null capacity counts as zero, so any
            // count then meets the limit.
            if (totalOccupied >= (professional.inu_ocusim ?? 0))
            {
                // Rollback runs in this order: enrollment first, then the schedule master, then
                // one save, before the localized 417 error is thrown.
                ESPORT.BLL.Enrollments.DeleteEnrollmentPortal(db, insid);
                db.spohorarios_master.Remove(hom);
                db.SaveChanges();
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.OProfissionalNaoEstaDisponivelParaOHorarioEscolhido, request.Language), System.Net.HttpStatusCode.ExpectationFailed);
            }

            TimeSpan tFrom = TimeSpan.Zero;
            TimeSpan tTo = TimeSpan.MaxValue;


            // A failed parse leaves tFrom at zero, since TryParse resets its out value.
            _ = TimeSpan.TryParse(item.FromHour, out tFrom);
            // An unparseable end gives a zero duration. "00:00" becomes 24 hours, so 22:00–00:00
            // yields 120 minutes; 09:00–10:30 yields 90.
            if (!TimeSpan.TryParse(item.ToHour, out tTo))
            {
                tTo = tFrom;
            }
            else if (tTo == TimeSpan.Zero)
            {
                // An end of "00:00" means midnight at the end of the day.
                tTo = TimeSpan.FromDays(1);
            }

            // The detail covers only the booked day; its weekday is DayOfWeek + 1, the same
            // encoding the availability query subtracts 1 from.
            var hod = new spohorarios_detalhe()
            {
                hod_id = Guid.NewGuid(),
                hod_homid = hom.hom_id,
                hod_status = true,
                hod_diasemana = (short)((int)date.DayOfWeek + 1),
                hod_dataini = date,
                hod_datafim = date,
                hod_horaini = item.FromHour,
                hod_horafim = item.ToHour,
                hod_duracao_min = (short)(tTo - tFrom).TotalMinutes,
                hod_obs = "Marcação de serviço " + tax.tax_descricao + " com " + professional.spoindividuos6.ind_nomecartao,
                hod_proid = activity.cpr_proid,
                hod_opinsert = FirstUser,
                hod_opmodified = FirstUser,
                hod_dtinsert = DateTime.Now,
                hod_dtmodified = DateTime.Now
            };

            // Attaching the detail here means the next save inserts it and links it to the master.
            hom.spohorarios_detalhe = new List<spohorarios_detalhe> { hod };

            hom.hom_insid = insid;
            db.SaveChanges();

            // Loads the debt rows for this enrollment only, up to the service date.
            var div = Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, date, default, null, insid);

            // When a level-1 row exists, its value is replaced by the sum of the level-2 rows; for
            // example, two children of 10 and 15 give the parent 25.
            if (div.Any<Spo_selectDividasIndividuo>(c => c.HierarchyLevel == 1))
                div.FirstOrDefault<Spo_selectDividasIndividuo>(c => c.HierarchyLevel == 1).BillValue = div.Where<Spo_selectDividasIndividuo>(c => c.HierarchyLevel == 2).Sum<Spo_selectDividasIndividuo>(c => c.BillValue);

            // The price comes from the level-1 row if any, else the first level-2 row. When that
            // price is zero or missing, the calculation is repeated up to a later payment period.
            if ((div.FirstOrDefault<Spo_selectDividasIndividuo>(
                c => c.HierarchyLevel == (div.Any<Spo_selectDividasIndividuo>(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? 0M) == 0M)
            {
                try
                {

                    using (var BLL_Taxes = new Taxes())
                    {

                        // Sorts the tax's payment periods by date and takes the second one; with
                        // fewer than two periods the indexer throws and the empty catch keeps the
                        // zero price.
                        var Last_Date = BLL_Taxes.GetPaymentPeriods(date, tax, request.Language).OrderBy(c => c.Date).ToList()[1].Date;
                        div = Dividas.GetIndividualDebtsWrapped(db, true, userID, DateTime.Now, Last_Date, default, null, insid);

                        if (div.Any<Spo_selectDividasIndividuo>(c => c.HierarchyLevel == 1))
                            div.FirstOrDefault<Spo_selectDividasIndividuo>(c => c.HierarchyLevel == 1).BillValue = div.Where<Spo_selectDividasIndividuo>(c => c.HierarchyLevel == 2).Sum<Spo_selectDividasIndividuo>(c => c.BillValue);

                    }
                }
                catch { }
            }

            // Value and description come from the same row chosen as in the zero check, falling
            // back to 0 and the tax description.
            var car = new portalcarrinhocompras()
            {
                cc_insid = insid,
                cc_cenid = activity.cpr_cenid,
                cc_qt = qt,
                cc_dtinicio = hom.hom_inicio,
                cc_dttermino = hom.hom_termino,
                cc_hrinicio = hod.hod_horaini,
                cc_hrtermino = hod.hod_horafim,
                cc_pagarate = billDate,
                cc_dtinsert = DateTime.Now,
                cc_dtmodified = DateTime.Now,
                cc_valor = div.FirstOrDefault<Spo_selectDividasIndividuo>(
                c => c.HierarchyLevel == (div.Any<Spo_selectDividasIndividuo>(d => d.HierarchyLevel == 1) ? 1 : 2))?.BillValue ?? 0,
                cc_debtdesc = div.FirstOrDefault<Spo_selectDividasIndividuo>(
                c => c.HierarchyLevel == (div.Any<Spo_selectDividasIndividuo>(d => d.HierarchyLevel == 1) ? 1 : 2))?.DescriptionToPresent ?? tax.tax_descricao
            };


            master.portalcarrinhocompras.Add(car);

            var inscricao = db.spoinscricoes.Find(insid);

            // AUTHORIZATION CODE
            inscricao.ins_voiid = item.VoucherCode;
            // Only a non-null voucher code makes the enrollment's periods be marked as paid
            // against this cart line.
            if (inscricao.ins_voiid != null)
            {
                SetInscriptionPaidPeriods(inscricao, car);
            }


            //============================================================================================================================================================
            // S E N D   E M A I L

            if (item.EmailMinutesBefore != null && (shoppingCartsType == ShoppingCartTypes.UserPortal || !string.IsNullOrEmpty(item.SendEmailTo)))
            {
                // A user-portal cart emails the logged-in user; other cart types need an explicit
                // recipient, as the condition above requires.
                var sendEmailTo = shoppingCartsType == ShoppingCartTypes.UserPortal ? db.spoindividuos.Find(userID).ind_email : item.SendEmailTo;

                var eventDateInit = DateTime.Now;

                // Without a parseable start hour, the reminder is based on the current time
                // instead of the appointment time.
                if (TimeSpan.TryParse(item.FromHour, out var time))
                {
                    eventDateInit = date.AddTicks(time.Ticks);
                }

                // Shifts back by the requested lead; for a 09:00 start and 30 minutes, the
                // reminder is due at 08:30 on the service date.
                eventDateInit = eventDateInit.AddMinutes(-item.EmailMinutesBefore.Value);

                // CREATE IT 
                var iBX = new ComBox();

                // time holds the parsed start hour here, or zero if parsing failed.
                DateTime eventDateStart = date.AddTicks(time.Ticks);
                // "00:00" ends the event at the following midnight; an unparseable end collapses
                // it to the start of the day.
                DateTime eventDateEnd = item.ToHour == "00:00" ? date.AddDays(1) : date.AddTicks(TimeSpan.TryParse(item.ToHour, out time) ? time.Ticks : 0);

                var createdDate = DateTime.Now.ToString("yyyyMMddTHHmmssZ");
                // An iCalendar REQUEST with one event. Placeholders: 0 creation stamp, 1 start, 2
                // end, 3 random UID, 4 attendee name, 5 recipient, 6 HTML description, 7 center
                // address, 8 localized summary, 9 business name.
                var calendarIvite = "BEGIN:VCALENDAR\r\n" +
                    "PRODID:-//{9}//ESPORT.PORTAL//PT\r\n" +
                    "METHOD:REQUEST\r\n" +
                    "BEGIN:VEVENT\r\n" +
                    "CREATED:{0}\r\n" +
                    "DTSTART:{1}\r\n" +
                    "DTEND:{2}\r\n" +
                    "DTSTAMP:{0}\r\n" +
                    "UID:{3}\r\n" +
                    "ATTENDEE;CN=\"{4}\";RSVP=TRUE:mailto:{5}\r\n" +
                    "X-ALT-DESC;FMTTYPE=text/html:{6}\r\n" +
                    "LOCATION:{7}\r\n" +
                    "ORGANIZER;CN=" + ESPORT.Interfaces.Config.Preferences.CompanyName + ":mailto:" + ESPORT.Interfaces.Config.Preferences.CompanyWebmaster + "\r\n" +
                    "SEQUENCE:0\r\n" +
                    "SUMMARY:{8}\r\n" +
                    "TRANSP:OPAQUE\r\n" +
                    "END:VEVENT\r\n" +
                    "END:VCALENDAR";
                // The start and end stamps are assembled field by field as yyyyMMddTHHmmss; the
                // attendee name is filled only for user-portal carts.
                var ivInvitation = string.Format(calendarIvite, createdDate, date.Year.ToString() + date.Month.ToString("D2") + date.Day.ToString("D2") + "T" + eventDateStart.Hour.ToString("D2") + eventDateStart.Minute.ToString("D2") + eventDateStart.Second.ToString("D2")
                    , date.Year.ToString() + date.Month.ToString("D2") + date.Day.ToString("D2") + "T" + eventDateEnd.Hour.ToString("D2") + eventDateEnd.Minute.ToString("D2") + eventDateEnd.Second.ToString("D2"), Guid.NewGuid(),
                     shoppingCartsType == ShoppingCartTypes.UserPortal ? db.spoindividuos.Find(userID).ind_nome : "",
                    sendEmailTo, "Marcação do serviço " + tax.tax_descricao + " com " + professional.spoindividuos6.ind_nomecartao + " no dia " + eventDateStart.Date.ToString("dd/MM/yyyy") + " das " + hod.hod_horaini + " às " + hod.hod_horafim
                , tax.spocenproj.spocentros.cen_morada1, ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.External), ESPORT.Resources.External.ASuaMarcacao, item.Language), ESPORT.Interfaces.Config.Preferences.CompanyBusinessName);
                var ivInvitation64 = Encoding.UTF8.GetBytes(ivInvitation);
                // The invitation travels Base64-encoded after the argument-type prefix in the
                // process arguments.
                var ivInvitation64Base64 = Convert.ToBase64String(ivInvitation64, 0, ivInvitation64.Length);

                // A scheduled email job. Its SQL selects the merge fields listed in the filter
                // columns; the recipient's single quotes are doubled before being embedded, and
                // the ids are GUID strings.
                sendEmailQuery = new spoagendamentoprocessos
                {
                    apr_app = "ESPORT.PORTAL",
                    apr_email = true,
                    apr_emailid = 9076,
                    apr_status = true,
                    apr_args = SchedulingMailArgsTypes.SchedulingMailArgsType1.GetEnumDescription() + ivInvitation64Base64,
                    apr_prpid = (int)ProcessType.Email,
                    apr_query = @"SELECT IND_EMAIL, (u.ind_nome) as IND_NOME, (ui.ind_nomecartao) as IND_NOMECARTAO, FORMAT (HOD_DATAINI, 'dd-MM-yyyy') as HOD_DATAINI, HOD_HORAINI, HOD_HORAFIM, TAX_DESCRICAO FROM spoindividuos u, spoindividuos ui, spohorarios_detalhe d, spotaxas t WHERE u.ind_email = '" + sendEmailTo?.Replace("'", "''") +
                    "' and d.hod_id = '" + hod.hod_id.ToString() + "' and t.tax_id = '" + tax.tax_id.ToString() + "' and ui.ind_id = '" + professional.inu_indid.ToString() + "'",
                    apr_filtercolumns = @"IND_NOME;" +
                    @"IND_NOMECARTAO;" +
                    @"HOD_DATAINI;" +
                    @"HOD_HORAINI;" +
                    @"HOD_HORAFIM;" +
                    @"TAX_DESCRICAO;",
                    apr_scheduled = true,
                    apr_scheduledaytype = 1,
                    apr_scheduledfrom = eventDateInit.Date,
                    apr_scheduleduntil = eventDateInit.Date,
                    apr_opinserted = FirstUser,
                    apr_opmodified = FirstUser,
                    apr_dtinserted = DateTime.Now,
                    apr_dtmodified = DateTime.Now
                };

                // The full timestamp (date and time) sets the hour the job runs; the from and
                // until fields hold only its date.
                sendEmailQuery.apr_schedulehour = eventDateInit;

                db.spoagendamentoprocessos.Add(sendEmailQuery);

            }
            //============================================================================================================================================================
            master.ccm_newenroll = true;
            // One save stores the cart line, voucher code, flag and email job; apr_id is read only
            // after this save.
            db.SaveChanges();
            return sendEmailQuery != null ? new List<int> { sendEmailQuery.apr_id } : null;
        }

        /// <summary>
        /// Throws HTTP 404 when the cart has no line for the given enrollment id.
        /// </summary>
        private void DeleteService(portalcarrinhocompras_master mast, ShoppingCartServiceInputParameters item, Guid userID, Guid FirstUser, List<spoepocas> LstEpo)
        {
            // ToList copies the matches, so lines can be removed from the collection while
            // looping.
            List<portalcarrinhocompras> carr = mast.portalcarrinhocompras.Where(c => c.cc_insid == item.Id).ToList();
            if (carr == null || carr.Count == 0)
            {
                throw new WebFaultException<string>(ESPORT.Resources.Utilities.GetResourceWithCulture(typeof(ESPORT.Resources.Internal), ESPORT.Resources.Internal.OItemNaoExisteNoCarrinhoDeCompras, item.Language), HttpStatusCode.NotFound);
            }
            foreach (var cart in carr)
            {
                // Only enrollments whose tax unit is Custom are deleted with the line; others keep
                // their enrollment and lose only the cart entry.
                if (cart.spoinscricoes.spotaxas.tax_unidutEnum == Tax_UnidUt.Custom)
                { //Eliminar inscrição
                    ESPORT.BLL.Enrollments.DeleteService(db, cart.spoinscricoes.ins_id, FirstUser);
                }
                mast.portalcarrinhocompras.Remove(cart);
                // Each line is saved as soon as it is removed, so lines already processed stay
                // removed if a later one fails.
                db.SaveChanges();
            }
        }
        #endregion
    }
}
