/*
 * Exercises web endpoints against the database: enrolment class moves and their cancellation, the
 * countries and postal-code lists, and the licence, ERP and SSO settings. Each test first inserts
 * its own rows, keyed by new GUIDs, random codes or a unique tag. It then posts JSON through the
 * shared WebHost and asserts both the answer and the rows read back through fresh EFLoader
 * contexts. A finally block deletes what was added, so a failed assertion does not leave rows
 * behind. Enrolled and RemoveEnrolment pair up: the tuple returned by the first holds every key
 * the second needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Xunit;

namespace ESPORT.Tests
{
    // Jobs that read the settings rows of db/04_settings.sql (spoconf 4100, the form queries) on a fresh start.
    [Collection("web")]
    public class SettingsTests
    {
        /// <summary>
        /// Shared by every test class in the "web" collection; xUnit passes it to the constructor.
        /// </summary>
        private readonly WebHost host;

        public SettingsTests(WebHost host)
        {
            this.host = host;
        }

        /// <summary>A member enrolled in one weekly class moves to another: the old one ends the day before, the new one starts.
        /// Asked as a waiting-list entry, the old one stays and only the waiting-list row is added.</summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void A_member_moves_an_enrolment_to_another_class_schedule(bool waitingList)
        {
            var today = DateTime.Today;
            // Two classes on offer, an enrolment that began 30 days ago, and one schedule row on
            // class 0 running from today-30 to today+60.
            var e = Enrolled(2, -30, (0, -30, 60));
            try
            {
                // Moves the enrolment to class 1 as of today, either directly or as a waiting-list
                // entry.
                var answer = host.Post("changeschedule/changeuserschedule", Move(e.Ins, e.Homs[1], waitingList));
                Assert.True(answer.Status == 200, answer.Body);
                if (waitingList)
                {
                    // A waiting-list move answers with an empty list, since no schedule row is
                    // created yet.
                    Assert.Empty(WebHost.Read<List<Schedule>>(answer.Body));
                    // Copied to a local so the database query below compares a plain value instead
                    // of indexing into an array.
                    var newHom = e.Homs[1];
                    using (var db = EFLoader.LoadInstance())
                    {
                        // The old row keeps the enrolment's end (today+60) rather than being cut
                        // short.
                        Assert.Equal(e.End, db.spoinshorarios.Single(h => h.inh_insid == e.Ins).inh_termino);
                        Assert.True(db.spoespera.Any(w => w.esp_indid == e.Ind && w.esp_homid == newHom));
                    }
                    return;
                }
                // A direct move answers with just the new class.
                Assert.Equal(e.Homs[1], WebHost.Read<List<Schedule>>(answer.Body).Single().Id);
                using (var db = EFLoader.LoadInstance())
                {
                    var schedules = db.spoinshorarios.Where(h => h.inh_insid == e.Ins).ToList();
                    // The old class ends yesterday and the new one starts today, so the two rows
                    // meet without overlapping.
                    Assert.Equal(today.AddDays(-1), schedules.Single(h => h.inh_homid == e.Homs[0]).inh_termino);
                    Assert.Equal(today, schedules.Single(h => h.inh_homid == e.Homs[1]).inh_inicio);
                }
            }
            finally
            {
                // Runs even when an assertion fails, removing the rows the endpoint added as well
                // as the seeded ones.
                RemoveEnrolment(e);
            }
        }

        /// <summary>A member enrolled from <paramref name="started"/> days ago to 60 days ahead, with <paramref name="classes"/> weekly classes on
        /// offer and a schedule row for each of <paramref name="rows"/>: the class, and the days from today that its row starts and ends.</summary>
        private static (Guid Ind, Guid Ins, Guid[] Homs, Guid Tax, Guid Cpr, Guid Pro, DateTime? End) Enrolled(int classes, int started, params (int Class, int From, int To)[] rows)
        {
            var today = DateTime.Today;
            // A GUID in the name keeps repeated runs from colliding with earlier members.
            var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Socio " + Guid.NewGuid().ToString("N"), ind_dtinsert = DateTime.Now };
            var pro = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Natacao" };
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = "ONL", cpr_proid = pro.pro_id, cpr_status = true };
            var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_cprid = cpr.cpr_id, tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M", tax_preco = 30m, tax_status = true, tax_nXpsemanahor = 1 };
            var ins = new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_cprid = cpr.cpr_id, ins_status = true,
                ins_inicio = today.AddDays(started), ins_termino = today.AddDays(60), ins_preco = 30m, ins_quant = 1m };
            // One new id per class; rows refer to classes by their index in this array.
            var homs = Enumerable.Range(0, classes).Select(i => Guid.NewGuid()).ToArray();
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(ind);
                db.spoprojectos.Add(pro);
                db.spocenproj.Add(cpr);
                db.spotaxas.Add(tax);
                db.spoinscricoes.Add(ins);
                foreach (var hom in homs)
                {
                    // Each class and its weekly detail span 90 days on either side of today, so
                    // any move date the tests use falls inside them.
                    db.spohorarios_master.Add(new spohorarios_master { hom_id = hom, hom_status = true, hom_cenid = "ONL", hom_cprid = cpr.cpr_id, hom_taxid = tax.tax_id,
                        hom_descricao = "Aula", hom_inicio = today.AddDays(-90), hom_termino = today.AddDays(90), hom_controlovagas = false });
                    db.spohorarios_detalhe.Add(new spohorarios_detalhe { hod_id = Guid.NewGuid(), hod_homid = hom, hod_status = true, hod_diasemana = 2,
                        hod_horaini = "10:00", hod_horafim = "11:00", hod_dataini = today.AddDays(-90), hod_datafim = today.AddDays(90) });
                }
                // Each tuple becomes a schedule row: for example, (1, -30, 60) puts class Homs[1]
                // from today-30 to today+60.
                foreach (var row in rows)
                    db.spoinshorarios.Add(new spoinshorarios { inh_id = Guid.NewGuid(), inh_insid = ins.ins_id, inh_homid = homs[row.Class], inh_inicio = today.AddDays(row.From), inh_termino = today.AddDays(row.To) });
                // All rows are inserted by one SaveChanges.
                db.SaveChanges();
            }
            // End is the enrolment's own end, today+60, which tests compare against untouched or
            // restored rows.
            return (ind.ind_id, ins.ins_id, homs, tax.tax_id, cpr.cpr_id, pro.pro_id, ins.ins_termino);
        }

        /// <summary>
        /// Deletes by key with raw SQL, so it also catches schedule and waiting-list rows the
        /// endpoints added. Rows go in reverse order of their references: schedules and waiting
        /// list, class details before their masters, then enrolment, tax, cenproj, project and
        /// member.
        /// </summary>
        private static void RemoveEnrolment((Guid Ind, Guid Ins, Guid[] Homs, Guid Tax, Guid Cpr, Guid Pro, DateTime? End) e)
        {
            using (var db = EFLoader.LoadInstance())
            {
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoinshorarios WHERE inh_insid = @p0", e.Ins);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoespera WHERE esp_indid = @p0", e.Ind);
                foreach (var hom in e.Homs)
                {
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spohorarios_detalhe WHERE hod_homid = @p0", hom);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spohorarios_master WHERE hom_id = @p0", hom);
                }
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoinscricoes WHERE ins_id = @p0", e.Ins);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spotaxas WHERE tax_id = @p0", e.Tax);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocenproj WHERE cpr_id = @p0", e.Cpr);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprojectos WHERE pro_id = @p0", e.Pro);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", e.Ind);
            }
        }

        /// <summary>
        /// Builds the move request: the one target class in ItemIds, Date set to today and MinDate
        /// to 60 days back, both in sortable "s" format.
        /// </summary>
        private static string Move(Guid ins, Guid hom, bool waitingList = false) => "{\"InsId\":\"" + ins + "\",\"ItemIds\":[\"" + hom + "\"],\"Date\":\"" + DateTime.Today.ToString("s")
            + "\",\"MinDate\":\"" + DateTime.Today.AddDays(-60).ToString("s") + "\",\"IsWaitingList\":" + (waitingList ? "true" : "false") + ",\"Language\":\"pt\"}";

        /// <summary>On an enrolment with an earlier, ended class, a move ends only the current class, and cancelling the move
        /// gives back only that class its end: the earlier one stays ended.</summary>
        [Fact]
        public void A_cancelled_move_restores_the_class_it_ended_and_leaves_an_earlier_ended_class_ended()
        {
            var today = DateTime.Today;
            // Class 0 ran from today-60 to today-31, class 1 runs from today-30 to today+60, and
            // class 2 has no row yet.
            var e = Enrolled(3, -60, (0, -60, -31), (1, -30, 60));
            try
            {
                // Moving to class 2 should end only the current class 1 row.
                var moved = host.Post("changeschedule/changeuserschedule", Move(e.Ins, e.Homs[2]));
                Assert.True(moved.Status == 200, moved.Body);
                Guid newRow;
                using (var db = EFLoader.LoadInstance())
                {
                    var schedules = db.spoinshorarios.Where(h => h.inh_insid == e.Ins).ToList();
                    // The already-ended class 0 row keeps its end of today-31.
                    Assert.Equal(today.AddDays(-31), schedules.Single(h => h.inh_homid == e.Homs[0]).inh_termino);
                    Assert.Equal(today.AddDays(-1), schedules.Single(h => h.inh_homid == e.Homs[1]).inh_termino);
                    // The new row's id, not its class id, is what the cancel request takes in
                    // ItemIds.
                    newRow = schedules.Single(h => h.inh_homid == e.Homs[2]).inh_id;
                }

                var cancelled = host.Post("changeschedule/deleteuserschedule", "{\"InsId\":\"" + e.Ins + "\",\"ItemIds\":[\"" + newRow + "\"],\"IsWaitingList\":false,\"Language\":\"pt\"}");
                Assert.True(cancelled.Status == 200, cancelled.Body);
                using (var db = EFLoader.LoadInstance())
                {
                    var schedules = db.spoinshorarios.Where(h => h.inh_insid == e.Ins).ToList();
                    // The cancel deletes the new row, leaving the two seeded ones.
                    Assert.Equal(2, schedules.Count);
                    Assert.Equal(today.AddDays(-31), schedules.Single(h => h.inh_homid == e.Homs[0]).inh_termino);
                    // Class 1 gets back its original end of today+60, while class 0 stays at
                    // today-31.
                    Assert.Equal(e.End, schedules.Single(h => h.inh_homid == e.Homs[1]).inh_termino);
                }
            }
            finally
            {
                RemoveEnrolment(e);
            }
        }

        /// <summary>A member moving back to a class whose row on the enrolment ended earlier gets a new row of it from the move's day.</summary>
        [Fact]
        public void A_member_moves_back_to_a_class_that_ended_earlier_on_the_enrolment()
        {
            var today = DateTime.Today;
            // Same layout as the cancel test, but the move goes back to class 0, which already has
            // an ended row.
            var e = Enrolled(3, -60, (0, -60, -31), (1, -30, 60));
            try
            {
                var moved = host.Post("changeschedule/changeuserschedule", Move(e.Ins, e.Homs[0]));
                Assert.True(moved.Status == 200, moved.Body);
                // The answer names class 0, the class moved back to.
                Assert.Equal(e.Homs[0], WebHost.Read<List<Schedule>>(moved.Body).Single().Id);
                using (var db = EFLoader.LoadInstance())
                {
                    var schedules = db.spoinshorarios.Where(h => h.inh_insid == e.Ins).ToList();
                    Assert.Equal(today.AddDays(-1), schedules.Single(h => h.inh_homid == e.Homs[1]).inh_termino);
                    // Class 0 now has two rows, told apart by their start: the earlier one,
                    // starting before today, keeps its end of today-31.
                    Assert.Equal(today.AddDays(-31), schedules.Single(h => h.inh_homid == e.Homs[0] && h.inh_inicio < today).inh_termino);
                    // The new class 0 row starts today and runs to the enrolment's end.
                    Assert.Equal(e.End, schedules.Single(h => h.inh_homid == e.Homs[0] && h.inh_inicio == today).inh_termino);
                }
            }
            finally
            {
                RemoveEnrolment(e);
            }
        }

        /// <summary>The countries form and the postal codes' dynamic query list the rows of their tables, sorted by text.</summary>
        [Fact]
        public void The_countries_form_and_the_postal_codes_query_list_their_tables_rows()
        {
            // Random short codes, since these keys are codes rather than GUIDs. Next(100, 999)
            // excludes 999, giving postal codes 9100-001 to 9998-001.
            string country = "Q" + (char)('A' + new Random().Next(26)), postal = "9" + new Random().Next(100, 999) + "-001";
            using (var db = EFLoader.LoadInstance())
            {
                db.spopaises.Add(new spopaises { pai_ISO31661_alpha_2 = country, pai_descricao = "Pais " + country, pai_status = true, pai_dtinsert = DateTime.Now });
                db.spocodpostal.Add(new spocodpostal { cp_codigo = postal, cp_descricao = "LUGAR", cp_localidade = "Lugar" });
                db.SaveChanges();
            }
            try
            {
                var countries = host.Post("countries/getcountriesform", "{}");
                Assert.True(countries.Status == 200, countries.Body);
                var c = WebHost.Read<List<FormularioBDContainer>>(countries.Body);
                // The countries form gives the ISO code as Valor and the description as Texto.
                Assert.Equal("Pais " + country, c.Single(r => r.Valor == country).Texto);

                // DynamicFormQuestion 0 is the query this test expects to list postal codes.
                var postals = host.Post("forms/getdymanicqueries", "{\"DynamicFormQuestion\":0}");
                Assert.True(postals.Status == 200, postals.Body);
                var p = WebHost.Read<List<FormularioBDContainer>>(postals.Body).Single(r => r.Valor == postal);
                // Texto joins the code and description with a space, for example "9123-001 LUGAR",
                // and Grupo holds the locality.
                Assert.Equal(postal + " LUGAR", p.Texto);
                Assert.Equal("Lugar", p.Grupo);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spopaises WHERE pai_iso31661_alpha_2 = @p0", country);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocodpostal WHERE cp_codigo = @p0", postal);
                }
            }
        }

        // The active licence rows and the ERP entry read from spoconf 700-706 (name and date of 700, link of 701,
        // code of 704); the SSO row that start-up reads; a wrong or empty licence key refused.
        [Fact]
        public void Licences_the_SSO_row_and_the_licence_check_answer_the_settings_rows()
        {
            // The tag makes every name, code and link unique, so Single finds exactly the test's
            // rows among any existing ones.
            string tag = Guid.NewGuid().ToString("N");
            // A fixed stamp written into spo_dtmodified, expected back as the ERP entry's Date.
            var stamp = DateTime.Today.AddHours(9);
            // Active but not licensed, so the answer should show Status true and IsLicensed false.
            var active = new licenciamento { lic_nomeproduto = "Produto " + tag, lic_status = true, lic_licenciado = false, lic_licenca = "Codigo " + tag, lic_link = "https://a.example.org/" + tag };
            var inactive = new licenciamento { lic_nomeproduto = "Antigo " + tag, lic_status = false };
            var sso = new spointegracoes { int_tipo = 12, int_ativo = true, int_descricao = "SSO " + tag, int_endpointGET = "https://idp.example.org/" + tag, int_username = "u" + tag };
            using (var db = EFLoader.LoadInstance())
            {
                db.licenciamento.Add(active);
                db.licenciamento.Add(inactive);
                db.spointegracoes.Add(sso);
                db.SaveChanges();
                // Rows 700-706 that the database holds step aside and come back afterwards; the test's go in from 706 down, so
                // the entry must read them in id order, not in the order they are stored.
                db.Database.ExecuteSqlCommand("UPDATE dbo.spoconf SET spo_id = spo_id + 1000000 WHERE spo_id BETWEEN 700 AND 706");
                // Inserts id 706 first, down to 700, with id 700+k valued "Erp{k} tag": 700 gets
                // Erp0, 701 Erp1 and 704 Erp4.
                for (int i = 0; i < 7; i++)
                    db.Database.ExecuteSqlCommand("INSERT INTO dbo.spoconf (spo_id, spo_desc, spo_valor, spo_dtmodified) VALUES (@p0, @p1, @p2, @p3)", 706 - i, "ERP", "Erp" + (6 - i) + " " + tag, stamp);
            }
            try
            {
                var all = host.Post("licenses/getlicenses", "{}");
                Assert.True(all.Status == 200, all.Body);
                var licenses = WebHost.Read<List<License>>(all.Body);
                // The ERP entry appears in the list with Id 700, next to the licenciamento rows.
                License mine = licenses.Single(l => l.Id == active.lic_id), erp = licenses.Single(l => l.Id == 700);
                Assert.Equal(("Produto " + tag, "Codigo " + tag, active.lic_link, true, false), (mine.Name, mine.Code, mine.Link, mine.Status, mine.IsLicensed));
                Assert.DoesNotContain(licenses, l => l.Id == inactive.lic_id);
                // Name comes from row 700, Link from 701, Code from 704, and Date from 700's
                // stamp; Status and IsLicensed are both true.
                Assert.Equal(("Erp0 " + tag, "Erp1 " + tag, "Erp4 " + tag, true, true, stamp), (erp.Name, erp.Link, erp.Code, erp.Status, erp.IsLicensed, erp.Date));
                var one = host.Post("licenses/getlicenses/" + active.lic_id, "{}");
                // Asking for a single licence returns that licence followed by the ERP entry.
                Assert.Equal(new[] { active.lic_id, 700 }, WebHost.Read<List<License>>(one.Body).Select(l => l.Id));

                // Init answers 200 with an empty body, and runs before getsso so the SSO row is
                // read at start-up.
                Assert.Equal((200, ""), host.Post("configurations/init", "{}"));
                var answer = host.Post("configurations/getsso", "{}");
                Assert.True(answer.Status == 200, answer.Body);
                var row = WebHost.Read<ESPORT.Interfaces.Config.Integration>(answer.Body);
                Assert.Equal((sso.int_id, "SSO " + tag, sso.int_endpointGET, "u" + tag), (row.int_id, row.int_descricao, row.int_endpointGET, row.int_username));

                // Both a wrongly formed key and an empty one get a 200 answer with the body
                // "false".
                foreach (string key in new[] { "ABCDE-FGHIJ", "" })
                    Assert.Equal((200, "false"), host.Post("configurations/checklicense", "{\"countryCode\":\"PT\",\"vatNo\":\"500000000\",\"productCode\":\"Produto " + tag + "\",\"license\":\"" + key + "\"}"));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The test's rows must be deleted before the originals shift back, or the
                    // returning ids 700-706 would clash with them.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoconf WHERE spo_id BETWEEN 700 AND 706");
                    db.Database.ExecuteSqlCommand("UPDATE dbo.spoconf SET spo_id = spo_id - 1000000 WHERE spo_id BETWEEN 1000700 AND 1000706");
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.licenciamento WHERE lic_id IN (@p0, @p1)", active.lic_id, inactive.lic_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spointegracoes WHERE int_id = @p0", sso.int_id);
                }
            }
        }
    }
}
