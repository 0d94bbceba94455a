using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using ESPORT.DataModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ESPORT.Tests
{
    /// <summary>
    /// The payment gateways' stand-in at the address that spomeiospagamento_online points at (db/04_settings.sql):
    /// the one running there, else one of our own, stopped when the tests are done.
    /// </summary>
    public sealed class PaymentGateways : IDisposable
    {
        public const string Url = "http://127.0.0.1:8086/";
        private readonly Process process;

        public PaymentGateways()
        {
            try { Send("GET", "payments"); }
            catch (WebException)
            {
                // Searches every build output folder under `stubs/PaymentGateways/bin`. `First()`
                // throws if no `PaymentGateways.exe` has been built, which fails the fixture.
                string exe = Directory.GetFiles(Path.Combine(WebHost.RepositoryRoot(), "stubs", "PaymentGateways", "bin"), "PaymentGateways.exe", SearchOption.AllDirectories).First();
                // Standard output is redirected so the next line can wait on it.
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Url) { UseShellExecute = false, RedirectStandardOutput = true });
                // Blocks until the started process writes its first line of output, so no test
                // sends a request before then.
                process.StandardOutput.ReadLine();
            }
        }

        /// <summary>A call to the stand-in's own routes (pay/{id}, payments).</summary>
        public static string Send(string method, string route)
        {
            // A `GET` reads the response body. Any other verb uploads an empty body with that
            // verb, e.g. `Send("POST", "pay/123")`.
            using (var client = new WebClient())
                return method == "GET" ? client.DownloadString(Url + route) : client.UploadString(Url + route, method, "");
        }

        public void Dispose()
        {
            if (process == null) return;
            process.Kill();
            process.Dispose();
        }
    }

    // A member's debt put in a cart, paid by MB reference or MB WAY through the gateway configured for the
    // centre (EasyPay V2, and in the theory below MEO and SIBS, answered by the stand-in), and settled by payments/update once the gateway reports it paid.
    [Collection("web")]
    public class PaymentTests : IClassFixture<PaymentGateways>
    {
        /// <summary>
        /// These ids are also the values the gateway test writes back to the centre's `cen_MBmpoid`
        /// and `cen_MBWaympoid` when it finishes.
        /// </summary>
        private const int MBReference = 1, MBWay = 2; // spomeiospagamento_online rows of db/04_settings.sql
        /// <summary>
        /// The centre whose online payment settings the tests read and temporarily change. `Pay`
        /// puts every seeded enrolment there.
        /// </summary>
        private const string Centre = "ONL";
        /// <summary>
        /// The shared web host of the "web" collection, used unless a test passes its own host to
        /// `Pay`.
        /// </summary>
        private readonly WebHost host;

        public PaymentTests(WebHost host, PaymentGateways gateways)
        {
            this.host = host;
        }

        [Fact]
        public void A_debt_paid_by_MB_reference_stays_open_until_the_gateway_has_it_paid_then_is_invoiced()
        {
            // Runs as `Pay`'s `pay` step, between `payments/create` and `payments/update`. `Pay`
            // itself then does the final update and checks the settlement.
            Pay(MBReference, "{\"PaymentMethodId\":1}", 6, (ccm, detail) =>
            {
                // Not paid yet: the gateway says pending, the cart stays open.
                var early = host.Post("payments/update?id=" + ccm, "{\"PaymentMethodId\":1}");
                // The gateway still reports the payment as pending, so the update is refused with
                // 417 instead of settling the cart.
                Assert.Equal(417, early.Status);
                using (var db = EFLoader.LoadInstance())
                    Assert.Equal((short)2, db.portalcarrinhocompras_master.Find(ccm).ccm_estado);
                var held = JArray.Parse(PaymentGateways.Send("GET", "payments")).Single(p => (string)p["Id"] == detail.psd_sibsid);
                Assert.Equal(detail.psd_referencia.ToString(), (string)held["Reference"]);
                // 25 is the monthly fee `Pay` seeds. No `fill` step is given, so nothing else is
                // added.
                Assert.Equal(25m, (decimal)held["Amount"]);
                // The member's orders of a day, the day given JSON-quoted: today's lists the pending order, yesterday's
                // none.
                Guid? indId;
                using (var db = EFLoader.LoadInstance())
                {
                    string userId = db.portalcarrinhocompras_master.Find(ccm).ccm_userid;
                    indId = db.Users.Find(userId).IndId;
                }
                foreach (var day in new[] { DateTime.Today, DateTime.Today.AddDays(-1) })
                {
                    // The `Date` property is itself a JSON string holding a quoted date, e.g.
                    // `{"Date":"\"2024-05-31\""}`.
                    var orders = host.Post("user/getusershopping/" + indId, "{\"Date\":\"\\\"" + day.ToString("yyyy-MM-dd") + "\\\"\"}");
                    Assert.True(orders.Status == 200, orders.Body);
                    // Today's list must hold exactly this cart's id, and yesterday's must be
                    // empty.
                    Assert.Equal(day == DateTime.Today ? new[] { ccm } : new int[0], JArray.Parse(orders.Body).Select(o => (int)o["Id"]).ToArray());
                }
                PaymentGateways.Send("POST", "pay/" + held["Reference"]);
            });
        }

        [Fact]
        public void A_debt_paid_by_MB_WAY_is_invoiced_once_the_gateway_has_it_paid()
        {
            Pay(MBWay, "{\"PaymentMethodId\":2,\"PhoneNumber\":\"912345678\"}", 33, (ccm, detail) =>
            {
                var held = JArray.Parse(PaymentGateways.Send("GET", "payments")).Single(p => (string)p["Id"] == detail.psd_sibsid);
                // Confirms the payment reached the gateway as MB WAY and not as a reference.
                Assert.Equal("mbw", (string)held["Method"]);
                // The nine-digit `PhoneNumber` from the request body reaches the gateway prefixed
                // with the country code 351 and '#'.
                Assert.Equal("351#912345678", (string)held["Phone"]);
                PaymentGateways.Send("POST", "pay/" + detail.psd_sibsid);
            });
        }

        // Payments/create with a payment method the cart's centre doesn't have answers 404 and leaves the cart's
        // pending MB reference payable.
        [Fact]
        public void A_payment_method_the_centre_lacks_is_refused_and_the_pending_MB_reference_still_pays()
        {
            Pay(MBReference, "{\"PaymentMethodId\":1}", 6, (ccm, detail) =>
            {
                // Posted while the cart already has a pending MB reference. 77 is not a payment
                // method of the centre, so the request answers 404.
                Assert.Equal(404, host.Post("payments/create?id=" + ccm + "&tamanho=0&spoconf4400=3", "{\"PaymentMethodId\":77}").Status);
                Assert.Equal("paid", (string)JObject.Parse(PaymentGateways.Send("POST", "pay/" + detail.psd_sibsid))["Status"]);
            });
        }

        // The card checkout of the online centre (SIBS SPG v2 at the stand-in), settled as payment method 7 (Visa).
        [Fact]
        public void A_debt_paid_by_card_is_invoiced_once_the_gateway_has_it_paid()
        {
            var card = new spomeiospagamento_online { mpo_status = true, mpo_provider = "SIBS VISA SPG V2", mpo_descricao = "Cartao", mpo_urlautorizacao = PaymentGateways.Url + "spg/api/v2/payments",
                mpo_pspid_tpa = "1", mpo_hashautorizacao = "Bearer token", mpo_password = "client", mpo_currency = "EUR", mpo_recorrente = false };
            using (var db = EFLoader.LoadInstance())
            {
                db.spomeiospagamento_online.Add(card);
                // The first save assigns `card.mpo_id`, which the centre's `cen_Visampoid` needs
                // before the second save.
                db.SaveChanges();
                db.spocentros.Find(Centre).cen_Visampoid = card.mpo_id;
                db.SaveChanges();
            }
            try
            {
                // The payment runs through a `WebHost` created only after the card row and the
                // centre change were saved, not through the shared host.
                using (var fresh = new WebHost())
                    Pay(card.mpo_id, "{\"PaymentMethodId\":" + card.mpo_id + "}", (int)ESPORT.Enums.PaymentType.VISA, (ccm, detail) => PaymentGateways.Send("POST", "pay/" + detail.psd_sibsid), fresh);
            }
            finally
            {
                // Runs even when `Pay` fails: it clears `cen_Visampoid` and then removes the card
                // row, so later tests see the centre without it.
                using (var db = EFLoader.LoadInstance())
                {
                    db.spocentros.Find(Centre).cen_Visampoid = null;
                    db.spomeiospagamento_online.Remove(db.spomeiospagamento_online.Find(card.mpo_id));
                    db.SaveChanges();
                }
            }
        }

        // The invoice-receipt issued for a settled cart prints in its series' layout (ONL/VD: 102, the Galtalor
        // slip), with the company's certificate number.
        [Fact]
        public void An_issued_invoice_receipt_prints_in_its_series_layout()
        {
            Pay(MBReference, "{\"PaymentMethodId\":1}", 6, (ccm, detail) => PaymentGateways.Send("POST", "pay/" + detail.psd_sibsid), issued: doc =>
            {
                // A document is addressed by its key fields joined with '-': company, centre, type
                // code and number.
                var printed = host.Post("documents/getdocuments/" + doc.cma_empid + "-" + doc.cma_centro + "-" + doc.cma_codtd + "-" + doc.cma_numero, "{}");
                Assert.True(printed.Status == 200, printed.Body);
                // The response's first document carries its PDF as base64, which is decoded before
                // its text is extracted.
                string text = PrintingTests.PdfText(Convert.FromBase64String(WebHost.Read<List<ESPORT.Contracts.Document>>(printed.Body).First().PDF));
                Assert.Contains("9999/AT", text);
                // Commas become points so the check holds whichever decimal separator the PDF
                // uses.
                Assert.Contains("25.00", text.Replace(',', '.'));
            });
        }

        // An issued invoice-receipt with a ticket prints as two documents, the invoice-receipt and the ticket, and as
        // one when asked to merge all into one.
        [Fact]
        public void An_invoice_receipt_with_a_ticket_prints_apart_unless_merged_into_one()
        {
            Pay(MBReference, "{\"PaymentMethodId\":1}", 6, (ccm, detail) => PaymentGateways.Send("POST", "pay/" + detail.psd_sibsid), issued: doc =>
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Gives the member's only enrolment, the one `Pay` created, a ticket
                    // identifier. `Pay`'s cleanup deletes it through that enrolment.
                    db.bilidentificadores.Add(new bilidentificadores { bid_id = Guid.NewGuid(), bid_numero = 1, bid_identificador = "BIL-1", bid_status = true,
                        bid_insid = db.spoinscricoes.Single(i => i.ins_indid == doc.cma_indid).ins_id });
                    db.SaveChanges();
                }
                string route = "documents/getdocuments/" + doc.cma_empid + "-" + doc.cma_centro + "-" + doc.cma_codtd + "-" + doc.cma_numero;
                // An empty body expects the invoice-receipt and the ticket as two documents.
                // `MergeAllToOne` expects them as one.
                foreach (var (body, count) in new[] { ("{}", 2), ("{\"MergeAllToOne\":true}", 1) })
                {
                    var printed = host.Post(route, body);
                    Assert.True(printed.Status == 200, printed.Body);
                    Assert.Equal(count, WebHost.Read<List<ESPORT.Contracts.Document>>(printed.Body).Count);
                }
            });
        }

        // The invoice-receipt issued for a settled cart is e-mailed to the member (layout 9005) with its PDF, and
        // the payment is told by SMS to the member's mobile (layout 9006).
        [Fact]
        public void A_settled_cart_mails_the_member_its_invoice_receipt()
        {
            Func<string> sent = WebServiceTests.MessagingService(out Process ecom);
            try
            {
                // `Mailed` checks for the e-mail carrying the document's PDF with total 25.00, and
                // for the SMS to the member.
                Pay(MBReference, "{\"PaymentMethodId\":1}", 6, (ccm, detail) => PaymentGateways.Send("POST", "pay/" + detail.psd_sibsid), issued: doc => Mailed(sent, doc, "25.00"));
            }
            finally
            {
                // `ecom` is null when no process was started, and only a started process is
                // killed.
                if (ecom != null)
                {
                    ecom.Kill();
                    ecom.Dispose();
                }
            }
        }

        // Two tickets of tomorrow's event put in the member's cart take two of the event's places (a seat held by
        // another session is refused to the member), and once the cart is settled the e-mail 9005 lists them with the document.
        // Today's session of the event ends at midnight: the ticket list closes today's sales at 23:00.
        [Fact]
        public void A_settled_cart_with_tickets_mails_the_member_its_tickets()
        {
            // The event is sold for tomorrow, and the schedule below treats today's session
            // specially.
            DateTime today = DateTime.Today, tomorrow = today.AddDays(1);
            var pro = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Espetaculos", pro_tipo = "L", pro_status = true };
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = Centre, cpr_proid = pro.pro_id, cpr_status = true };
            // A venue capacity of 10 is the number of free places `free()` expects before any
            // ticket is bought.
            var rec = new sporecintos { rec_id = Guid.NewGuid(), rec_cenid = Centre, rec_nome = "Auditorio", rec_lotacao = 10, rec_status = true };
            var hom = new spohorarios_master { hom_id = Guid.NewGuid(), hom_cenid = Centre, hom_cprid = cpr.cpr_id, hom_recid = rec.rec_id, hom_descricao = "Concerto",
                hom_status = true, hom_inicio = today.AddMonths(-1), hom_termino = today.AddMonths(1) };
            // A unique description, so the e-mail check below can match this event's row alone.
            var bev = new bileventos { bev_id = Guid.NewGuid(), bev_homid = hom.hom_id, bev_descricao = "Concerto " + Guid.NewGuid().ToString("N"), bev_status = true };
            var sector = new bilsetores { set_descricao = "Plateia" };
            var seat = new bilrectipologias_detalhe { tde_status = true, tde_setor = "Plateia", tde_fila = "A", tde_numero = 1 };
            // Each ticket costs 10, so two tickets add 20 to the cart.
            var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_cprid = cpr.cpr_id, tax_descricao = "Bilhete normal", tax_unidmed = "Unid", tax_tipo = "Pontual", tax_quant = 1m,
                tax_preco = 10m, tax_ivacod = 4, tax_perciva = 23m, tax_status = true, tax_inicio = today.AddMonths(-1), tax_termino = today.AddMonths(1) };
            var bil = new portalbilpacotes { bil_status = true, bil_titulo = "Concerto", bil_bevid = bev.bev_id, bil_taxid = tax.tax_id, bil_recid = rec.rec_id,
                bil_inicio = today.AddMonths(-1), bil_termino = today.AddMonths(1) };
            using (var db = EFLoader.LoadInstance())
            {
                db.spoprojectos.Add(pro);
                db.spocenproj.Add(cpr);
                db.sporecintos.Add(rec);
                db.spohorarios_master.Add(hom);
                // One schedule row per weekday, numbered 1–7. Today's row is `(int)DayOfWeek + 1`,
                // e.g. Wednesday is 3 and so row 4; it ends at "00:00", and every other row ends
                // at "23:00".
                for (short day = 1; day <= 7; day++)
                    db.spohorarios_detalhe.Add(new spohorarios_detalhe { hod_id = Guid.NewGuid(), hod_homid = hom.hom_id, hod_diasemana = day, hod_horaini = "10:00", hod_horafim = day == (int)today.DayOfWeek + 1 ? "00:00" : "23:00", hod_status = true });
                db.bileventos.Add(bev);
                db.bilsetores.Add(sector);
                // Saves first so the database assigns `sector.set_id`, which the seat needs next.
                db.SaveChanges();
                seat.tde_setid = sector.set_id;
                db.bilrectipologias_detalhe.Add(seat);
                db.spotaxas.Add(tax);
                db.portalbilpacotes.Add(bil);
                // This save assigns `seat.tde_id` and `bil.bil_id`, both used in the requests
                // below.
                db.SaveChanges();
            }
            Func<string> sent = WebServiceTests.MessagingService(out Process ecom);
            // Free places for tomorrow: the event's maximum capacity minus its current occupation.
            Func<int> free = () =>
            {
                var capacity = host.Post("tickets/geteventcapacity?id=" + bev.bev_id, new JObject { ["Date"] = ESPORT.COM.DateUtils.ToJsonDate(tomorrow) }.ToString());
                Assert.True(capacity.Status == 200, capacity.Body);
                var read = WebHost.Read<ESPORT.Contracts.EventCapacity>(capacity.Body);
                return read.MaxCapacity.Value - read.CurrentOcupation.Value;
            };
            // Built only after the seat has been saved, because it embeds the seat's generated id.
            string seatBody = "{\"SeatIds\":[" + seat.tde_id + "],\"eventId\":\"" + bev.bev_id + "\"}";
            try
            {
                var listed = host.Post("tickets/gettickets/" + bil.bil_id, "{}");
                Assert.True(listed.Status == 200, listed.Body);
                // Today's session is scheduled to end at "00:00", yet the ticket list must report
                // 23:00 today as its end.
                Assert.Equal(today.AddHours(23), WebHost.Read<List<ESPORT.Contracts.Ticket>>(listed.Body).Single().Event.EndHour);
                Pay(MBReference, "{\"PaymentMethodId\":1}", 6, (ccm, detail) => PaymentGateways.Send("POST", "pay/" + detail.psd_sibsid), fill: user =>
                {
                    // Runs as `Pay`'s `fill` step, after the debt cart exists and before
                    // `payments/create`.
                    Assert.Equal(10, free());
                    // A random session id takes the seat first, so the same seat requested for the
                    // member's id is refused.
                    Assert.Equal("true", WebHost.Read<string>(host.Post("seats/create?id=" + Guid.NewGuid(), seatBody).Body));
                    Assert.Equal("false", WebHost.Read<string>(host.Post("seats/create?id=" + user.Id, seatBody).Body));
                    var tickets = host.Post("shoppingcart/create?id=" + user.Id + "&UserFinal=" + user.IndId,
                        "{\"Type\":1,\"ticket\":[{\"Id\":" + bil.bil_id + ",\"StartDate\":\"" + tomorrow.ToString("s") + "\",\"Quantity\":2}]}");
                    Assert.True(tickets.Status == 200, tickets.Body);
                    // Two tickets for tomorrow lower the free places from 10 to 8.
                    Assert.Equal(8, free());
                    // The amount the tickets add (2 × 10), giving a cart total of 25 + 20 = 45.
                    return 20m;
                }, issued: doc =>
                {
                    // The mailed PDF must show 45.00. The mail body must then hold a ticket table
                    // row with the event and the ticket type.
                    string body = (string)Mailed(sent, doc, "45.00")["Body"];
                    Assert.Contains("<p>Bilhetes:</p><table>", body);
                    Assert.Contains("<td>" + bev.bev_descricao + "</td><td align='center'>Bilhete normal</td>", body);
                });
            }
            finally
            {
                if (ecom != null)
                {
                    ecom.Kill();
                    ecom.Dispose();
                }
                using (var db = EFLoader.LoadInstance())
                {
                    // Deletes the event's temporary seat holds, like the one taken above, before
                    // the event row they reference.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.billugarestemporarios WHERE ltmp_bevid = @p0", bev.bev_id);
                    // Removes the seeded rows in reverse order of creation, so each row goes
                    // before the rows it refers to.
                    db.portalbilpacotes.Remove(db.portalbilpacotes.Find(bil.bil_id));
                    db.spotaxas.Remove(db.spotaxas.Find(tax.tax_id));
                    db.bilrectipologias_detalhe.Remove(db.bilrectipologias_detalhe.Find(seat.tde_id));
                    db.bilsetores.Remove(db.bilsetores.Find(sector.set_id));
                    db.bileventos.Remove(db.bileventos.Find(bev.bev_id));
                    db.spohorarios_detalhe.RemoveRange(db.spohorarios_detalhe.Where(d => d.hod_homid == hom.hom_id));
                    db.spohorarios_master.Remove(db.spohorarios_master.Find(hom.hom_id));
                    db.sporecintos.Remove(db.sporecintos.Find(rec.rec_id));
                    db.spocenproj.Remove(db.spocenproj.Find(cpr.cpr_id));
                    db.spoprojectos.Remove(db.spoprojectos.Find(pro.pro_id));
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Each case names the MB and MB WAY providers and their operation and method values. The
        /// first case also gives a member name containing quotes.
        /// </summary>
        [Theory]
        [InlineData("MEO MB", null, null, "MEO MB WAY", "PAYMENT", "MBWAY", "Maria \"Mimi\" Santos")]
        [InlineData("SIBS_MB", "SIBS_MULTIBANCO", "PA", "SIBS_MB_WAY", "MBWAY", "DB")]
        [InlineData("SIBS MB SPG V2", "REFERENCE", null, "SIBS MB WAY SPG V2", null, "MBWAY")]
        public void A_debt_is_invoiced_once_the_gateway_has_it_paid_through_each_gateway_class(string mb, string mbOperation, string mbMethod, string mbWay, string mbWayOperation, string mbWayMethod, string member = null)
        {
            Func<string, string, string, spomeiospagamento_online> row = (provider, operation, method) => new spomeiospagamento_online { mpo_status = true, mpo_provider = provider,
                mpo_descricao = provider, mpo_urlautorizacao = PaymentGateways.Url + "gateway/payments/", mpo_urloperacoes = PaymentGateways.Url + "gateway/payments/",
                mpo_currency = "EUR", mpo_language = "PT", mpo_pspid_tpa = "52000", mpo_userid = "24000", mpo_password = "cliente-esport", mpo_hashautorizacao = "Bearer chave-esport",
                mpo_hashoperacoes = operation, mpo_hashretorno = method, mpo_nomecertificado = method, mpo_recorrente = false };
            var mbRow = row(mb, mbOperation, mbMethod);
            var mbWayRow = row(mbWay, mbWayOperation, mbWayMethod);
            using (var db = EFLoader.LoadInstance())
            {
                db.spomeiospagamento_online.Add(mbRow);
                db.spomeiospagamento_online.Add(mbWayRow);
                // Saves the rows first so their generated ids exist before the centre is pointed
                // at them.
                db.SaveChanges();
                var centre = db.spocentros.Find(Centre);
                centre.cen_MBmpoid = mbRow.mpo_id;
                centre.cen_MBWaympoid = mbWayRow.mpo_id;
                db.SaveChanges();
            }
            try
            {
                using (var fresh = new WebHost())
                {
                    Action<int, spoPagServEmissoesDetalhes> pay = (ccm, detail) => PaymentGateways.Send("POST", "pay/" + detail.psd_sibsid);
                    // Two members are seeded in turn through the same host: one pays by MB
                    // reference (settled as 6), the other by MB WAY (settled as 33).
                    Pay(mbRow.mpo_id, "{\"PaymentMethodId\":" + mbRow.mpo_id + "}", 6, pay, fresh, name: member);
                    Pay(mbWayRow.mpo_id, "{\"PaymentMethodId\":" + mbWayRow.mpo_id + ",\"PhoneNumber\":\"912345678\"}", 33, pay, fresh, name: member);
                }
            }
            finally
            {
                // Points the centre back at the MB reference and MB WAY rows, then deletes the two
                // rows added for this case.
                using (var db = EFLoader.LoadInstance())
                {
                    var centre = db.spocentros.Find(Centre);
                    centre.cen_MBmpoid = MBReference;
                    centre.cen_MBWaympoid = MBWay;
                    db.spomeiospagamento_online.RemoveRange(db.spomeiospagamento_online.Where(m => m.mpo_id == mbRow.mpo_id || m.mpo_id == mbWayRow.mpo_id));
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// The mail 9005 sent to the document's member with its PDF attached, once the PDF shows the total given and the
        /// payment was told by SMS 9006 to the member's mobile.
        /// </summary>
        private static JToken Mailed(Func<string> sent, spodocumentos_master doc, string total)
        {
            // The attachment name is the document id from `GetDocID` plus ".pdf".
            string name = ESPORT.BLL.Documentos.GetDocID(doc.cma_centro, doc.cma_empid, doc.cma_codtd, doc.cma_numero) + ".pdf";
            using (var db = EFLoader.LoadInstance())
            {
                var member = db.spoindividuos.Find(doc.cma_indid);
                // `Single` fails unless exactly one 9005 message went to the member's e-mail with
                // this attachment.
                var message = JArray.Parse(sent()).Single(m => (int)m["EsID"] == 9005 && (string)m["To"] == member.ind_email && m["WebAttachments"].Any(a => (string)a["Name"] == name));
                string pdf = (string)message["WebAttachments"].Single(a => (string)a["Name"] == name)["AttachmentBase64"];
                // Commas are turned into points so a total like "25,00" in the PDF still matches.
                Assert.Contains(total, PrintingTests.PdfText(Convert.FromBase64String(pdf)).Replace(',', '.'));
                // Reads the messages again and needs at least one 9006 message to the member's
                // mobile.
                Assert.Contains(JArray.Parse(sent()), m => (int)m["EsID"] == 9006 && (string)m["To"] == member.ind_telemovel1);
                // Returned so callers can check more of the message, such as its body.
                return message;
            }
        }

        /// <summary>
        /// A member with a monthly fee of 25.00 owed since the 1st of this month at the online centre: the cart of its
        /// debts, the payment asked of the gateway, then (pay) tells the gateway it was paid, then payments/update, through
        /// the class's host or the one given; (issued) is handed the invoice-receipt; (fill) puts more in the member's cart
        /// after its debts and answers what that adds to the cart's total; (name) is the member's name, if given.
        /// </summary>
        private void Pay(int mpoId, string paymentBody, int mpId, Action<int, spoPagServEmissoesDetalhes> pay, WebHost via = null, Action<spodocumentos_master> issued = null, Func<Users, decimal> fill = null, string name = null)
        {
            // `via` is a host the caller created, e.g. one started after settings changed.
            // Otherwise the shared host is used.
            var host = via ?? this.host;
            // The fee period starts on the 1st of the current month.
            var start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            // Random e-mail and nine-digit mobile numbers (91 followed by 7 digits) keep each
            // member's messages apart from other tests' messages.
            var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = name ?? "Socio " + Guid.NewGuid().ToString("N"), ind_nomecartao = "Socio", ind_email = "socio." + Guid.NewGuid().ToString("N") + "@example.org",
                ind_telemovel1 = "91" + new Random().Next(1000000, 9999999), ind_dtinsert = DateTime.Now };
            var user = new Users { Id = Guid.NewGuid().ToString(), IndId = ind.ind_id, UserName = ind.ind_id.ToString("N"), Status = true };
            var pro = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Ginasio" };
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = Centre, cpr_proid = pro.pro_id, cpr_status = true };
            var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M", tax_preco = 25m, tax_ivacod = 4, tax_perciva = 23m,
                tax_status = true, tax_inicio = start.AddYears(-1), tax_termino = start.AddYears(1) };
            // Enrolled from the 1st to the month's last day, last charged the day before the
            // start. For example, a run in March owes March's 25.00.
            var ins = new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_cprid = cpr.cpr_id, ins_status = true,
                ins_inicio = start, ins_termino = start.AddMonths(1).AddDays(-1), ins_dataultdeb = start.AddDays(-1), ins_preco = 25m, ins_quant = 1m, ins_ivacod = 4, ins_ivaperc = 23m };
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(ind);
                db.Users.Add(user);
                db.spoprojectos.Add(pro);
                db.spocenproj.Add(cpr);
                db.spotaxas.Add(tax);
                db.spoinscricoes.Add(ins);
                db.SaveChanges();
            }
            int? ccm = null;
            try
            {
                // `PayDebts` fills the new cart with the member's open debts.
                var cart = host.Post("shoppingcart/create?id=" + user.Id, "{\"Type\":1,\"PayDebts\":true}");
                Assert.True(cart.Status == 200, cart.Body);
                using (var db = EFLoader.LoadInstance())
                    ccm = db.portalcarrinhocompras_master.Single(m => m.ccm_userid == user.Id).ccm_id;
                // The debt plus whatever `fill` put in the cart, or 25 alone when no `fill` is
                // given.
                decimal total = 25m + (fill?.Invoke(user) ?? 0m);

                var created = host.Post("payments/create?id=" + ccm + "&tamanho=0&spoconf4400=3", paymentBody);
                Assert.True(created.Status == 200, created.Body);
                spoPagServEmissoesDetalhes detail;
                using (var db = EFLoader.LoadInstance())
                {
                    var master = db.portalcarrinhocompras_master.Find(ccm);
                    // The cart is in state 2 while its payment is pending. The payment detail must
                    // name the requested method and the full total, and hold a gateway id for
                    // `pay` to use.
                    Assert.Equal((short)2, master.ccm_estado);
                    detail = master.spoPagServEmissoesDetalhes;
                    Assert.Equal(mpoId, detail.psd_mpoid);
                    Assert.Equal(total, detail.psd_valormin);
                    Assert.False(string.IsNullOrEmpty(detail.psd_sibsid));
                }

                pay(ccm.Value, detail);

                // Sends the same body as create, so the update names the same payment method.
                var settled = host.Post("payments/update?id=" + ccm, paymentBody);
                Assert.True(settled.Status == 200, settled.Body);
                // The settlement response must carry the issued document with a non-empty PDF.
                Assert.NotEmpty(WebHost.Read<ESPORT.Contracts.Payment>(settled.Body).Document?.PDF ?? "");
                using (var db = EFLoader.LoadInstance())
                {
                    var master = db.portalcarrinhocompras_master.Find(ccm);
                    // After settlement the cart is in state 1 and its payment detail is marked
                    // concluded.
                    Assert.Equal((short)1, master.ccm_estado);
                    Assert.Equal(1, master.spoPagServEmissoesDetalhes.psd_concluido);
                    // Exactly one document exists for the member, issued at the centre for the
                    // cart's total and linked to the cart.
                    var doc = db.spodocumentos_master.Single(m => m.cma_indid == ind.ind_id);
                    Assert.Equal(Centre, doc.cma_centro);
                    Assert.Equal(total, doc.cma_total);
                    Assert.Equal(ccm, doc.cma_ccmid);
                    // The document's payment line is found by the document's four key fields and
                    // must carry `mpId` and the total.
                    var paid = db.spodocumentos_mpag.Single(p => p.mpag_empid == doc.cma_empid && p.mpag_centro == doc.cma_centro && p.mpag_codtd == doc.cma_codtd && p.mpag_numero == doc.cma_numero);
                    Assert.Equal(mpId, paid.mpag_mpid);
                    Assert.Equal(total, paid.mpag_valor);
                    var left = new System.Data.Entity.Core.Objects.ObjectParameter("ValorTotalEmDivida", typeof(decimal));
                    // The debt procedure, asked about this month and this enrolment, must now
                    // return no rows.
                    Assert.Empty(db.spo_selectDividasIndividuo(true, ind.ind_id, start, start, null, null, ins.ins_id, true, false, null, false, left).ToList());
                    // `issued` runs while this context is open, after every settlement check has
                    // passed.
                    issued?.Invoke(doc);
                }
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Raw deletes run child tables first, so document payments and lines go before
                    // documents, and ticket identifiers and enrolment schedules go before
                    // enrolments. Each is filtered by the member's id.
                    foreach (var sql in new[]
                    {
                        "DELETE FROM dbo.spodocumentos_mpag p USING dbo.spodocumentos_master m WHERE m.cma_indid = @p0 AND p.mpag_empid = m.cma_empid AND p.mpag_centro = m.cma_centro AND p.mpag_codtd = m.cma_codtd AND p.mpag_numero = m.cma_numero",
                        "DELETE FROM dbo.spodocumentos_detalhe d USING dbo.spodocumentos_master m WHERE m.cma_indid = @p0 AND d.cde_empid = m.cma_empid AND d.cde_centro = m.cma_centro AND d.cde_codtd = m.cma_codtd AND d.cde_numero = m.cma_numero",
                        "DELETE FROM dbo.spodocumentos_master WHERE cma_indid = @p0",
                        "DELETE FROM dbo.spoutilizacaolivre WHERE ul_indid = @p0",
                        "DELETE FROM dbo.bilidentificadores b USING dbo.spoinscricoes i WHERE i.ins_indid = @p0 AND b.bid_insid = i.ins_id",
                        "DELETE FROM dbo.spoinshorarios h USING dbo.spoinscricoes i WHERE i.ins_indid = @p0 AND h.inh_insid = i.ins_id",
                        "DELETE FROM dbo.spoinscricoes WHERE ins_indid = @p0",
                    })
                        db.Database.ExecuteSqlCommand(sql, ind.ind_id);
                    // `ccm` stays null if the cart was never found, and then there is no cart to
                    // remove.
                    var master = ccm == null ? null : db.portalcarrinhocompras_master.Find(ccm);
                    if (master != null)
                    {
                        var detail = master.spoPagServEmissoesDetalhes;
                        // Removes the cart's lines, the cart, and then its payment detail when one
                        // was created.
                        db.portalcarrinhocompras.RemoveRange(master.portalcarrinhocompras);
                        db.portalcarrinhocompras_master.Remove(master);
                        if (detail != null) db.spoPagServEmissoesDetalhes.Remove(detail);
                    }
                    // Finally removes the seeded fee, centre link, project, user and member.
                    db.spotaxas.Remove(db.spotaxas.Find(tax.tax_id));
                    db.spocenproj.Remove(db.spocenproj.Find(cpr.cpr_id));
                    db.spoprojectos.Remove(db.spoprojectos.Find(pro.pro_id));
                    db.Users.Remove(db.Users.Find(user.Id));
                    db.spoindividuos.Remove(db.spoindividuos.Find(ind.ind_id));
                    db.SaveChanges();
                }
            }
        }
    }
}
