/*
 * Checks that renewing and listing enrolments through the web host, and a raw query read in a
 * transaction, work with several commands open on one connection. Each test seeds its own rows
 * keyed by fresh GUIDs, or by a centre code built from one, and calls the endpoint or runs the
 * commands. It asserts on the answer or the database and deletes the rows in finally through
 * Delete, so data from one test or run does not leak into another.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Xunit;

namespace ESPORT.Tests
{
    // The code starts commands (lazy loads, other queries, stored functions) while the rows of another query
    // are still being read, as SQL Server's multiple active result sets let it; the provider stand-in gives it that on
    // PostgreSQL.
    [Collection("web")]
    public class ActiveResultSetsTests
    {
        /// <summary>
        /// The web host is shared by the "web" xunit collection and injected by the constructor, so
        /// the tests in the collection reuse one running host.
        /// </summary>
        private readonly WebHost host;

        public ActiveResultSetsTests(WebHost host)
        {
            this.host = host;
        }

        private static void Delete(params (string Table, string Column, object Value)[] rows)
        {
            using (var db = EFLoader.LoadInstance())
                foreach (var row in rows)
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo." + row.Table + " WHERE " + row.Column + " = @p0", row.Value);
        }

        [Fact]
        public void Renewing_an_enrolment_answers_the_member_s_enrolments_with_the_renewal()
        {
            // "R" plus the first 8 hex digits of a new GUID gives a 9-character centre id unique
            // to this run, for example "R3f2a9c01".
            string centre = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var project = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Ginásio", pro_tipo = "T", pro_status = true };
            var cenproj = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = centre, cpr_proid = project.pro_id, cpr_status = true };
            var member = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Ana Sousa", ind_dtinsert = DateTime.Now };
            // The fee runs from a year ago to a year ahead, so it is in force on the day the
            // renewal is made.
            var fee = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Mensal Ginásio", tax_tipo = "Regular", tax_unidmed = "Mensal", tax_unidmedren = "Mensal", tax_unidut = "pessoa", tax_cprid = cenproj.cpr_id,
                tax_inicio = DateTime.Today.AddYears(-1), tax_termino = DateTime.Today.AddYears(1) };
            var court = new sporecintos { rec_id = Guid.NewGuid(), rec_nome = "Campo 1", rec_status = true };
            // The link is added through the court's collection, so EF fills the court's id into
            // the sporectaxas row on insert.
            court.sporectaxas.Add(new sporectaxas { rtax_taxid = fee.tax_id, rtax_status = true });
            // This enrolment is current: it started 20 days ago, ends in 10, was last debited 21
            // days ago, and is neither renewed (0) nor cancelled.
            var enrolment = new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = member.ind_id, ins_cprid = cenproj.cpr_id, ins_txpid = fee.tax_id, ins_status = true,
                ins_inicio = DateTime.Today.AddDays(-20), ins_termino = DateTime.Today.AddDays(10), ins_dataultdeb = DateTime.Today.AddDays(-21), ins_jarenovou = 0, ins_jacancelou = false };
            using (var db = EFLoader.LoadInstance())
            {
                db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro " + centre });
                db.spoprojectos.Add(project);
                db.spocenproj.Add(cenproj);
                db.spoindividuos.Add(member);
                db.spotaxas.Add(fee);
                db.sporecintos.Add(court);
                db.spoinscricoes.Add(enrolment);
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("enrollments/renewenrollment/" + member.ind_id, "{\"InsId\":\"" + enrolment.ins_id + "\"}");
                Assert.True(answer.Status == 200, answer.Body);
                var list = WebHost.Read<List<Enrollment>>(answer.Body);
                Assert.Equal(2, list.Count);
                // The original enrolment comes back marked as renewed (1). The other entry in the
                // two-item list is the new one.
                Assert.Equal(1, list.Single(e => e.Id == enrolment.ins_id).Renewed);
                Enrollment renewal = list.Single(e => e.Id != enrolment.ins_id);
                // The renewal starts the day after the old end. With ins_termino at today+10, the
                // renewal's local calendar date must be today+11. Converting to local time before
                // taking Date compares calendar days.
                Assert.Equal(enrolment.ins_termino.Value.AddDays(1), renewal.Date.Value.ToLocalTime().Date);
                Assert.Equal(centre, renewal.CenterId);
                Assert.Equal("Mensal Ginásio", renewal.Description);
                var reservations = host.Post("user/getuserreservations/" + member.ind_id, "{}");
                // The renewal's id must appear somewhere in the member's reservations answer. This
                // is a plain text search of the body.
                Assert.True(reservations.Status == 200 && reservations.Body.Contains(renewal.Id.ToString()), reservations.Body);
            }
            finally
            {
                // Enrolments are deleted by member rather than by id, which also removes the
                // renewal, whose id the test only learns from the answer.
                Delete(("spoinscricoes", "ins_indid", member.ind_id), ("sporectaxas", "rtax_taxid", fee.tax_id), ("sporecintos", "rec_id", court.rec_id),
                    ("spotaxas", "tax_id", fee.tax_id), ("spocenproj", "cpr_id", cenproj.cpr_id),
                    ("spoprojectos", "pro_id", project.pro_id), ("spocentros", "cen_id", centre), ("spoindividuos", "ind_id", member.ind_id));
            }
        }

        // An enrolment without a fee is listed (project "M") and renewed (project "T") with no fee data and not renewable.
        [Fact]
        public void Enrolments_without_a_fee_are_listed_and_renewed()
        {
            string centre = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var projects = new[] { new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Natação", pro_tipo = "M", pro_status = true },
                new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Ginásio", pro_tipo = "T", pro_status = true } };
            var cenprojs = projects.Select(p => new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = centre, cpr_proid = p.pro_id, cpr_status = true }).ToArray();
            var member = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Rita Matos", ind_dtinsert = DateTime.Now };
            // Neither enrolment has ins_txpid set, so both are without a fee. One is on the "M"
            // project and one on the "T" project.
            var enrolments = cenprojs.Select(c => new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = member.ind_id, ins_cprid = c.cpr_id, ins_status = true,
                ins_inicio = DateTime.Today.AddDays(-20), ins_termino = DateTime.Today.AddDays(10), ins_jarenovou = 0, ins_jacancelou = false }).ToArray();
            using (var db = EFLoader.LoadInstance())
            {
                db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro " + centre });
                db.spoprojectos.AddRange(projects);
                db.spocenproj.AddRange(cenprojs);
                db.spoindividuos.Add(member);
                db.spoinscricoes.AddRange(enrolments);
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("enrollments/userenrollments/" + member.ind_id, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                // Single requires that exactly one enrolment is listed, and the next line requires
                // it to be the one on the "M" project.
                Enrollment listed = WebHost.Read<List<Enrollment>>(answer.Body).Single();
                Assert.Equal(enrolments[0].ins_id, listed.Id);
                Assert.Null(listed.Tax);
                Assert.False(listed.CanEnrollWithSchedules);
                answer = host.Post("enrollments/renewenrollment/" + member.ind_id, "{\"InsId\":\"" + enrolments[1].ins_id + "\"}");
                Assert.True(answer.Status == 200, answer.Body);
                var list = WebHost.Read<List<Enrollment>>(answer.Body);
                Assert.Equal(2, list.Count);
                // After renewing the "T" enrolment, neither it nor the other entry may be marked
                // IsUl or CanEnrollWithSchedules.
                Assert.All(list, e => Assert.False(e.IsUl || e.CanEnrollWithSchedules));
            }
            finally
            {
                // The centre-project links are deleted by centre, which covers both links at once.
                Delete(("spoinscricoes", "ins_indid", member.ind_id), ("spocenproj", "cpr_cenid", centre),
                    ("spoprojectos", "pro_id", projects[0].pro_id), ("spoprojectos", "pro_id", projects[1].pro_id), ("spocentros", "cen_id", centre), ("spoindividuos", "ind_id", member.ind_id));
            }
        }

        // While the rows of a raw query are read inside a transaction: a lazy load, a stored function with an out parameter
        // and a write for each row; a smallint column read as Int32; the rollback undoes the writes.
        [Fact]
        public void Commands_run_while_the_rows_of_a_raw_query_are_read_in_a_transaction()
        {
            var member = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Rui Lopes", ind_dtinsert = DateTime.Now };
            var fee = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M" };
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(member);
                db.spotaxas.Add(fee);
                // Two enrolments of the same member under the same fee, each priced 25 with
                // quantity 1, starting 1 January 2024.
                for (var i = 0; i < 2; i++)
                    db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = member.ind_id, ins_txpid = fee.tax_id, ins_tipo = "M", ins_status = true,
                        ins_inicio = new DateTime(2024, 1, 1), ins_preco = 25m, ins_quant = 1m });
                db.SaveChanges();
            }
            try
            {
                using (var db = EFLoader.LoadInstance())
                {
                    using (var transaction = db.Database.BeginTransaction())
                    {
                        var read = 0;
                        // SqlQuery is enumerated lazily, so its reader stays open on the
                        // connection while each loop body runs Find, a lazy load, the stored
                        // function and SaveChanges.
                        foreach (var insId in db.Database.SqlQuery<Guid>("SELECT ins_id FROM dbo.spoinscricoes WHERE ins_indid = @p0", member.ind_id))
                        {
                            // Find returns the tracked entity and goes to the database when the
                            // context is not already tracking it. Reading spotaxas on the next
                            // line then triggers a lazy load.
                            var enrolment = db.spoinscricoes.Find(insId);
                            Assert.Equal("Mensalidade", enrolment.spotaxas.tax_descricao);
                            // The ObjectParameter receives the function's out value, the member's
                            // total debt, which is read after enumerating the result.
                            var total = new ObjectParameter("ValorTotalEmDivida", typeof(decimal));
                            // Both dates are 15 March 2024. The function is asked about the whole
                            // member, so each pass counts the debts of both enrolments.
                            var debts = db.spo_selectDividasIndividuo(false, member.ind_id, new DateTime(2024, 3, 15), new DateTime(2024, 3, 15), null, null, null, true, false, null, false, total);
                            Assert.Equal(6, debts.Count());
                            // 150 is 6 × 25, the price of each enrolment. The counts stay the same
                            // on the second pass after the first pass's write.
                            Assert.Equal(150m, Convert.ToDecimal(total.Value));
                            // The write is saved while the outer reader is still open and inside
                            // the transaction. Reaching two passes on the next check shows the
                            // reader survived it.
                            enrolment.ins_jarenovou = 1;
                            db.SaveChanges();
                            read++;
                        }
                        Assert.Equal(2, read);
                        Assert.Equal(new[] { 1, 1 }, db.Database.SqlQuery<int>("SELECT ins_jarenovou FROM dbo.spoinscricoes WHERE ins_indid = @p0", member.ind_id));
                        // The rollback undoes both writes. A fresh context below sees
                        // ins_jarenovou back at null, as it was seeded.
                        transaction.Rollback();
                    }
                }
                using (var db = EFLoader.LoadInstance())
                    Assert.All(db.spoinscricoes.Where(i => i.ins_indid == member.ind_id).ToList(), i => Assert.Null(i.ins_jarenovou));
            }
            finally
            {
                // The enrolments go first, before the fee and member they reference.
                Delete(("spoinscricoes", "ins_indid", member.ind_id), ("spotaxas", "tax_id", fee.tax_id), ("spoindividuos", "ind_id", member.ind_id));
            }
        }
    }
}
