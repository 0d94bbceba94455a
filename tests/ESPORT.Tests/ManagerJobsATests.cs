using System;
using System.Drawing;
using System.IO;
using System.Linq;
using ESPORT.DataModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ESPORT.Tests
{
    // The managers written for the facades (indicators, QR codes, service and member schedules, access-control
    // movements, PAR-Q, newsletter, package changes), each run through the running host as callers reach it, against
    // rows the test writes under fresh ids and removes afterwards.
    [Collection("web")]
    public class ManagerJobsATests : IClassFixture<PaymentGateways>
    {
        /// <summary>
        /// The host shared by the "web" collection, supplied to the constructor by xUnit.
        /// </summary>
        private readonly WebHost host;

        // The gateway stand-in serves the MB WAY mandates (started here when it is not already running).
        public ManagerJobsATests(WebHost host, PaymentGateways gateways)
        {
            this.host = host;
        }

        /// <summary>
        /// Posts to the given host, or to the shared one when none is given, and fails with route,
        /// status and body unless the status is 200. The JToken it returns may be an object, an
        /// array or a plain string.
        /// </summary>
        private JToken Ok(string route, string json, WebHost through = null)
        {
            var answer = (through ?? host).Post(route, json);
            Assert.True(answer.Status == 200, route + ": " + answer.Status + " " + answer.Body);
            return JToken.Parse(answer.Body);
        }

        /// <summary>
        /// "T" plus eight hex digits, nine characters, used for centres, card keys and codes that
        /// must not clash with existing rows.
        /// </summary>
        private static string NewCode() => "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Loads the matching rows and marks them deleted. Nothing reaches the database until the
        /// caller's SaveChanges, so one save removes several tables in the order queued.
        /// </summary>
        private static void Remove<T>(ESDataModel db, System.Linq.Expressions.Expression<Func<T, bool>> which) where T : class
        {
            db.Set<T>().RemoveRange(db.Set<T>().Where(which));
        }

        [Fact]
        public void Indicators_answer_the_latest_reading_of_each_active_indicator_of_the_centre()
        {
            string centre = NewCode();
            using (var db = EFLoader.LoadInstance())
            {
                // An active indicator of type 1 with unit and limits; the answer is expected to
                // echo them.
                var chlorine = new manindicador { mid_tipo = 1, mid_status = true, mid_cenid = centre, mid_unidmed = "mg/l", mid_minimo = 1m, mid_maximo = 3m };
                db.manindicador.Add(chlorine);
                // An inactive indicator at the same centre. Single below only passes if it is left
                // out.
                db.manindicador.Add(new manindicador { mid_tipo = 2, mid_status = false, mid_cenid = centre });
                // Saved first so that the identity mid_id exists before the readings refer to it.
                db.SaveChanges();
                db.manregisto.Add(new manregisto { mre_midid = chlorine.mid_id, mre_datahora = DateTime.Now.AddHours(-2), mre_valor = 1.2m });
                // The later of the two readings, one hour ago against two, so 1.7 and not 1.2 is
                // the latest.
                db.manregisto.Add(new manregisto { mre_midid = chlorine.mid_id, mre_datahora = DateTime.Now.AddHours(-1), mre_valor = 1.7m });
                db.SaveChanges();
            }
            try
            {
                var reading = ((JArray)Ok("indicators/read", "{\"CenterId\":\"" + centre + "\"}")).Single();
                Assert.Equal(1, (int)reading["IndType"]);
                Assert.Equal(1.7m, (decimal)reading["Value"]);
                Assert.Equal("mg/l", (string)reading["Unit"]);
                Assert.Equal(3m, (decimal)reading["MaxValue"]);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Indicator ids are fetched first because readings point at indicators and
                    // carry no centre. Readings are removed before their indicators.
                    var ids = db.manindicador.Where(i => i.mid_cenid == centre).Select(i => i.mid_id).ToList();
                    Remove<manregisto>(db, r => ids.Contains(r.mre_midid.Value));
                    Remove<manindicador>(db, i => i.mid_cenid == centre);
                    db.SaveChanges();
                }
            }
        }

        [Fact]
        public void A_QR_code_is_drawn_for_the_value_given()
        {
            // A random path, so the decoded text can only match if this exact value was drawn.
            string value = "https://portal.example.org/checkin/" + Guid.NewGuid().ToString("N");
            // The answer is a JSON string holding the image bytes in base64.
            string base64 = (string)Ok("qrcode/create", "{\"Value\":\"" + value + "\",\"PixelPerModule\":6}");
            using (var image = new Bitmap(new MemoryStream(Convert.FromBase64String(base64))))
            {
                // Decode returns null when no code is found, which NotNull reports before the text
                // is compared.
                var read = new ZXing.BarcodeReader().Decode(image);
                Assert.NotNull(read);
                Assert.Equal(value, read.Text);
            }
        }

        [Fact]
        public void Service_schedules_of_a_centre_answer_each_fee_with_its_sessions_in_the_week()
        {
            string centre = NewCode();
            // Fixed ids let cleanup remove exactly these rows.
            Guid proId = Guid.NewGuid(), cprId = Guid.NewGuid(), taxId = Guid.NewGuid(), homId = Guid.NewGuid(), hodId = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                db.spoprojectos.Add(new spoprojectos { pro_id = proId, pro_nome = "Personal training", pro_tipo = "S", pro_status = true });
                db.spocenproj.Add(new spocenproj { cpr_id = cprId, cpr_cenid = centre, cpr_proid = proId, cpr_status = true });
                db.spotaxas.Add(new spotaxas { tax_id = taxId, tax_cprid = cprId, tax_descricao = "Sessao PT", tax_preco = 25m, tax_tipo = "S", tax_unidmed = "S" });
                // A schedule valid for all of 2024, so May 2024 falls inside it.
                db.spohorarios_master.Add(new spohorarios_master { hom_id = homId, hom_status = true, hom_cenid = centre, hom_taxid = taxId,
                    hom_inicio = new DateTime(2024, 1, 1), hom_termino = new DateTime(2024, 12, 31) });
                // Wednesday (day 4 counting Sunday as 1), 18:00 to 19:00.
                db.spohorarios_detalhe.Add(new spohorarios_detalhe { hod_id = hodId, hod_homid = homId, hod_status = true, hod_diasemana = 4,
                    hod_dataini = new DateTime(2024, 1, 1), hod_datafim = new DateTime(2024, 12, 31), hod_horaini = "18:00", hod_horafim = "19:00" });
                // With Sunday as 1, Monday is 2 and Wednesday 4.
                db.SaveChanges();
            }
            try
            {
                // 2024-05-10 is a Friday. The Wednesday of that week is 2024-05-08, the FromDate
                // expected below.
                var service = ((JArray)Ok("services/getserviceschedules", "{\"CenterId\":\"" + centre + "\",\"Date\":\"2024-05-10T00:00:00\"}")).Single();
                Assert.Equal(taxId, (Guid)service["Tax"]["Id"]);
                Assert.Equal("Sessao PT", (string)service["Tax"]["Description"]);
                var session = ((JArray)service["Schedules"]).Single();
                Assert.Equal(hodId, (Guid)session["Id"]);
                Assert.Equal("18:00", (string)session["FromHour"]);
                // Only the date part is compared, through ReadDate.
                Assert.Equal(new DateTime(2024, 5, 8), ReadDate(session["FromDate"]));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    Remove<spohorarios_detalhe>(db, d => d.hod_id == hodId);
                    Remove<spohorarios_master>(db, m => m.hom_id == homId);
                    Remove<spotaxas>(db, t => t.tax_id == taxId);
                    Remove<spocenproj>(db, c => c.cpr_id == cprId);
                    Remove<spoprojectos>(db, p => p.pro_id == proId);
                    db.SaveChanges();
                }
            }
        }

        [Fact]
        public void A_member_schedule_answers_the_classes_of_the_member_enrolments()
        {
            string centre = NewCode();
            Guid indId = Guid.NewGuid(), insId = Guid.NewGuid(), inhId = Guid.NewGuid(), homId = Guid.NewGuid(), hodId = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio Horario", ind_dtinsert = DateTime.Now });
                // An enrolment of the member with no fee, linked to the class only through
                // spoinshorarios.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = insId, ins_indid = indId, ins_status = true, ins_inicio = new DateTime(2024, 1, 1), ins_preco = 30m, ins_quant = 1m });
                db.spohorarios_master.Add(new spohorarios_master { hom_id = homId, hom_status = true, hom_cenid = centre, hom_descricao = "Hidroginastica",
                    hom_inicio = new DateTime(2024, 1, 1), hom_termino = new DateTime(2024, 12, 31), hom_maxinsc = 12 });
                // Day 2 is Monday, so for 2024-05-10 the session's date is Monday 2024-05-06.
                db.spohorarios_detalhe.Add(new spohorarios_detalhe { hod_id = hodId, hod_homid = homId, hod_status = true, hod_diasemana = 2,
                    hod_dataini = new DateTime(2024, 1, 1), hod_datafim = new DateTime(2024, 12, 31), hod_horaini = "09:00", hod_horafim = "09:45" });
                // The link between enrolment and class; its id comes back as InshId.
                db.spoinshorarios.Add(new spoinshorarios { inh_id = inhId, inh_insid = insId, inh_homid = homId });
                db.SaveChanges();
            }
            try
            {
                var schedule = ((JArray)Ok("user/getuserschedule/" + indId, "{\"Date\":\"2024-05-10T00:00:00\"}")).Single();
                Assert.Equal(homId, (Guid)schedule["Id"]);
                Assert.Equal(inhId, (Guid)schedule["InshId"]);
                Assert.Equal("Hidroginastica", (string)schedule["Description"]);
                var session = ((JArray)schedule["ScheduleDetail"]).Single();
                Assert.Equal("09:00", (string)session["FromHour"]);
                Assert.Equal(new DateTime(2024, 5, 6), ReadDate(session["FromDate"]));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The link row goes first, then the session, class, enrolment and member.
                    Remove<spoinshorarios>(db, c => c.inh_id == inhId);
                    Remove<spohorarios_detalhe>(db, d => d.hod_id == hodId);
                    Remove<spohorarios_master>(db, m => m.hom_id == homId);
                    Remove<spoinscricoes>(db, i => i.ins_id == insId);
                    Remove<spoindividuos>(db, i => i.ind_id == indId);
                    db.SaveChanges();
                }
            }
        }

        // The answer's dates ("\/Date(ms+zone)\/") are read as dates by the JSON parser.
        private static DateTime ReadDate(JToken token) => ((DateTime)token).Date;

        /// <summary>
        /// Queues a member and an active card of type "U" with a fresh key and a visible number of
        /// 4711. Nothing is saved: the caller's SaveChanges writes both. The key is what routes
        /// identify the card by.
        /// </summary>
        private (Guid IndId, string Key) NewCardHolder(ESDataModel db, string name)
        {
            var indId = Guid.NewGuid();
            string key = NewCode();
            db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = name, ind_dtinsert = DateTime.Now });
            db.spocartoes.Add(new spocartoes { car_indid = indId, car_chave = key, car_tipo = "U", car_status = true, car_visnum = 4711 });
            return (indId, key);
        }

        /// <summary>
        /// Movements go before the card and the member they refer to, in one save on a context of
        /// its own.
        /// </summary>
        private void RemoveCardHolder(Guid indId)
        {
            using (var db = EFLoader.LoadInstance())
            {
                Remove<spomovime>(db, m => m.mov_indid == indId);
                Remove<spocartoes>(db, c => c.car_indid == indId);
                Remove<spoindividuos>(db, i => i.ind_id == indId);
                db.SaveChanges();
            }
        }

        [Fact]
        public void An_access_movement_by_card_is_recorded_read_back_listed_changed_and_cancelled()
        {
            string centre = NewCode();
            (Guid IndId, string Key) holder;
            using (var db = EFLoader.LoadInstance())
            {
                holder = NewCardHolder(db, "Ana Entrada");
                db.SaveChanges();
            }
            try
            {
                // Identifies the member only by card key, entering "E" at the fresh centre at a
                // fixed time.
                var created = Ok("accesscontrolmovement/create", "{\"Parameters\":{\"Identifier\":\"" + holder.Key + "\",\"CenterId\":\"" + centre
                    + "\",\"MovementWay\":\"E\",\"MovementDate\":\"2024-05-06 10:15:00\"}}");
                Guid movId = (Guid)created["MovementId"];
                // The member is resolved from the card key.
                Assert.Equal(holder.IndId, (Guid)created["IndividualId"]);

                var read = Ok("accesscontrolmovement/read/" + movId, "{}");
                Assert.Equal("Ana Entrada", (string)read["Name"]);
                Assert.Equal("E", (string)read["MovementWay"]);
                Assert.Equal("OK", (string)read["Status"]);
                // The movement time comes back as the same "yyyy-MM-dd HH:mm:ss" text it was sent
                // as.
                Assert.Equal("2024-05-06 10:15:00", (string)read["Date"]);

                var listed = (JArray)Ok("accesscontrolmovement/getaccesscontrolmovements", "{\"UserId\":\"" + holder.IndId + "\",\"CenterId\":\"" + centre + "\"}");
                // Exactly this one movement for the member at this centre.
                Assert.Equal(new[] { movId }, listed.Select(m => (Guid)m["MovementId"]));

                Assert.Equal("NOK", (string)Ok("accesscontrolmovement/update/" + movId, "{\"NewMovementStatus\":\"NOK\"}")["Status"]);
                // Deleting with a reason is checked through the stored row. It stays, with
                // mov_status false, the NOK status set by the update, and the reason.
                Ok("accesscontrolmovement/delete/" + movId, "{\"Motivation\":\"Entrada repetida\"}");
                using (var db = EFLoader.LoadInstance())
                {
                    var mov = db.spomovime.Single(m => m.mov_id == movId);
                    Assert.Equal(false, mov.mov_status);
                    Assert.Equal("NOK", mov.mov_dmsgcod);
                    Assert.Equal("Entrada repetida", mov.mov_motivo);
                }

                // An unknown movement id answers 404.
                Assert.Equal(404, host.Post("accesscontrolmovement/read/" + Guid.NewGuid(), "{}").Status);
            }
            finally
            {
                RemoveCardHolder(holder.IndId);
            }
        }

        [Fact]
        public void A_refused_access_is_explained_by_its_device_message_and_an_unknown_card_is_refused()
        {
            string code = NewCode();
            (Guid IndId, string Key) holder;
            int messageId;
            using (var db = EFLoader.LoadInstance())
            {
                holder = NewCardHolder(db, "Rui Recusado");
                // A device message whose code is the fresh code, used as the status of the manual
                // movement below.
                var message = new spodispositivosmensagens { dmsg_cod = code, dmsg_mensagem = "Mensalidade em atraso" };
                db.spodispositivosmensagens.Add(message);
                // Saved so that the identity dmsg_id is known for cleanup.
                db.SaveChanges();
                messageId = message.dmsg_id;
            }
            try
            {
                // A manual movement for the member with the message code as status; the stored row
                // must be flagged manual.
                var manual = Ok("accesscontrolmovement/setaccesscontrolmanualmovement", "{\"Parameters\":{\"UserId\":\"" + holder.IndId + "\",\"Status\":\"" + code + "\"}}");
                using (var db = EFLoader.LoadInstance())
                    Assert.Equal(true, db.spomovime.Find((Guid)manual["MovementId"]).mov_manual);

                // Looks up by card key. The answer carries the member's name, the card's visible
                // number 4711 as text, and the text of the message whose code the movement holds.
                var answer = Ok("accesscontrolmovement/getaccesscontrolproblemresolution", "{\"Id\":\"" + holder.Key + "\"}");
                Assert.False((bool)answer["Error"]);
                Assert.Equal("Rui Recusado", (string)answer["Name"]);
                Assert.Equal("4711", (string)answer["CardNumber"]);
                Assert.Equal("Mensalidade em atraso", (string)answer["Message"]);

                // An unknown key still answers 200, with Error set to true.
                Assert.True((bool)Ok("accesscontrolmovement/getaccesscontrolproblemresolution", "{\"Id\":\"" + NewCode() + "\"}")["Error"]);
                // Creating a movement for an unknown card answers 417.
                Assert.Equal(417, host.Post("accesscontrolmovement/create", "{\"Parameters\":{\"Identifier\":\"" + NewCode() + "\"}}").Status);
            }
            finally
            {
                RemoveCardHolder(holder.IndId);
                using (var db = EFLoader.LoadInstance())
                {
                    Remove<spodispositivosmensagens>(db, m => m.dmsg_id == messageId);
                    db.SaveChanges();
                }
            }
        }

        [Fact]
        public void A_PARQ_questionnaire_is_saved_with_the_member_answers_and_answered_again_in_place()
        {
            var indId = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio ParQ", ind_dtinsert = DateTime.Now });
                db.SaveChanges();
            }
            try
            {
                // Answered twice: the second answers replace the first in the member's one questionnaire.
                Ok("parq/update/" + indId, "{\"ParQ\":[false,true,false,false,false,false,false]}");
                // The second set of answers is sent, and its Success flag must be true.
                Assert.True((bool)Ok("parq/update/" + indId, "{\"ParQ\":[true,false,false,false,false,true,false]}")["Success"]);
                using (var db = EFLoader.LoadInstance())
                {
                    var parq = db.spoPARQ.Single(p => p.parq_indid == indId);
                    // The seven answers map in order to cardio, chest pain with effort, chest pain
                    // without, balance, bones, pressure and other. Single also proves no second
                    // questionnaire was added.
                    Assert.Equal(new bool?[] { true, false, false, false, false, true, false },
                        new[] { parq.parq_cardio, parq.parq_peitocom, parq.parq_peitosem, parq.parq_equilibrio, parq.parq_ossos, parq.parq_pressao, parq.parq_outra });
                }
                // An unknown member with no answers answers 417.
                Assert.Equal(417, host.Post("parq/update/" + Guid.NewGuid(), "{\"ParQ\":[]}").Status);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    Remove<spoPARQ>(db, p => p.parq_indid == indId);
                    Remove<spoindividuos>(db, i => i.ind_id == indId);
                    db.SaveChanges();
                }
            }
        }

        [Fact]
        public void A_newsletter_address_is_listed_once()
        {
            // A unique address per run, so the first add always finds it unlisted.
            string mail = "news." + Guid.NewGuid().ToString("N") + "@example.org";
            try
            {
                // The address travels in the query string, escaped so that "@" and "." arrive
                // intact.
                Assert.True((bool)Ok("newsletter/create?id=" + Uri.EscapeDataString(mail), "{}")["Success"]);
                using (var db = EFLoader.LoadInstance())
                    Assert.True(db.spomails_newsletter.Any(n => n.news_email == mail));
                // Adding the same address again answers 417.
                Assert.Equal(417, host.Post("newsletter/create?id=" + Uri.EscapeDataString(mail), "{}").Status);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    Remove<spomails_newsletter>(db, n => n.news_email == mail);
                    db.SaveChanges();
                }
            }
        }

        [Fact]
        public void A_package_change_is_put_in_the_cart_moved_to_another_package_and_taken_out()
        {
            var indId = Guid.NewGuid();
            var insId = Guid.NewGuid();
            string userId = Guid.NewGuid().ToString(), group = NewCode();
            int[] pac = new int[4];
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio Pacote", ind_dtinsert = DateTime.Now });
                db.Users.Add(new Users { Id = userId, UserName = userId, IndId = indId, Status = true });
                // Packages 0 to 2 share one transfer group; package 3 is in a group of its own.
                // The title carries the index, "Pacote 0" to "Pacote 3".
                var packages = new[] { group, group, group, NewCode() }.Select((g, i) => new portalpacotes { pac_status = true, pac_titulo = "Pacote " + i,
                    pac_grupodetransferencia = g, pac_opinsert = indId, pac_opmodified = indId }).ToList();
                db.portalpacotes.AddRange(packages);
                db.SaveChanges();
                // The identity pac_id values, known only after the save.
                pac = packages.Select(p => p.pac_id).ToArray();
                // The member's enrolment in package 0, the package the changes start from.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = insId, ins_indid = indId, ins_pacid = pac[0], ins_status = true, ins_inicio = new DateTime(2024, 1, 1), ins_preco = 30m, ins_quant = 1m });
                db.SaveChanges();
            }
            // Builds the change body from the old and new package ids.
            Func<int, int, string> body = (oldPac, newPac) => "{\"OldPackageId\":" + oldPac + ",\"NewPackageId\":" + newPac + "}";
            try
            {
                // Moving from package 0 to 1 puts one cart line for the enrolment, carrying
                // package 1 and its title.
                var line = ((JArray)Ok("packagechange/create/" + userId, body(pac[0], pac[1]))).Single();
                Assert.Equal(insId, (Guid)line["EnrollmentId"]);
                Assert.Equal(pac[1], (int)line["PackageId"]);
                Assert.Equal("Pacote 1", (string)line["Title"]);
                // Package 3 is outside the group, so changing to it answers 417.
                Assert.Equal(417, host.Post("packagechange/create/" + userId, body(pac[0], pac[3])).Status);

                // Updating moves the same line on from package 1 to 2.
                line = ((JArray)Ok("packagechange/update/" + userId, body(pac[1], pac[2]))).Single();
                Assert.Equal(pac[2], (int)line["PackageId"]);

                // Deleting the 0-to-2 change answers an empty list, and no line is left in any of
                // the user's carts.
                Assert.Empty((JArray)Ok("packagechange/delete/" + userId, body(pac[0], pac[2])));
                using (var db = EFLoader.LoadInstance())
                    Assert.False(db.portalcarrinhocompras_master.Where(m => m.ccm_userid == userId).SelectMany(m => m.portalcarrinhocompras).Any());
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Cart ids first, because lines refer to carts by the nullable cc_ccmid.
                    var carts = db.portalcarrinhocompras_master.Where(m => m.ccm_userid == userId).Select(m => m.ccm_id).ToList();
                    Remove<portalcarrinhocompras>(db, c => carts.Contains(c.cc_ccmid.Value));
                    Remove<portalcarrinhocompras_master>(db, m => m.ccm_userid == userId);
                    Remove<spoinscricoes>(db, i => i.ins_id == insId);
                    Remove<portalpacotes>(db, p => pac.Contains(p.pac_id));
                    Remove<Users>(db, u => u.Id == userId);
                    Remove<spoindividuos>(db, i => i.ind_id == indId);
                    db.SaveChanges();
                }
            }
        }

        // At login the guest cart of the session (ShoppingCartTypes.Guest) is merged into the user's cart
        // (ShoppingCartTypes.User); both are the names GetMaster resolves, by session and by user.
        // A line without a package (a ticket or a debt) moves with the others.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void At_login_the_guest_carts_items_move_into_the_users_cart(bool lineWithoutPackage)
        {
            // Runs once with only the package line and once with an extra line that has no
            // package.
            var indId = Guid.NewGuid();
            var insId = Guid.NewGuid();
            var ins2Id = Guid.NewGuid();
            string userId = Guid.NewGuid().ToString(), session = NewCode();
            int pac, guestCart, userCart;
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio Carrinho", ind_dtinsert = DateTime.Now });
                db.Users.Add(new Users { Id = userId, UserName = userId, IndId = indId, Status = true });
                var package = new portalpacotes { pac_status = true, pac_titulo = "Pacote", pac_opinsert = indId, pac_opmodified = indId };
                db.portalpacotes.Add(package);
                // The guest cart is found by session id and the user's cart by user id, both in
                // estado 0.
                var guest = new portalcarrinhocompras_master { ccm_status = true, ccm_sessionid = session, ccm_estado = 0, ccm_dtinsert = DateTime.Now };
                var user = new portalcarrinhocompras_master { ccm_status = true, ccm_userid = userId, ccm_estado = 0, ccm_dtinsert = DateTime.Now };
                db.portalcarrinhocompras_master.Add(guest);
                db.portalcarrinhocompras_master.Add(user);
                // Saved first so that the identity ids of package and carts exist before the fee
                // and lines refer to them.
                db.SaveChanges();
                pac = package.pac_id;
                guestCart = guest.ccm_id;
                userCart = user.ccm_id;
                db.portalpacotes_taxas.Add(new portalpacotes_taxas { ptax_pacid = pac, ptax_tipo = "M", ptax_opinsert = indId, ptax_opmodified = indId });
                // The enrolment has no member yet. The login is expected to set ins_indid to the
                // user's member.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = insId, ins_pacid = pac, ins_status = true, ins_inicio = DateTime.Today, ins_preco = 30m, ins_quant = 1m });
                db.portalcarrinhocompras.Add(new portalcarrinhocompras { cc_ccmid = guestCart, cc_pacid = pac, cc_insid = insId, cc_tipo = "M", cc_qt = 1m, cc_dtinsert = DateTime.Now });
                if (lineWithoutPackage)
                {
                    // A second enrolment with no package, ending today, and its cart line without
                    // cc_pacid.
                    db.spoinscricoes.Add(new spoinscricoes { ins_id = ins2Id, ins_status = true, ins_inicio = DateTime.Today, ins_termino = DateTime.Today, ins_preco = 10m, ins_quant = 1m });
                    db.portalcarrinhocompras.Add(new portalcarrinhocompras { cc_ccmid = guestCart, cc_insid = ins2Id, cc_qt = 1m, cc_dtinsert = DateTime.Now });
                }
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("shoppingcart/handlecartlogin", "{\"userId\":\"" + userId + "\",\"sessionId\":\"" + session + "\",\"L\":\"pt\"}");
                Assert.True(answer.Status == 200, answer.Body);
                using (var db = EFLoader.LoadInstance())
                {
                    // The package line now belongs to the user's cart.
                    Assert.Equal(userCart, db.portalcarrinhocompras.Single(c => c.cc_insid == insId).cc_ccmid);
                    // The guest cart itself is gone, not just emptied.
                    Assert.False(db.portalcarrinhocompras_master.Any(m => m.ccm_id == guestCart));
                    Assert.Equal(indId, db.spoinscricoes.Single(i => i.ins_id == insId).ins_indid);
                    if (lineWithoutPackage)
                        Assert.Equal(userCart, db.portalcarrinhocompras.Single(c => c.cc_insid == ins2Id).cc_ccmid);
                }
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Lines, carts, enrolments, package fee, package, user, then member.
                    Remove<portalcarrinhocompras>(db, c => c.cc_insid == insId || c.cc_insid == ins2Id);
                    Remove<portalcarrinhocompras_master>(db, m => m.ccm_id == guestCart || m.ccm_id == userCart);
                    Remove<spoinscricoes>(db, i => i.ins_id == insId || i.ins_id == ins2Id);
                    Remove<portalpacotes_taxas>(db, t => t.ptax_pacid == pac);
                    Remove<portalpacotes>(db, p => p.pac_id == pac);
                    Remove<Users>(db, u => u.Id == userId);
                    Remove<spoindividuos>(db, i => i.ind_id == indId);
                    db.SaveChanges();
                }
            }
        }

        // At login a voucher package line whose voucher sets no age percentage stays in the cart of a member of the voucher
        // client group, with its issued voucher, and nothing is reported as removed.
        [Fact]
        public void At_login_a_voucher_without_an_age_rule_stays_in_the_cart()
        {
            var indId = Guid.NewGuid();
            var insId = Guid.NewGuid();
            var taxId = Guid.NewGuid();
            string userId = Guid.NewGuid().ToString(), session = NewCode();
            int pac, vouId, cart;
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio Voucher", ind_dtinsert = DateTime.Now });
                db.Users.Add(new Users { Id = userId, UserName = userId, IndId = indId, Status = true });
                // A fee of type "eVoucher", the type the package fee and cart line also carry.
                db.spotaxas.Add(new spotaxas { tax_id = taxId, tax_descricao = "Voucher 5 aulas", tax_preco = 40m, tax_tipo = "eVoucher", tax_unidmed = "S", tax_status = true });
                var package = new portalpacotes { pac_status = true, pac_titulo = "Voucher", pac_opinsert = indId, pac_opmodified = indId };
                db.portalpacotes.Add(package);
                // The voucher and its detail, written together through the details collection.
                var voucher = new spovouchers { vou_idexterno = NewCode(), vou_titulo = "5 aulas", vou_status = true, vou_validade = 30, vou_taxid = taxId, vou_tipo = 1 };
                voucher.spovouchers_details.Add(new spovouchers_details { vod_taxid = taxId, vod_periodos = 1 });
                db.spovouchers.Add(voucher);
                var guest = new portalcarrinhocompras_master { ccm_status = true, ccm_sessionid = session, ccm_estado = 0, ccm_dtinsert = DateTime.Now };
                db.portalcarrinhocompras_master.Add(guest);
                db.SaveChanges();
                pac = package.pac_id;
                vouId = voucher.vou_id;
                cart = guest.ccm_id;
                // Written by raw SQL with a fixed saft_id and removed by saft_indid at the start
                // of cleanup.
                db.Database.ExecuteSqlCommand("INSERT INTO dbo.sposaft (saft_id, saft_indid) VALUES (1, @p0)", indId);
                db.portalpacotes_taxas.Add(new portalpacotes_taxas { ptax_pacid = pac, ptax_taxid = taxId, ptax_tipo = "eVoucher", ptax_opinsert = indId, ptax_opmodified = indId });
                db.spoinscricoes.Add(new spoinscricoes { ins_id = insId, ins_pacid = pac, ins_txpid = taxId, ins_status = true, ins_inicio = DateTime.Today, ins_preco = 40m, ins_quant = 1m });
                // The issued voucher is tied to the sale's enrolment through voi_insidvenda, which
                // is checked again after login.
                db.spovouchers_issued.Add(new spovouchers_issued { voi_vouid = vouId, voi_insidvenda = insId, voi_status = true, voi_datavenda = DateTime.Today, voi_opinsert = indId, voi_opmodified = indId });
                // The guest line names package, voucher and enrolment.
                db.portalcarrinhocompras.Add(new portalcarrinhocompras { cc_ccmid = cart, cc_pacid = pac, cc_vouid = vouId, cc_insid = insId, cc_tipo = "eVoucher", cc_qt = 1m, cc_dtinsert = DateTime.Now });
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("shoppingcart/handlecartlogin", "{\"userId\":\"" + userId + "\",\"sessionId\":\"" + session + "\",\"L\":\"pt\"}");
                // Both status and body must hold; the message shows both when either fails.
                Assert.True(answer.Status == 200 && answer.Body == "null", answer.Status + " " + answer.Body);
                using (var db = EFLoader.LoadInstance())
                {
                    // Through the line's cart, the owner is now the user.
                    Assert.Equal(userId, db.portalcarrinhocompras.Single(c => c.cc_insid == insId).portalcarrinhocompras_master.ccm_userid);
                    Assert.True(db.spoinscricoes.Single(i => i.ins_id == insId).ins_status);
                    Assert.True(db.spovouchers_issued.Any(v => v.voi_insidvenda == insId));
                }
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The raw-SQL row goes first, then carts, the issued voucher and the rest down
                    // to the member.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.sposaft WHERE saft_indid = @p0", indId);
                    Remove<portalcarrinhocompras>(db, c => c.cc_insid == insId);
                    Remove<portalcarrinhocompras_master>(db, m => m.ccm_id == cart);
                    Remove<spovouchers_issued>(db, v => v.voi_vouid == vouId);
                    Remove<spoinscricoes>(db, i => i.ins_id == insId);
                    Remove<portalpacotes_taxas>(db, t => t.ptax_pacid == pac);
                    Remove<portalpacotes>(db, p => p.pac_id == pac);
                    Remove<spovouchers_details>(db, d => d.vod_vouid == vouId);
                    Remove<spovouchers>(db, v => v.vou_id == vouId);
                    Remove<spotaxas>(db, t => t.tax_id == taxId);
                    Remove<Users>(db, u => u.Id == userId);
                    Remove<spoindividuos>(db, i => i.ind_id == indId);
                    db.SaveChanges();
                }
            }
        }

        // The dashboard takes the check-in centre from the member's first activity and answers that centre's
        // check-in classes of the day. Two activities and a booking in a check-in class at the same centre.
        [Fact]
        public void The_dashboard_answers_the_check_in_classes_of_the_centre_of_the_member_activities()
        {
            string centre = NewCode(), userId = Guid.NewGuid().ToString();
            DateTime today = DateTime.Today;
            Guid indId = Guid.NewGuid(), homId = Guid.NewGuid(), hodId = Guid.NewGuid(), recId = Guid.NewGuid();
            Guid[] pro = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() }, cpr = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() },
                tax = { Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid() };
            // Project kinds in order; only the third ("T") gets the room's fee and the class.
            string[] kind = { "A", "A", "T" };
            using (var db = EFLoader.LoadInstance())
            {
                db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro", cen_status = true });
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio Painel", ind_dtinsert = DateTime.Now });
                db.Users.Add(new Users { Id = userId, UserName = userId, IndId = indId, Status = true });
                // Each pass writes project, centre project, fee and enrolment for the member, all
                // spanning 30 days either side of today.
                for (int i = 0; i < 3; i++)
                {
                    db.spoprojectos.Add(new spoprojectos { pro_id = pro[i], pro_nome = "Projecto " + i, pro_tipo = kind[i], pro_status = true, pro_inicio = today.AddDays(-30), pro_termino = today.AddDays(30) });
                    db.spocenproj.Add(new spocenproj { cpr_id = cpr[i], cpr_cenid = centre, cpr_proid = pro[i], cpr_status = true, cpr_inicio = today.AddDays(-30), cpr_termino = today.AddDays(30) });
                    db.spotaxas.Add(new spotaxas { tax_id = tax[i], tax_cprid = cpr[i], tax_descricao = "Taxa " + i, tax_tipo = "M", tax_unidmed = "M", tax_unidut = "pessoa",
                        tax_preco = 25m, tax_quant = 1m, tax_inicio = today.AddDays(-30), tax_termino = today.AddDays(30) });
                    // The enrolment was last debited 30 days ahead.
                    db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = indId, ins_txpid = tax[i], ins_cprid = cpr[i], ins_status = true,
                        ins_inicio = today.AddDays(-30), ins_termino = today.AddDays(30), ins_dataultdeb = today.AddDays(30), ins_preco = 25m, ins_quant = 1m });
                }
                var room = new sporecintos { rec_id = recId, rec_cenid = centre, rec_nome = "Estudio", rec_status = true };
                // The room is linked only to the third fee.
                room.sporectaxas.Add(new sporectaxas { rtax_taxid = tax[2], rtax_status = true });
                db.sporecintos.Add(room);
                // The class belongs to the third centre project and takes up to 10 members.
                db.spohorarios_master.Add(new spohorarios_master { hom_id = homId, hom_cenid = centre, hom_cprid = cpr[2], hom_thorid = 3000, hom_status = true,
                    hom_maxinsc = 10, hom_descricao = "Pilates", hom_inicio = today.AddDays(-30), hom_termino = today.AddDays(30) });
                // DayOfWeek counts Sunday as 0, so adding 1 gives the Sunday-as-1 numbering: a
                // Friday (5) becomes 6. The 00:00-23:59 span keeps the session current at any time
                // of day.
                db.spohorarios_detalhe.Add(new spohorarios_detalhe { hod_id = hodId, hod_homid = homId, hod_status = true, hod_diasemana = (short)((int)today.DayOfWeek + 1),
                    hod_horaini = "00:00", hod_horafim = "23:59", hod_lotcheckin = 10 });
                db.SaveChanges();
            }
            try
            {
                // Without an MB WAY subscription the recurring payments section is asked for the payment method, at the
                // centre that sells online.
                var board = Ok("users/getuserdashboard/" + indId, "{\"UserShoppingInputParameters\":{},\"UserAccessInputParameters\":{},\"CommonInputParameters\":{},"
                    + "\"UserVouchersInputParameters\":{},\"GroupClassScheduleInputParameters\":{},\"CheckinInputParameters\":{},\"FinancialInputParameters\":{},"
                    + "\"RecurringPaymentsInputParameters\":{\"GetPaymentMethod\":true,\"CenId\":\"ONL\"}}");
                // Assert.Single fails unless exactly one check-in class is answered, and returns
                // it.
                var checkin = Assert.Single((JArray)board["Checkins"]);
                Assert.Equal(homId, (Guid)checkin["Id"]);
                Assert.Equal("Pilates", (string)checkin["Description"]);
                Assert.Equal(hodId, (Guid)checkin["CheckinDetail"]["ScheduleId"]);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The room's fee links go before the room, then schedules, enrolments, fees,
                    // projects, user, member and centre.
                    Remove<sporectaxas>(db, r => tax.Contains(r.rtax_taxid.Value));
                    Remove<sporecintos>(db, r => r.rec_id == recId);
                    Remove<spohorarios_detalhe>(db, d => d.hod_id == hodId);
                    Remove<spohorarios_master>(db, m => m.hom_id == homId);
                    Remove<spoinscricoes>(db, i => i.ins_indid == indId);
                    Remove<spotaxas>(db, t => tax.Contains(t.tax_id));
                    Remove<spocenproj>(db, c => cpr.Contains(c.cpr_id));
                    Remove<spoprojectos>(db, p => pro.Contains(p.pro_id));
                    Remove<Users>(db, u => u.Id == userId);
                    Remove<spoindividuos>(db, i => i.ind_id == indId);
                    Remove<spocentros>(db, c => c.cen_id == centre);
                    db.SaveChanges();
                }
            }
        }

        // A member's MB WAY mandate is made at the gateway of the member's centre (a test-owned EasyPay V2
        // configuration that takes recurring payments, seen by a fresh web process), read back from it and cancelled
        // there; the SEPA summary counts the active direct-debit references whose enrolment is still paid by direct
        // debit at the date asked, rates the last collection batch up to that date, and finds a weekly job's next run.
        [Fact]
        public void A_MB_WAY_mandate_is_made_read_and_cancelled_at_the_gateway_and_SEPA_counts_the_direct_debit_references()
        {
            string centre = NewCode();
            string[] refs = { NewCode(), NewCode() };
            var indId = Guid.NewGuid();
            // A fixed date in the past, far from rows other tests write.
            var date = new DateTime(2001, 2, 3, 12, 0, 0);
            var gateway = new spomeiospagamento_online { mpo_status = true, mpo_provider = "EASYPAY MB WAY V2", mpo_descricao = "MB WAY", mpo_urlautorizacao = PaymentGateways.Url + "easypay/2.0/single",
                mpo_pspid_tpa = "conta-esport", mpo_userid = "chave-esport", mpo_hashautorizacao = "mbw", mpo_hashretorno = "sale", mpo_recorrente = true };
            // A finished batch of 200 records, 5 in error and 2 cancelled. The success percentage
            // asserted for it is 97.
            var batch = new spoSDDEmissoes { sdd_tipoficheiro = "REC_COB", sdd_concluida = true, sdd_status = true, sdd_sentido = "E", sdd_data = date, sdd_nregistos = 200, sdd_nregistoserro = 5, sdd_nregistoscancelados = 2 };
            // A weekly collection job with Sunday stored as 7.
            var job = new spoagendamentoprocessos { apr_app = "ESPORT.Jobs", apr_prpid = 20001, apr_status = true, apr_scheduled = true, apr_scheduledaytype = 4, apr_scheduleday = 7,
                apr_schedulehour = DateTime.Today.AddHours(9), apr_dtinserted = DateTime.Now };
            // The date in the "\/Date(ms+0000)\/" form. The milliseconds come from a
            // DateTimeOffset built from the date, so its local offset applies.
            string sepa = "{\"Date\":\"\\/Date(" + new DateTimeOffset(date).ToUnixTimeMilliseconds() + "+0000)\\/\"}";
            // Taken before the rows exist, so the check below compares a difference and tolerates
            // other references already in the database.
            int before = (int)Ok("sepa/getsepainfo", sepa)["Total"];
            using (var db = EFLoader.LoadInstance())
            {
                db.spomeiospagamento_online.Add(gateway);
                db.SaveChanges();
                db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro", cen_status = true, cen_MBWaympoid = gateway.mpo_id });
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio Mandato", ind_cenidinsc = centre, ind_dtinsert = DateTime.Now });
                db.spoSDDEmissoes.Add(batch);
                db.spoagendamentoprocessos.Add(job);
                // The second reference's enrolment was cancelled before the date.
                for (int i = 0; i < 2; i++)
                {
                    // Two active references of the member at the centre, each used by one
                    // enrolment below.
                    db.spoSDDReferencias.Add(new spoSDDReferencias { ref_mandateId = refs[i], ref_referencia = refs[i], ref_activa = true, ref_indidadesao = indId, ref_cenid = centre, ref_dtinsert = DateTime.Now, ref_dtmodified = DateTime.Now });
                    // Both enrolments pay with ins_mpid 5 and their reference. The second was
                    // cancelled on 2001-01-01, before the date asked, so Total rises by one and
                    // not two.
                    db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = indId, ins_refsdd = refs[i], ins_mpid = 5, ins_status = true, ins_inicio = new DateTime(2000, 1, 1),
                        ins_jacancelou = i == 1, ins_cancelarem = i == 1 ? new DateTime(2001, 1, 1) : (DateTime?)null, ins_preco = 30m, ins_quant = 1m });
                }
                db.SaveChanges();
            }
            try
            {
                var info = Ok("sepa/getsepainfo", sepa);
                Assert.Equal(before + 1, (int)info["Total"]);
                Assert.Equal(97, (int)info["SuccessPercentage"]);
                Assert.Equal(3, (int)info["Status"]);
                // Days to add are (7 - DayOfWeek) % 7: from a Wednesday (3) that is 4, the next
                // Sunday; on a Sunday it is 0, today.
                Assert.Equal(DateTime.Today.AddDays((7 - (int)DateTime.Today.DayOfWeek) % 7), ReadDate(info["NextExecution"]));

                // Disposed before the finally block runs, so its process is gone before the
                // configuration is deleted.
                using (var fresh = new WebHost())
                {
                    string route = "recurringpayments/{0}/" + indId;
                    // A five-digit phone number answers 417 before any mandate is made.
                    Assert.Equal(417, fresh.Post(string.Format(route, "create"), "{\"PhoneNumber\":\"12345\"}").Status);
                    var made = Ok(string.Format(route, "create"), "{\"PhoneNumber\":\"912345678\"}", fresh);
                    Assert.Equal(centre, (string)made["CenId"]);
                    // The alias is "351#" followed by the phone number.
                    Assert.Equal("351#912345678", (string)made["Alias"]);
                    string order = (string)made["ProviderOrderID"];
                    var held = JArray.Parse(PaymentGateways.Send("GET", "payments")).Single(p => (string)p["Id"] == order);
                    Assert.Equal("active", (string)held["Status"]);

                    var read = Ok(string.Format(route, "read"), "{}", fresh);
                    // Reading back answers the same mandate id.
                    Assert.Equal((int)made["Id"], (int)read["Id"]);
                    Assert.Equal("912345678", (string)read["PhoneNumber"]);
                    Assert.True((bool)read["Active"]);

                    var cancelled = Ok(string.Format(route, "delete"), "{}", fresh);
                    Assert.False((bool)cancelled["Active"]);
                    Assert.Equal("cancelled", (string)JArray.Parse(PaymentGateways.Send("GET", "payments")).Single(p => (string)p["Id"] == order)["Status"]);
                    // Cancelling again answers 404.
                    Assert.Equal(404, fresh.Post(string.Format(route, "delete"), "{}").Status);
                }
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Subscriptions first, then enrolments, references, batch, job, member, centre
                    // and payment method.
                    Remove<spoMBWAYSubcriptions>(db, m => m.mbs_indid == indId);
                    Remove<spoinscricoes>(db, i => i.ins_indid == indId);
                    Remove<spoSDDReferencias>(db, r => refs.Contains(r.ref_mandateId));
                    Remove<spoSDDEmissoes>(db, e => e.sdd_id == batch.sdd_id);
                    Remove<spoagendamentoprocessos>(db, a => a.apr_id == job.apr_id);
                    Remove<spoindividuos>(db, i => i.ind_id == indId);
                    Remove<spocentros>(db, c => c.cen_id == centre);
                    Remove<spomeiospagamento_online>(db, m => m.mpo_id == gateway.mpo_id);
                    db.SaveChanges();
                }
            }
        }

        // A voucher whose fee belongs to no centre project is in the catalogue, is sold to a member (vouchers/create, no
        // enrolment), is on the member's list, and is found by its activation code typed in another letter case.
        [Fact]
        public void A_voucher_whose_fee_has_no_centre_project_is_listed_sold_and_found_by_its_code_in_any_case()
        {
            // The fresh code is the voucher's sku (vou_idexterno), which the sale below names.
            string sku = NewCode();
            Guid indId = Guid.NewGuid(), taxId = Guid.NewGuid();
            int vouId;
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio Voucher", ind_dtinsert = DateTime.Now });
                // The fee has no tax_cprid and is valid from ten days ago for 300 days ahead.
                db.spotaxas.Add(new spotaxas { tax_id = taxId, tax_descricao = "Voucher 5 aulas", tax_preco = 40m, tax_tipo = "S", tax_unidmed = "S", tax_status = true,
                    tax_inicio = DateTime.Today.AddDays(-10), tax_termino = DateTime.Today.AddDays(300) });
                var voucher = new spovouchers { vou_idexterno = sku, vou_titulo = "5 aulas", vou_status = true, vou_validade = 30, vou_taxid = taxId, vou_tipo = 1 };
                voucher.spovouchers_details.Add(new spovouchers_details { vod_taxid = taxId, vod_periodos = 1 });
                db.spovouchers.Add(voucher);
                db.SaveChanges();
                vouId = voucher.vou_id;
            }
            try
            {
                // The catalogue entry for this voucher, with its fee.
                var listed = ((JArray)Ok("vouchers/getvouchers/" + vouId, "{}")).Single();
                Assert.Equal(taxId, (Guid)listed["Tax"]["Id"]);

                // Sells by sku to the member and returns the issued voucher's activation code.
                string code = (string)((JArray)Ok("vouchers/create", "{\"sku\":\"" + sku + "\",\"IndId\":\"" + indId + "\"}")).Single()["activationCode"];

                var mine = ((JArray)Ok("user/getuservouchers/" + indId, "{}")).Single();
                Assert.Equal(code, (string)mine["ExternalId"]);
                Assert.Equal("Voucher 5 aulas", (string)mine["Tax"]["Description"]);

                // Looks the voucher up by its code in lower case, passed as the id in the query
                // string with Validate true. It must still find the same code and fee.
                var found = ((JArray)Ok("user/getuservouchers?id=" + Uri.EscapeDataString(code.ToLowerInvariant()), "{\"Validate\":true}")).Single();
                Assert.Equal(code, (string)found["ExternalId"]);
                Assert.Equal(taxId, (Guid)found["Tax"]["Id"]);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The issued voucher goes first, then details, voucher, fee and member.
                    Remove<spovouchers_issued>(db, v => v.voi_vouid == vouId);
                    Remove<spovouchers_details>(db, d => d.vod_vouid == vouId);
                    Remove<spovouchers>(db, v => v.vou_id == vouId);
                    Remove<spotaxas>(db, t => t.tax_id == taxId);
                    Remove<spoindividuos>(db, i => i.ind_id == indId);
                    db.SaveChanges();
                }
            }
        }
    }
}
