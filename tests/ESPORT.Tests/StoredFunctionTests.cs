/*
 * Seeds rows through fresh ESDataModel contexts from EFLoader, then drives the business calls or
 * the HTTP routes of the shared WebHost and asserts on what the database functions hand back. Each
 * test makes its own keys, such as GUIDs and random centre codes, so its rows don't meet other
 * data. Seeding and asserting mostly use separate contexts, so the checks read the database and
 * not entities the seeding context still tracks. Ok wraps host.Post and demands status 200 before
 * parsing the body as JSON. The later tests remove their rows in finally blocks, child tables
 * before the tables they point at, so the removal still runs when an assertion throws.
 */
using System;
using System.Linq;
using ESPORT.DataModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ESPORT.Tests
{
    // The rules that jobs rest on in the stored functions of db/03_functions.sql, each through the business
    // layer's own call where there is one, else through the ESDataModel method with the arguments its caller gives.
    // The class timetables of a week, a cart with an activity and the reporting views, through the host.
    [Collection("web")]
    public class StoredFunctionTests
    {
        /// <summary>
        /// Shared web host of the "web" collection; every route-based test posts its JSON through
        /// it.
        /// </summary>
        private readonly WebHost host;

        /// <summary>
        /// xUnit passes the collection's fixture here, so test classes in the "web" collection
        /// share one WebHost instance.
        /// </summary>
        public StoredFunctionTests(WebHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Puts the route, status and body into the assertion message, so a refused call shows the
        /// server's answer. JToken.Parse takes any JSON value, so callers can cast the result to
        /// JArray for lists or to int for the reporting routes that return a bare number.
        /// </summary>
        private JToken Ok(string route, string json)
        {
            var answer = host.Post(route, json);
            Assert.True(answer.Status == 200, route + ": " + answer.Status + " " + answer.Body);
            return JToken.Parse(answer.Body);
        }

        /// <summary>
        /// "T" plus the first 8 hex digits of a new GUID gives a 9-character code, such as "T" +
        /// "3f2a9c01", so the centre's rows belong to one test only.
        /// </summary>
        private static string NewCentre() => "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Only added to the context: the caller's SaveChanges writes it. The 32-digit GUID in the
        /// name keeps it apart from other members' names, which the contract test compares against.
        /// </summary>
        private static spoindividuos NewIndividual(ESDataModel db)
        {
            var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Socio " + Guid.NewGuid().ToString("N"), ind_dtinsert = DateTime.Now };
            db.spoindividuos.Add(ind);
            return ind;
        }

        /// <summary>
        /// Added, not saved. The price of 25 matches the ins_preco of the enrolments built on it
        /// and gives the debt sum of 3 × 25 = 75.
        /// </summary>
        private static spotaxas NewMonthlyFee(ESDataModel db)
        {
            var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M", tax_preco = 25m };
            db.spotaxas.Add(tax);
            return tax;
        }

        // As CheckinManager: the member's slots of the day, a check-in into one, and the slot then shows it taken.
        // Without an enrolment in force the slot can't be booked; a cancelled check-in frees the slot.
        [Fact]
        public void Check_in_into_a_slot_of_the_day()
        {
            var centre = NewCentre();
            var day = DateTime.Today;
            Guid indId, otherId, hodId, insId;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db);
                var other = NewIndividual(db);
                var tax = NewMonthlyFee(db);
                var proj = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Natação" };
                var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = centre, cpr_proid = proj.pro_id, cpr_status = true };
                var hom = new spohorarios_master { hom_id = Guid.NewGuid(), hom_cenid = centre, hom_cprid = cpr.cpr_id, hom_thorid = 3000, hom_status = true, hom_maxinsc = 10, hom_descricao = "Aula" };
                // DayOfWeek counts Sunday as 0 through Saturday as 6 and the column stores one
                // more, so on a Monday (1) the value is 2. The 00:00–23:59 hours keep the slot
                // open at whatever time of day the test runs.
                var hod = new spohorarios_detalhe { hod_id = Guid.NewGuid(), hod_homid = hom.hom_id, hod_diasemana = (short)((int)day.DayOfWeek + 1), hod_horaini = "00:00", hod_horafim = "23:59", hod_lotcheckin = 10, hod_status = true };
                db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro" });
                db.spoprojectos.Add(proj);
                db.spocenproj.Add(cpr);
                db.spohorarios_master.Add(hom);
                db.spohorarios_detalhe.Add(hod);
                // The enrolment started a month before today, so it is in force on the day asked
                // for. The second member gets none.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_cprid = cpr.cpr_id, ins_status = true,
                    ins_inicio = day.AddMonths(-1), ins_preco = 25m, ins_quant = 1m });
                db.SaveChanges();
                indId = ind.ind_id; otherId = other.ind_id; hodId = hod.hod_id;
                // Read back from the database so that the slot's TMP_INSID can be compared with
                // the stored enrolment.
                insId = db.spoinscricoes.Where(i => i.ins_indid == indId).Select(i => i.ins_id).Single();
            }
            using (var db = EFLoader.LoadInstance())
            {
                // The member without an enrolment still gets a row for the slot, but TMP_TAXTIPO
                // holds the marker instead of a bookable value.
                Assert.Equal("NAO_PODE_MARCAR", db.spo_selectIndividuoHorariosCheckin(centre, otherId, day, true, true, 1).Single(c => c.TMP_HODID == hodId).TMP_TAXTIPO);

                // The trailing true, true, 1 stay the same in every read, so the before, after and
                // cancelled rows compare like with like.
                var slot = db.spo_selectIndividuoHorariosCheckin(centre, indId, day, true, true, 1).Single(c => c.TMP_HODID == hodId);
                Assert.Equal(insId, slot.TMP_INSID);
                Assert.False(slot.TMP_MARCADA);
                DateTime? confirmBy = null;
                // The slot's own centre, project, timetable, detail, enrolment and fee values are
                // fed back, tying the movement to this slot. confirmBy goes in null by ref. The
                // returned value is the new movement's id, checked below against the slot and
                // spomovime.
                var movId = ESPORT.BLL.CheckIn.SetInsertMemberCheckin(db, Guid.NewGuid(), indId, day, false, true, null, null, centre, slot.TMP_CPRID, slot.TMP_HOMID,
                    slot.TMP_HODID, slot.TMP_INSID, slot.TMP_TAXUNIDUT, slot.TMP_DURACAOMEDIA, false, slot.TMP_PROFISSIONALID, 0m, slot.TMP_SESSOES, 0m, 0m, 0, ref confirmBy, 1, null);

                var after = db.spo_selectIndividuoHorariosCheckin(centre, indId, day, true, true, 1).Single(c => c.TMP_HODID == hodId);
                Assert.True(after.TMP_MARCADA);
                // Only this member booked this fresh slot, so the count goes from 0 to 1.
                Assert.Equal(1, after.TMP_LOTACTUAL);
                Assert.Equal(movId, after.TMP_MOVID);
                Assert.True(db.spomovime.Any(m => m.mov_id == movId && m.mov_indid == indId && m.mov_insid == insId));

                // Cancelled as CheckinManager cancels it: the slot is free again.
                var mov = db.spomovime.AsNoTracking().Single(m => m.mov_id == movId);
                // The movement is read without tracking and its stored id, enrolment, date,
                // check-in, message code and direction are handed over as CheckinManager hands
                // them.
                ESPORT.BLL.CheckIn.SetDeleteMemberAccess(db, Guid.NewGuid().ToString(), mov.mov_id, mov.mov_insid, mov.mov_data, mov.mov_checkin, mov.mov_dmsgcod, mov.mov_sentido);
                var cancelled = db.spo_selectIndividuoHorariosCheckin(centre, indId, day, true, true, 1).Single(c => c.TMP_HODID == hodId);
                Assert.False(cancelled.TMP_MARCADA);
                // The count returns to 0, as it was before the booking.
                Assert.Equal(0, cancelled.TMP_LOTACTUAL);
            }
        }

        // As ProjectAndUserEnrollement.InsertServiceSchedule: a professional's free slot is booked (RESULT 1, Pode, the
        // new timetable); a second booking overlapping it is refused and leaves the caller's values alone.
        [Fact]
        public void Service_booking_and_an_overlapping_one_refused()
        {
            var centre = NewCentre();
            var day = DateTime.Today.AddDays(7);
            // A fresh GUID with no rows, so the professional has no bookings and the first request
            // has nothing to overlap.
            var prof = Guid.NewGuid();
            Guid indId, taxId;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db);
                var tax = NewMonthlyFee(db);
                db.SaveChanges();
                indId = ind.ind_id; taxId = tax.tax_id;
            }
            var enrolment = new ESPORT.BLL.ProjectAndUserEnrollement();
            using (var db0 = EFLoader.LoadInstance())
            {
                // InsertServiceSchedule takes the context by ref, and C# does not allow a using
                // variable to be passed by ref, so it is copied to a local first.
                var db = db0;
                // These ref values start as false and null, so the asserts below show what the
                // call wrote.
                bool can = false; Guid? homId = null;
                var result = enrolment.InsertServiceSchedule(ref db, Guid.NewGuid(), indId, null, centre, prof, null, day, day.AddHours(10), day.AddHours(11), taxId, false, "S", 10m,
                    null, 5000, 1, 1, true, "", false, ref can, ref homId);
                Assert.Equal(1, result);
                Assert.True(can);
                Assert.NotNull(homId);
                // The detail row of the returned timetable holds the professional and the hours as
                // "HH:mm" text, 10:00 to 11:00 from day plus 10 and 11 hours.
                Assert.True(db.spohorarios_detalhe.Any(d => d.hod_homid == homId && d.hod_indid == prof && d.hod_horaini == "10:00" && d.hod_horafim == "11:00"));

                bool can2 = false; Guid? homId2 = null;
                // 10:30–11:30 overlaps the first booking's last 30 minutes.
                var refused = enrolment.InsertServiceSchedule(ref db, Guid.NewGuid(), indId, null, centre, prof, null, day, day.AddHours(10).AddMinutes(30), day.AddHours(11).AddMinutes(30), taxId, false, "S", 10m,
                    null, 5000, 1, 1, true, "", false, ref can2, ref homId2);
                // Besides RESULT 0, can2 and homId2 keep their starting false and null, so a
                // refused call writes nothing back through them.
                Assert.Equal(0, refused);
                Assert.False(can2);
                Assert.Null(homId2);
            }
        }

        // As Configuration.GetConf and GetConfigurationByID: a setting's value comes back through the out parameters,
        // with type, maximum and possible values set so that reading them doesn't fail.
        [Fact]
        public void Configuration_read_through_its_out_parameters()
        {
            // GetConf is an instance call that fills Value, while GetConfigurationByID is static
            // and returns the text. Both must give "30" for setting 4400, which the test reads
            // from the database without adding it.
            var conf = new ESPORT.BLL.Configuration();
            Assert.True(conf.GetConf(4400));
            Assert.Equal("30", conf.Value);
            Assert.Equal("30", ESPORT.BLL.Configuration.GetConfigurationByID(4400));
        }

        // As SignupSuspensions.SetInsertMemberSuspension: a suspension type accepted once a year is recorded the first
        // time (DISPONIVEIS 0 left, the enrolment points at it) and refused the second time; the extract lists the one.
        [Fact]
        public void Suspension_within_the_suspensions_available()
        {
            // A random type id of 100000 or more, passed unchanged to both calls, so only the
            // month differs between them.
            var tsusId = new Random().Next(100000, int.MaxValue);
            var year = DateTime.Today.Year;
            Guid indId, insId;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db);
                var tax = NewMonthlyFee(db);
                // The enrolment starts on the first day of the current year, so both the March and
                // the June periods fall after its start.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_status = true,
                    ins_inicio = new DateTime(year, 1, 1), ins_preco = 25m, ins_quant = 1m });
                db.SaveChanges();
                indId = ind.ind_id;
                insId = db.spoinscricoes.Where(i => i.ins_indid == indId).Select(i => i.ins_id).Single();
            }
            // Each call suspends days 1 to 20 of the given month of this year for the one
            // enrolment. Every other argument is fixed, so the second call differs only in its
            // period.
            object Suspend(ESDataModel db, int month) => ESPORT.BLL.SignupSuspensions.SetInsertMemberSuspension(db, Guid.NewGuid().ToString(), indId.ToString(),
                new DateTime(year, month, 1), new DateTime(year, month, 20), new System.Collections.Generic.List<Guid> { insId }, "Férias", tsusId, "A", "I", "U", "C", 1, null, null, null, false, false);
            // The BLL call returns an object, so its properties are read by name through
            // reflection. GetProperty returns null for a missing name, and GetValue on it then
            // throws.
            object Field(object r, string name) => r.GetType().GetProperty(name).GetValue(r);
            using (var db = EFLoader.LoadInstance())
            {
                var first = Suspend(db, 3);
                // sp_codigo is 0 for both calls, so acceptance is read from SUS_ID: the first call
                // carries the new suspension's id.
                Assert.Equal(0, Convert.ToInt32(Field(first, "sp_codigo")));
                var susId = ((System.Collections.Generic.List<spo_insertIndividuoSuspensao_Result>)Field(first, "sp_lstCodigo")).Single().SUS_ID;
                Assert.NotNull(susId);
                // The enrolment's ins_susid now holds that same id.
                Assert.Equal(susId, db.spoinscricoes.Where(i => i.ins_id == insId).Select(i => i.ins_susid).Single());

                var second = Suspend(db, 6);
                Assert.Equal(0, Convert.ToInt32(Field(second, "sp_codigo")));
                // In June the code is still 0 but SUS_ID is null: no second suspension of this
                // type within the year.
                Assert.Null(((System.Collections.Generic.List<spo_insertIndividuoSuspensao_Result>)Field(second, "sp_lstCodigo")).Single().SUS_ID);
            }
            // Read with a context of its own from only the member id as text. Single demands
            // exactly one row, the March suspension.
            Assert.Single(ESPORT.BLL.SignupSuspensions.GetMemberSuspensionExtract(indId.ToString()));
        }

        // As DocCreator.GenerateTXContract: the contract's data for a member's enrolment, whatever the member's record
        // leaves empty.
        [Fact]
        public void Contract_data_of_an_enrolment()
        {
            Guid indId, insId;
            string name;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db);
                var tax = NewMonthlyFee(db);
                // The fixed start is compared later with the contract's INICIO_CONTRATO.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_status = true,
                    ins_inicio = new DateTime(2024, 2, 1), ins_preco = 25m, ins_quant = 1m });
                db.SaveChanges();
                indId = ind.ind_id; name = ind.ind_nome;
                insId = db.spoinscricoes.Where(i => i.ins_indid == indId).Select(i => i.ins_id).Single();
            }
            using (var db = EFLoader.LoadInstance())
            {
                // The ?. covers a null result. FirstOrDefault gives null when there are no rows,
                // and the NotNull below catches both cases.
                var contrato = db.spo_contrato(indId, insId)?.ToList().FirstOrDefault();
                Assert.NotNull(contrato);
                Assert.Equal(name, contrato.IND_NOME);
                // The description comes from NewMonthlyFee.
                Assert.Equal("Mensalidade", contrato.TAX_DESCRICAO);
                Assert.Equal(new DateTime(2024, 2, 1), contrato.INICIO_CONTRATO);
            }
        }

        // As FinancialManager's extract: a row for each document (no CDE_ID) with its payment method, and its lines.
        [Fact]
        public void Financial_extract_of_a_member()
        {
            var centre = NewCentre();
            Guid indId;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db);
                // Raw SQL with ON CONFLICT DO NOTHING, so repeated runs find the payment method
                // present instead of inserting it twice. @p0 takes the enum's integer value.
                db.Database.ExecuteSqlCommand("INSERT INTO dbo.spomeiospagamento (mp_id, mp_descricao, mp_sigla, mp_selfservice) VALUES (@p0, 'VISA', 'VS', true) ON CONFLICT DO NOTHING",
                    (int)ESPORT.Enums.PaymentType.VISA);
                // The key of empresa 1, the new centre, "VD" and number 1 is repeated on the
                // detail and payment rows to tie them to this document. The total of 40 matches
                // two lines of 1 × 20.
                db.spodocumentos_master.Add(new spodocumentos_master { cma_empid = 1, cma_centro = centre, cma_codtd = "VD", cma_numero = 1, cma_indid = ind.ind_id,
                    cma_dataemi = DateTime.Today, cma_total = 40m, cma_vendedor = Guid.NewGuid() });
                foreach (var n in new[] { 1, 2 })
                    db.spodocumentos_detalhe.Add(new spodocumentos_detalhe { cde_id = Guid.NewGuid(), cde_empid = 1, cde_centro = centre, cde_codtd = "VD", cde_numero = 1,
                        cde_nordem = n, cde_descricao = "Linha " + n, cde_quant = 1m, cde_punit = 20m });
                // A single payment covering the whole 40, so the document row has one payment
                // method to show.
                db.spodocumentos_mpag.Add(new spodocumentos_mpag { mpag_id = Guid.NewGuid(), mpag_empid = 1, mpag_centro = centre, mpag_codtd = "VD", mpag_numero = 1,
                    mpag_mpid = (int)ESPORT.Enums.PaymentType.VISA, mpag_valor = 40m });
                db.SaveChanges();
                indId = ind.ind_id;
            }
            using (var db = EFLoader.LoadInstance())
            {
                // The window from a month ago to today contains today's issue date. The null
                // arguments leave the other filters open.
                var lines = db.spo_selectIndividuoExtractoFinanceiro(indId, null, DateTime.Today.AddMonths(-1), DateTime.Today, null, null, null, null).ToList();
                // A document row has CMA_EMPID and no CDE_ID, while its lines carry a CDE_ID.
                // Single demands exactly one document.
                var doc = lines.Single(c => c.CMA_EMPID.HasValue && !c.CDE_ID.HasValue);
                Assert.Equal(40m, doc.CMA_TOTAL);
                Assert.Equal((int)ESPORT.Enums.PaymentType.VISA, doc.MP_ID);
                Assert.Equal(new[] { "Linha 1", "Linha 2" }, lines.Where(c => c.CMA_NUMERO == doc.CMA_NUMERO && c.CDE_ID.HasValue).Select(c => c.CDE_DESCRICAO));
            }
        }

        // As Dividas.GetEntityDebts: an organisation owes a period a month of the enrolments it holds, and of those it
        // is only responsible for when asked for responsibilities.
        [Fact]
        public void Debts_of_an_entity()
        {
            Guid entId;
            using (var db = EFLoader.LoadInstance())
            {
                var ent = new spoentidades { ent_id = Guid.NewGuid(), ent_nome = "Empresa " + Guid.NewGuid().ToString("N") };
                db.spoentidades.Add(ent);
                var ind = NewIndividual(db);
                var tax = NewMonthlyFee(db);
                // Held through ins_entid from January.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_entid = ent.ent_id, ins_txpid = tax.tax_id, ins_status = true,
                    ins_inicio = new DateTime(2024, 1, 1), ins_preco = 25m, ins_quant = 1m });
                // Only the responsibility of the entity, through ins_respentid, from March.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_respentid = ent.ent_id, ins_txpid = tax.tax_id, ins_status = true,
                    ins_inicio = new DateTime(2024, 3, 1), ins_preco = 25m, ins_quant = 1m });
                db.SaveChanges();
                entId = ent.ent_id;
            }
            // The mid-March cutoff is passed as both dates.
            var until = new DateTime(2024, 3, 15);
            using (var db = EFLoader.LoadInstance())
            {
                var own = ESPORT.BLL.Dividas.GetEntityDebts(db, false, entId, until, until, null, null, null, true, null).ToList();
                // Without responsibilities only the January enrolment counts: January, February
                // and March give 3 rows and 3 × 25 = 75.
                Assert.Equal(3, own.Count);
                Assert.Equal(75m, own.Sum(d => d.VALOREMDIVIDA));
                // Asking for responsibilities adds March of the second enrolment: 3 + 1 = 4 rows.
                Assert.Equal(4, ESPORT.BLL.Dividas.GetEntityDebts(db, true, entId, until, until, null, null, null, true, null).Count());
            }
        }
        // A timetable with classes on Monday, Wednesday and Saturday, of a sub-project: the group-class schedule and the
        // package classes of the week asked for (from its Wednesday), by project and of every project, list the three
        // days once, each on its date.
        [Fact]
        public void A_week_of_classes_lists_each_day_of_its_timetable()
        {
            var centre = NewCentre();
            var parent = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Aquaticas", pro_tipo = "T", pro_status = true, pro_termino = new DateTime(2024, 12, 31) };
            // The sub-project points at parent through pro_hierarquia. Both are active until year
            // end, after the requested week.
            var proj = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Hidroginastica", pro_tipo = "T", pro_status = true, pro_termino = new DateTime(2024, 12, 31), pro_hierarquia = parent.pro_id };
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = centre, cpr_proid = proj.pro_id, cpr_status = true };
            // A self-service timetable whose start and end enclose the requested week.
            var hom = new spohorarios_master { hom_id = Guid.NewGuid(), hom_cenid = centre, hom_cprid = cpr.cpr_id, hom_thorid = 3000, hom_status = true, hom_selfservice = true,
                hom_descricao = "Turma", hom_inicio = new DateTime(2024, 1, 1), hom_termino = new DateTime(2024, 12, 31) };
            using (var db = EFLoader.LoadInstance())
            {
                db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro" });
                db.spoprojectos.Add(parent);
                db.spoprojectos.Add(proj);
                db.spocenproj.Add(cpr);
                db.spohorarios_master.Add(hom);
                // Stored as DayOfWeek + 1, so 2, 4 and 7 are Monday, Wednesday and Saturday.
                foreach (short day in new short[] { 2, 4, 7 })
                    db.spohorarios_detalhe.Add(new spohorarios_detalhe { hod_id = Guid.NewGuid(), hod_homid = hom.hom_id, hod_diasemana = day, hod_horaini = "09:00", hod_horafim = "10:00", hod_status = true });
                db.SaveChanges();
            }
            try
            {
                // The Monday, Wednesday and Saturday of the requested week. The Monday comes
                // before the Wednesday asked for, so days earlier in the week are listed too.
                var dates = new[] { new DateTime(2024, 5, 6), new DateTime(2024, 5, 8), new DateTime(2024, 5, 11) };
                // The centre is new, so Single finds just this timetable.
                var group = ((JArray)Ok("schedules/getgroupclassschedule", "{\"CenterId\":\"" + centre + "\",\"Date\":\"2024-05-08T00:00:00\"}")).Single();
                Assert.Equal(hom.hom_id, (Guid)group["Id"]);
                // Only the date part of each FromDate is compared, sorted, so the order of the
                // details doesn't matter.
                Assert.Equal(dates, group["ScheduleDetail"].Select(d => ((DateTime)d["FromDate"]).Date).OrderBy(d => d));
                // One pass filters by the sub-project as RootProjectId and one sends no project.
                // The leading comma splices the field in after Date.
                foreach (string root in new[] { ",\"RootProjectId\":\"" + proj.pro_id + "\"", "" })
                {
                    var classes = ((JArray)Ok("packageschedule/getclasses", "{\"CenterId\":\"" + centre + "\",\"Date\":\"2024-05-08T00:00:00\"" + root + "}")).Single();
                    // Here WeekDay uses DayOfWeek numbering, one below the stored value: 2, 4 and
                    // 7 come back as 1, 3 and 6.
                    Assert.Equal(new[] { 1, 3, 6 }, classes["ScheduleDetail"].Select(d => (int)d["WeekDay"]).OrderBy(d => d));
                }
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Details go before their master, the master before the centre-project row,
                    // the sub-project before its parent, and the centre last.
                    db.spohorarios_detalhe.RemoveRange(db.spohorarios_detalhe.Where(d => d.hod_homid == hom.hom_id));
                    db.spohorarios_master.Remove(db.spohorarios_master.Find(hom.hom_id));
                    db.spocenproj.Remove(db.spocenproj.Find(cpr.cpr_id));
                    db.spoprojectos.Remove(db.spoprojectos.Find(proj.pro_id));
                    db.spoprojectos.Remove(db.spoprojectos.Find(parent.pro_id));
                    db.spocentros.Remove(db.spocentros.Find(centre));
                    db.SaveChanges();
                }
            }
        }

        // A member's cart with a package of one monthly fee: refused with the package twice in one request, created from today
        // with the enrolment behind it, moved to a week later (the enrolment made again), then emptied (the enrolment, never
        // billed, cancelled).
        [Fact]
        public void A_cart_with_an_activity_is_created_changed_and_emptied()
        {
            var start = DateTime.Today;
            var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Socio " + Guid.NewGuid().ToString("N"), ind_nomecartao = "Socio", ind_dtinsert = DateTime.Now,
                ind_datanasci = new DateTime(1990, 1, 1) };
            // The Users row is tied to the member through IndId. Its Id goes in the query string
            // as id, and the member's id as UserFinal.
            var user = new Users { Id = Guid.NewGuid().ToString(), IndId = ind.ind_id, UserName = ind.ind_id.ToString("N"), Status = true };
            var proj = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Natacao" };
            // "ONL" is the same centre code the activity JSON sends.
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = "ONL", cpr_proid = proj.pro_id, cpr_status = true };
            // The fee is open from a year ago to a year ahead, around every start date used below.
            var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_cprid = cpr.cpr_id, tax_descricao = "Mensalidade natacao", tax_unidmed = "Mensal", tax_tipo = "Regular", tax_preco = 30m,
                tax_ivacod = 4, tax_perciva = 23m, tax_status = true, tax_inicio = start.AddYears(-1), tax_termino = start.AddYears(1) };
            var pac = new portalpacotes { pac_status = true, pac_titulo = "Natacao", pac_inicio = start.AddYears(-1), pac_termino = start.AddYears(1) };
            int? ccm = null;
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(ind);
                db.Users.Add(user);
                db.spoprojectos.Add(proj);
                db.spocenproj.Add(cpr);
                db.spotaxas.Add(tax);
                db.portalpacotes.Add(pac);
                // pac_id isn't set in code, so the first save has to give the package its key
                // before the package-fee link can use it.
                db.SaveChanges();
                db.portalpacotes_taxas.Add(new portalpacotes_taxas { ptax_pacid = pac.pac_id, ptax_taxid = tax.tax_id });
                // Added through the fee's navigation, so the relationship fills cat_taxid, the
                // column the cleanup deletes by.
                tax.spotaxscategorias.Add(new spotaxscategorias { cat_dataini = new DateTime(1900, 1, 1), cat_datafim = DateTime.Today });
                db.SaveChanges();
            }
            // Builds a Type 1 request with times copies of the same package item. StartDate and
            // BillDate are both from in the "s" format, for example 2 copies for the repeated-item
            // case.
            string Activity(DateTime from, int times = 1) => "{\"Type\":1,\"activity\":[" + string.Join(",", Enumerable.Repeat("{\"Id\":" + pac.pac_id + ",\"CenterId\":\"ONL\",\"StartDate\":\"" + from.ToString("s") + "\",\"BillDate\":\"" + from.ToString("s") + "\"}", times)) + "]}";
            try
            {
                // The same package twice in one request is refused as a repeated item.
                var twice = host.Post("shoppingcart/create?id=" + user.Id + "&UserFinal=" + ind.ind_id, Activity(start, 2));
                // Posted through host.Post rather than Ok, since 417 is the status expected here
                // and Ok accepts only 200.
                Assert.True(twice.Status == 417 && twice.Body.Contains("Existem Itens Repetidos"), twice.Status + " " + twice.Body);

                var created = Ok("shoppingcart/create?id=" + user.Id + "&UserFinal=" + ind.ind_id, Activity(start));
                // The cart holds one activity, for this package.
                Assert.Equal(pac.pac_id, (int)created["Activities"].Single()["PackageId"]);
                using (var db = EFLoader.LoadInstance())
                {
                    ccm = db.portalcarrinhocompras_master.Single(m => m.ccm_userid == user.Id).ccm_id;
                    var ins = db.spoinscricoes.Single(i => i.ins_indid == ind.ind_id);
                    // Started today, the enrolment's last debit is the day before: start minus one
                    // day.
                    Assert.Equal(start.AddDays(-1), ins.ins_dataultdeb);
                }

                // The same package moved a week later.
                var changed = Ok("shoppingcart/update?id=" + user.Id + "&UserFinal=" + ind.ind_id, Activity(start.AddDays(7)));
                Assert.Equal(pac.pac_id, (int)changed["Activities"].Single()["PackageId"]);
                using (var db = EFLoader.LoadInstance())
                    Assert.Equal(start.AddDays(7), db.spoinscricoes.Single(i => i.ins_indid == ind.ind_id && i.ins_status == true).ins_inicio);

                // The delete route gets the activity as it now stands.
                var emptied = Ok("shoppingcart/delete?id=" + user.Id + "&UserFinal=" + ind.ind_id, Activity(start.AddDays(7)));
                Assert.Empty(emptied["Activities"]);
                using (var db = EFLoader.LoadInstance())
                    Assert.False(db.spoinscricoes.Any(i => i.ins_indid == ind.ind_id && i.ins_status == true));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Cart lines go before their masters, and debts in spoDividasInscricoes before
                    // the enrolments they point at.
                    foreach (var master in db.portalcarrinhocompras_master.Where(m => m.ccm_userid == user.Id).ToList())
                    {
                        db.portalcarrinhocompras.RemoveRange(master.portalcarrinhocompras);
                        db.portalcarrinhocompras_master.Remove(master);
                    }
                    var insIds = db.spoinscricoes.Where(i => i.ins_indid == ind.ind_id).Select(i => i.ins_id).ToList();
                    // Contains over the id list becomes an IN filter. din_insid is nullable, hence
                    // .Value.
                    db.spoDividasInscricoes.RemoveRange(db.spoDividasInscricoes.Where(d => insIds.Contains(d.din_insid.Value)));
                    db.spoinscricoes.RemoveRange(db.spoinscricoes.Where(i => i.ins_indid == ind.ind_id));
                    db.portalpacotes_taxas.RemoveRange(db.portalpacotes_taxas.Where(t => t.ptax_pacid == pac.pac_id));
                    // Removed with SQL by cat_taxid.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spotaxscategorias WHERE cat_taxid = @p0", tax.tax_id);
                    db.portalpacotes.Remove(db.portalpacotes.Find(pac.pac_id));
                    db.spotaxas.Remove(db.spotaxas.Find(tax.tax_id));
                    db.spocenproj.Remove(db.spocenproj.Find(cpr.cpr_id));
                    db.spoprojectos.Remove(db.spoprojectos.Find(proj.pro_id));
                    db.Users.Remove(db.Users.Find(user.Id));
                    db.spoindividuos.Remove(db.spoindividuos.Find(ind.ind_id));
                    db.SaveChanges();
                }
            }
        }

        // A member of a centre, born on 3 March, in state 2 since January, with a free-transit enrolment, one paid from the
        // free-use balance and a suspended one: each reporting count of the centre (or of its activity) counts him once.
        [Fact]
        public void Reporting_counts_follow_the_members_and_enrolments()
        {
            var centre = NewCentre();
            var day = DateTime.Today;
            // Born on 3 March, registered at the new centre, in state 2 from the first day of the
            // current year.
            var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Socio " + Guid.NewGuid().ToString("N"), ind_dtinsert = DateTime.Now, ind_dtnasc = new DateTime(1990, 3, 3),
                ind_cenidinsc = centre, ind_estado = 2, ind_dataestado = new DateTime(day.Year, 1, 1) };
            var proj = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Ginasio" };
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = centre, cpr_proid = proj.pro_id, cpr_status = true };
            // Runs from five days ago to five days ahead, so today falls inside it.
            var sus = new sposuspensoes { sus_id = Guid.NewGuid(), sus_indid = ind.ind_id, sus_status = true, sus_dadata = day.AddDays(-5), sus_adata = day.AddDays(5) };
            spotaxas Fee(string unidut, bool abateul) => new spotaxas { tax_id = Guid.NewGuid(), tax_cprid = cpr.cpr_id, tax_descricao = "Taxa", tax_unidmed = "Mensal", tax_tipo = "Regular",
                tax_preco = 20m, tax_status = true, tax_unidut = unidut, tax_abateul = abateul };
            // The first fee has tax_unidut "HLTT", the second tax_abateul, and the third neither.
            // The third one's enrolment is the suspended one.
            var fees = new[] { Fee("HLTT", false), Fee(null, true), Fee(null, false) };
            using (var db = EFLoader.LoadInstance())
            {
                db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro" });
                db.spoindividuos.Add(ind);
                db.spoprojectos.Add(proj);
                db.spocenproj.Add(cpr);
                db.sposuspensoes.Add(sus);
                foreach (var fee in fees)
                {
                    db.spotaxas.Add(fee);
                    // Each enrolment runs from a month before to a month after today. Only the
                    // enrolment on the third fee gets ins_susid.
                    db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = fee.tax_id, ins_cprid = cpr.cpr_id, ins_status = true,
                        ins_inicio = day.AddMonths(-1), ins_termino = day.AddMonths(1), ins_preco = 20m, ins_quant = 1m, ins_susid = fee == fees[2] ? sus.sus_id : (Guid?)null });
                }
                db.SaveChanges();
            }
            try
            {
                // The escapes make Start a JSON string whose value is the date wrapped in literal
                // quote characters, \"yyyy-MM-ddTHH:mm:ss\".
                string start = "\"Start\":\"\\\"" + day.ToString("s") + "\\\"\"";
                // Filtered by the centre-project id instead of the centre.
                string ofActivity = "{" + start + ",\"IdsLst\":[\"" + cpr.cpr_id + "\"]}";
                // Each count is 1 although the member holds three enrolments in this activity.
                Assert.Equal(1, (int)Ok("reporting/getltenrolled", ofActivity));
                Assert.Equal(1, (int)Ok("reporting/getulenrolled", ofActivity));
                Assert.Equal(1, (int)Ok("reporting/getsuspensions", ofActivity));
                // Month 3 and day 3 match the birth date. The filter is the centre id.
                Assert.Equal(1, (int)Ok("reporting/getbirthdays", "{\"Month\":3,\"Day\":3,\"IdsLst\":[\"" + centre + "\"]}"));
                // NoEnd with state 2 matches a state that began this year and is still held.
                Assert.Equal(1, (int)Ok("reporting/getusersstates", "{" + start + ",\"NoEnd\":true,\"StateTypes\":[2],\"IdsLst\":[\"" + centre + "\"]}"));
                var enrolled = (JArray)Ok("reporting/getreportingenrollments", "{" + start + ",\"IdsLst\":[\"" + centre + "\"]}");
                Assert.NotEmpty(enrolled);
                // Every row returned must have IsEnrolled true.
                Assert.All(enrolled, r => Assert.True((bool)r["IsEnrolled"]));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Enrolments go before their fees, the suspension, the centre-project row, the
                    // member and the centre they point at.
                    db.spoinscricoes.RemoveRange(db.spoinscricoes.Where(i => i.ins_indid == ind.ind_id));
                    foreach (var fee in fees)
                        db.spotaxas.Remove(db.spotaxas.Find(fee.tax_id));
                    db.sposuspensoes.Remove(db.sposuspensoes.Find(sus.sus_id));
                    db.spocenproj.Remove(db.spocenproj.Find(cpr.cpr_id));
                    db.spoprojectos.Remove(db.spoprojectos.Find(proj.pro_id));
                    db.spoindividuos.Remove(db.spoindividuos.Find(ind.ind_id));
                    db.spocentros.Remove(db.spocentros.Find(centre));
                    db.SaveChanges();
                }
            }
        }

        // A member enrolled at two centres: the enrolments list holds a row for each enrolment, each with its own centre.
        [Fact]
        public void Reporting_enrolments_list_each_enrolment_of_a_member()
        {
            var centres = new[] { NewCentre(), NewCentre() };
            var day = DateTime.Today;
            Guid indId, taxId;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db);
                var tax = NewMonthlyFee(db);
                foreach (var centre in centres)
                {
                    // A centre-project row without a project, one for each centre.
                    var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = centre, cpr_status = true };
                    db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro " + centre });
                    db.spocenproj.Add(cpr);
                    db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_cprid = cpr.cpr_id, ins_status = true,
                        ins_inicio = day.AddMonths(-1), ins_termino = day.AddMonths(1), ins_preco = 25m, ins_quant = 1m });
                }
                db.SaveChanges();
                indId = ind.ind_id; taxId = tax.tax_id;
            }
            try
            {
                var enrolled = (JArray)Ok("reporting/getreportingenrollments", "{\"Start\":\"\\\"" + day.ToString("s") + "\\\"\",\"IdsLst\":[\"" + centres[0] + "\",\"" + centres[1] + "\"]}");
                // Both lists are sorted before comparing, so the function must return exactly two
                // rows, one for each centre, and not merge the member's enrolments into one row.
                Assert.Equal(centres.OrderBy(c => c), enrolled.Select(r => (string)r["CenId"]).OrderBy(c => c));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Enrolments go before the centre-project rows and fee they point at, and the
                    // centres last.
                    db.spoinscricoes.RemoveRange(db.spoinscricoes.Where(i => i.ins_indid == indId));
                    db.spocenproj.RemoveRange(db.spocenproj.Where(c => centres.Contains(c.cpr_cenid)));
                    db.spotaxas.Remove(db.spotaxas.Find(taxId));
                    db.spoindividuos.Remove(db.spoindividuos.Find(indId));
                    db.spocentros.RemoveRange(db.spocentros.Where(c => centres.Contains(c.cen_id)));
                    db.SaveChanges();
                }
            }
        }
    }
}
