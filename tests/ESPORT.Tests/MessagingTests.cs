/*
 * Checks that outgoing messages are built correctly, both in isolation and end to end through the
 * web host. The first two tests call MessageComposer.Compose directly. Each end-to-end test
 * follows the same pattern: it starts the messaging service process, seeds database rows under
 * fresh Guids, posts to one or more routes, and then reads back what the service received through
 * the Sent helper. A finally block always kills that process and deletes the seeded rows, so the
 * shared database holds nothing from the test whether it passes or fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ESPORT.COM;
using ESPORT.DataModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ESPORT.Tests
{
    /// <summary>
    /// Instances share the WebHost fixture of the "web" collection, which xUnit passes into the
    /// constructor.
    /// </summary>
    [Collection("web")]
    public class MessagingTests
    {
        private readonly WebHost host;

        public MessagingTests(WebHost host)
        {
            this.host = host;
        }

        [Fact]
        public void ComposeFillsTheLayoutMarkersAndAppendsWhatHasNone()
        {
            // ##ASSINATURA## has no entry in the fields, so its text comes from the third argument
            // to Compose.
            var layout = "<p>Olá ##NOME##, a sua inscrição em ##ATIVIDADE## está ativa.</p>##ASSINATURA##";
            var fields = new Dictionary<string, string> { { "##NOME##", "Ana Silva" }, { "##ATIVIDADE##", "Natação" }, { "##CLUBE##", "Clube Azul" } };

            // Going by the expected string, the third argument takes the place of ##ASSINATURA##,
            // and its own ##CLUBE## marker is filled from the same fields. The last argument has
            // no marker in the layout, so it is appended after "<br />". The ##CLUBE## entry is
            // used only through that third argument.
            var body = MessageComposer.Compose(layout, fields, "<i>##CLUBE##</i>", null, "Aviso legal");

            Assert.Equal("<p>Olá Ana Silva, a sua inscrição em Natação está ativa.</p><i>Clube Azul</i><br />Aviso legal", body);
        }

        [Fact]
        public void ComposeEmptiesAMarkerWhoseTextIsMissing()
        {
            // With null fields and a whitespace-only last argument, ##UNSUBSCRIBE## is replaced by
            // nothing and nothing is appended, so "a ##UNSUBSCRIBE##b" becomes "a b".
            Assert.Equal("a b", MessageComposer.Compose("a ##UNSUBSCRIBE##b", null, null, null, "  "));
        }

        // The layouts sent by fixed id ship with the settings rows, so on a fresh start each route sends its
        // message, as the messaging service stand-in receives it (EsID, To, Body), to the recipients given here.
        private IEnumerable<string> Sent(Func<string> sent, params string[] to) =>
            JArray.Parse(sent()).Where(m => to.Contains((string)m["To"])).Select(m => m["EsID"] + " " + m["To"] + " " + m["Body"]);

        /// <summary>
        /// Random.Next excludes its upper bound, so this yields a nine-digit number from 911000000
        /// to 919999998. A different number per test keeps each test's SMS apart from the others.
        /// </summary>
        private static string NewPhone() => "91" + new Random().Next(1000000, 9999999);

        // register/sendcode: the registration code by e-mail and SMS (1900); register/update: the first login (0).
        [Fact]
        public void The_registration_code_and_the_first_login_reach_the_messaging_service_with_the_markers_filled()
        {
            // MessagingService returns a function that reads every message received so far as a
            // JSON array, and hands back the process it started. That process can be null, which
            // is why finally checks it before killing it.
            Func<string> sent = WebServiceTests.MessagingService(out Process ecom);
            var indId = Guid.NewGuid();
            string mail = "registo." + indId.ToString("N") + "@example.org", phone = NewPhone();
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Ines Mota", ind_email = mail, ind_telemovel1 = phone, ind_dtinsert = DateTime.Now });
                // The user row shares the individual's id as its key and holds the registration
                // code that the assertions read back.
                db.spoindusers.Add(new spoindusers { inu_indid = indId });
                db.SaveChanges();
            }
            try
            {
                // Both calls answer the JSON text "true" with status 200, and each sends through
                // the service before it returns. This is why the messages can be read straight
                // after the calls.
                Assert.Equal((200, "true"), host.Post("register/sendcode?url=https://portal.example.org/registo&l=pt",
                    "{\"IndId\":\"" + indId + "\",\"State\":13,\"Email\":\"" + mail + "\",\"Phone\":\"" + phone + "\"}"));
                Assert.Equal((200, "true"), host.Post("register/update",
                    "{\"IndId\":\"" + indId + "\",\"URL\":\"https://portal.example.org/entrar\",\"ResetPassURL\":\"https://portal.example.org/repor\",\"Language\":\"pt\"}"));
                string code;
                // The code is generated by the server, so it is read back from the user row rather
                // than predicted; the expected e-mail and SMS bodies embed it.
                using (var db = EFLoader.LoadInstance())
                    code = db.spoindusers.Find(indId).inu_passwdreg;
                // The order matters: Sent keeps the service's receiving order, so e-mail then SMS
                // for the code comes before the login e-mail.
                Assert.Equal(new[]
                {
                    "1900 " + mail + " <p>Ola Ines Mota, o seu codigo de registo e " + code + ". Continue em https://portal.example.org/registo.</p>",
                    "1900 " + phone + " O seu codigo de registo e " + code + ".",
                    "0 " + mail + " <p>Ola Ines Mota, o seu registo esta concluido. Entre em https://portal.example.org/entrar ou defina a palavra-passe em https://portal.example.org/repor.</p>",
                }, Sent(sent, mail, phone));
            }
            finally
            {
                if (ecom != null) { ecom.Kill(); ecom.Dispose(); }
                using (var db = EFLoader.LoadInstance())
                {
                    // The user row goes first, ahead of the individual it is keyed by.
                    db.spoindusers.Remove(db.spoindusers.Find(indId));
                    db.spoindividuos.Remove(db.spoindividuos.Find(indId));
                    db.SaveChanges();
                }
            }
        }

        // manageprospect/create: a new prospect's welcome (9011); an address that is a member's answers as the member's (9013).
        [Fact]
        public void A_prospect_created_and_a_member_asking_as_one_reach_the_messaging_service_with_the_markers_filled()
        {
            Func<string> sent = WebServiceTests.MessagingService(out Process ecom);
            var indId = Guid.NewGuid();
            string mail = "socio." + indId.ToString("N") + "@example.org", prospect = "prospect." + indId.ToString("N") + "@example.org";
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Joao Reis", ind_email = mail, ind_dtinsert = DateTime.Now });
                db.SaveChanges();
            }
            try
            {
                // The prospect's address is posted first and the member's second. The expected
                // list below follows that order, with each reply checked on its own.
                foreach (var email in new[] { prospect, mail })
                {
                    var answer = host.Post("manageprospect/create", "{\"prp_email\":\"" + email + "\",\"prp_nome\":\"Rita Prospect\",\"URL\":\"https://portal.example.org/saber\",\"Language\":\"pt\"}");
                    Assert.True(answer.Status == 200, answer.Body);
                    // Both cases must report success and a sent message. The member's address gets
                    // a different layout, not a failure.
                    var form = WebHost.Read<ESPORT.Contracts.ProspectForm>(answer.Body);
                    Assert.True(form.IsSucceded && form.MessageSent);
                }
                Assert.Equal(new[]
                {
                    "9011 " + prospect + " <p>Ola Rita Prospect, obrigado pelo seu interesse. Saiba mais em https://portal.example.org/saber.</p>",
                    "9013 " + mail + " <p>Ola Joao Reis, o seu e-mail ja pertence a um socio. Entre em https://portal.example.org/saber.</p>",
                }, Sent(sent, prospect, mail));
            }
            finally
            {
                if (ecom != null) { ecom.Kill(); ecom.Dispose(); }
                using (var db = EFLoader.LoadInstance())
                {
                    // Only prospect rows with the fresh prospect address are removed, along with
                    // the seeded member.
                    db.spoprospectind.RemoveRange(db.spoprospectind.Where(p => p.prp_email == prospect));
                    db.spoindividuos.Remove(db.spoindividuos.Find(indId));
                    db.SaveChanges();
                }
            }
        }

        // checkin/createcheckin and checkin/deletecheckin: a member's booking for tomorrow confirmed (9061 e-mail, 9062 SMS)
        // and cancelled by the member (9063, 9064).
        [Fact]
        public void A_check_in_booked_and_cancelled_reaches_the_messaging_service_with_the_markers_filled()
        {
            Func<string> sent = WebServiceTests.MessagingService(out Process ecom);
            var day = DateTime.Today.AddDays(1);
            // The centre code is "T" plus eight hex digits of a new Guid, so it does not collide
            // with existing centres or earlier runs.
            string centre = "T" + Guid.NewGuid().ToString("N").Substring(0, 8), phone = NewPhone();
            var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Sara Neves", ind_telemovel1 = phone, ind_dtinsert = DateTime.Now };
            ind.ind_email = "checkin." + ind.ind_id.ToString("N") + "@example.org";
            var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M", tax_preco = 25m };
            var proj = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Pilates" };
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = centre, cpr_proid = proj.pro_id, cpr_status = true };
            var hom = new spohorarios_master { hom_id = Guid.NewGuid(), hom_cenid = centre, hom_cprid = cpr.cpr_id, hom_thorid = 3000, hom_status = true, hom_maxinsc = 10, hom_descricao = "Aula" };
            // The schedule day is DayOfWeek plus one, so Sunday (0) is stored as 1 and Saturday
            // (6) as 7. The detail row therefore falls on tomorrow's weekday.
            var hod = new spohorarios_detalhe { hod_id = Guid.NewGuid(), hod_homid = hom.hom_id, hod_diasemana = (short)((int)day.DayOfWeek + 1), hod_horaini = "18:00", hod_horafim = "19:00", hod_lotcheckin = 10, hod_status = true };
            // The enrolment starts a month before the booked day, so it is already running when
            // the check-in is made.
            var ins = new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_cprid = cpr.cpr_id, ins_status = true, ins_inicio = day.AddMonths(-1), ins_preco = 25m, ins_quant = 1m };
            var card = new spocartoes { car_indid = ind.ind_id, car_numero = 3201, car_tipo = "U", car_status = true };
            using (var db = EFLoader.LoadInstance())
            {
                db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro" });
                db.spoindividuos.Add(ind);
                db.spotaxas.Add(tax);
                db.spoprojectos.Add(proj);
                db.spocenproj.Add(cpr);
                db.spohorarios_master.Add(hom);
                db.spohorarios_detalhe.Add(hod);
                db.spoinscricoes.Add(ins);
                db.spocartoes.Add(card);
                db.SaveChanges();
            }
            try
            {
                // The date is sent in the sortable "s" format, without a time zone; 18:00–19:00
                // comes from the schedule detail.
                var booked = host.Post("checkin/createcheckin/" + ind.ind_id, "{\"CenterId\":\"" + centre + "\",\"ScheduleId\":\"" + hod.hod_id + "\",\"Date\":\"" + day.ToString("s") + "\",\"Language\":\"pt\"}");
                Assert.True(booked.Status == 200, booked.Body);
                Guid movId;
                // Single requires that booking created exactly one movement row for this member.
                // Its id is what deletecheckin cancels.
                using (var db = EFLoader.LoadInstance())
                    movId = db.spomovime.Single(m => m.mov_indid == ind.ind_id).mov_id;
                var cancelled = host.Post("checkin/deletecheckin/" + ind.ind_id, "{\"CenterId\":\"" + centre + "\",\"CheckinId\":\"" + movId + "\",\"Language\":\"pt\"}");
                Assert.True(cancelled.Status == 200, cancelled.Body);

                // This text is shared by all four expected bodies: project name, the day as
                // dd/MM/yyyy, then the schedule's start and end times.
                string when = "Pilates a " + day.ToString("dd/MM/yyyy") + " das 18:00 as 19:00";
                Assert.Equal(new[]
                {
                    "9061 " + ind.ind_email + " <p>Ola Sara Neves, a sua marcacao em " + when + " esta confirmada.</p>",
                    "9062 " + phone + " Marcacao confirmada: " + when + ".",
                    "9063 " + ind.ind_email + " <p>Ola Sara Neves, a sua marcacao em " + when + " foi cancelada.</p>",
                    "9064 " + phone + " Marcacao cancelada: " + when + ".",
                }, Sent(sent, ind.ind_email, phone));
            }
            finally
            {
                if (ecom != null) { ecom.Kill(); ecom.Dispose(); }
                using (var db = EFLoader.LoadInstance())
                {
                    // Rows are removed child-first, in the reverse order of their creation, down
                    // to the centre.
                    db.spomovime.RemoveRange(db.spomovime.Where(m => m.mov_indid == ind.ind_id));
                    db.spocartoes.RemoveRange(db.spocartoes.Where(c => c.car_indid == ind.ind_id));
                    db.spoinscricoes.Remove(db.spoinscricoes.Find(ins.ins_id));
                    db.spohorarios_detalhe.Remove(db.spohorarios_detalhe.Find(hod.hod_id));
                    db.spohorarios_master.Remove(db.spohorarios_master.Find(hom.hom_id));
                    db.spocenproj.Remove(db.spocenproj.Find(cpr.cpr_id));
                    db.spoprojectos.Remove(db.spoprojectos.Find(proj.pro_id));
                    db.spotaxas.Remove(db.spotaxas.Find(tax.tax_id));
                    db.spoindividuos.Remove(db.spoindividuos.Find(ind.ind_id));
                    db.spocentros.Remove(db.spocentros.Find(centre));
                    db.SaveChanges();
                }
            }
        }

        // GDPR. users/getuserjsondataasync answers a member's data; users/exportdataasync e-mails the member the
        // XML export (layout 2, attachment Exportacao.xml); users/anonimizeasync leaves the member ANONIMO, anonymity 2, its
        // earlier log rows unlinked and a log row of its own.
        [Fact]
        public void A_members_data_is_answered_exported_by_e_mail_and_anonymised_with_its_log_row()
        {
            Func<string> sent = WebServiceTests.MessagingService(out Process ecom);
            var indId = Guid.NewGuid();
            string mail = "rgpd." + indId.ToString("N") + "@example.org", phone = NewPhone(), person = indId.ToString();
            // This log row exists before anonymisation, so the test can check that older rows lose
            // their link to the member.
            var earlier = new Log { Timestamp = DateTime.Now, PersonID = person, Message = "Antes" };
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Vera Lima", ind_email = mail, ind_telemovel1 = phone, ind_morada1 = "Rua Azul 5", ind_ncont = "123456789", ind_dtinsert = DateTime.Now });
                db.Users.Add(new Users { Id = Guid.NewGuid().ToString(), UserName = mail, Email = mail, PhoneNumber = phone, IndId = indId, Status = true });
                db.SaveChanges();
            }
            // Audit logs live in a separate AuditDataModel context, so they are seeded and saved
            // apart from the main database.
            using (var audit = new AuditDataModel())
            {
                audit.Logs.Add(earlier);
                audit.SaveChanges();
            }
            try
            {
                var data = host.Post("users/getuserjsondataasync", "{\"indId\":\"" + indId + "\"}");
                Assert.True(data.Status == 200, data.Body);
                // The reply body is a JSON string that itself holds the member's JSON, so it is
                // read as a string first and then parsed.
                var json = JObject.Parse(WebHost.Read<string>(data.Body));
                Assert.Equal(new[] { mail, phone, "Rua Azul 5", "123456789", "Vera Lima" },
                    new[] { "Email", "PhoneNumber", "Address", "VatNumber", "FullName" }.Select(k => (string)json[k]));

                Assert.Equal((200, "true"), host.Post("users/exportdataasync", "{\"indId\":\"" + indId + "\",\"email\":\"" + mail + "\",\"language\":\"pt\"}"));
                // Single requires the export to have sent exactly one message to this address.
                var message = JArray.Parse(sent()).Single(m => (string)m["To"] == mail);
                Assert.Equal("2 <p>Ola Vera Lima, segue em anexo a exportacao dos seus dados.</p>", message["EsID"] + " " + message["Body"]);
                var attachment = (JObject)((JArray)message["WebAttachments"]).Single();
                Assert.Equal("Exportacao.xml", (string)attachment["Name"]);
                // The attachment travels as Base64 of UTF-8 XML; the member's name sits under the
                // root's DADOS element.
                var xml = System.Xml.Linq.XElement.Parse(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)attachment["AttachmentBase64"])));
                Assert.Equal("Vera Lima", (string)xml.Element("DADOS").Element("ind_nome"));

                Assert.Equal((200, "true"), host.Post("users/anonimizeasync", "{\"indId\":\"" + indId + "\",\"cultureName\":\"pt\"}"));
                using (var db = EFLoader.LoadInstance())
                {
                    var ind = db.spoindividuos.Find(indId);
                    // After anonymising, the name is ANONIMO, the anonymity flag is 2 and the
                    // e-mail is cleared.
                    Assert.Equal(("ANONIMO", (int?)2, (string)null), (ind.ind_nome, ind.ind_anonimo, ind.ind_email));
                }
                using (var audit = new AuditDataModel())
                {
                    // The earlier row keeps existing but its PersonID is overwritten with this
                    // spaced text. The lookup that follows, by the member's id, therefore finds
                    // only the new ANONYMIZE row.
                    Assert.Equal(" A N O N I M I Z A D O ", audit.Logs.Find(earlier.LogId).PersonID);
                    var log = audit.Logs.Single(l => l.PersonID == person);
                    Assert.Equal(("ANONYMIZE", "INDIVIDUALS", "IND_ID:" + indId), (log.Operation, log.Category, log.ActualData));
                }
            }
            finally
            {
                if (ecom != null) { ecom.Kill(); ecom.Dispose(); }
                using (var audit = new AuditDataModel())
                {
                    // The earlier row no longer carries the member's id after anonymising, so it
                    // is matched by its LogId as well.
                    audit.Logs.RemoveRange(audit.Logs.Where(l => l.PersonID == person || l.LogId == earlier.LogId));
                    audit.SaveChanges();
                }
                using (var db = EFLoader.LoadInstance())
                {
                    // Identity users pointing at the individual are removed before the individual.
                    db.Users.RemoveRange(db.Users.Where(u => u.IndId == indId));
                    db.spoindividuos.Remove(db.spoindividuos.Find(indId));
                    db.SaveChanges();
                }
            }
        }
    }
}
