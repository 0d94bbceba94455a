/*
 * Exercises SQL that runs outside the Entity Framework model, through two paths. The first seeds a
 * member with a suspension enrolment and issues its invoice through Dividas.doInvoiceIssue inside
 * a transaction, then checks the session counts that SQL writes. The second runs a report query
 * through the web host. Each test creates its own rows under fresh Guids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.DataModel;
using Xunit;

namespace ESPORT.Tests
{
    // Raw SQL that the code runs on its own PostgreSQL connection: the sessions of a period when a session-counted
    // fee is issued, and a report query run through the web host.
    [Collection("web")]
    public class RawSqlTests
    {
        private readonly WebHost host;

        public RawSqlTests(WebHost host)
        {
            this.host = host;
        }

        // A member's suspension enrolment (type S) on a fee that counts 8 sessions a month, issued through
        // Dividas.doInvoiceIssue as ESPORT.BLLv3's Payments calls it: the line deducts the month's sessions
        // (dbo.spof_selectSessoesPeriodo) and, on its first payment, the suspended enrolment's accumulated sessions go down by them.
        [Fact]
        public void Session_fee_of_a_suspension_deducts_the_sessions_of_the_period()
        {
            var centre = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Everything is aligned to the first day of the current month, so the period issued is
            // exactly this month.
            var start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var operatorId = Guid.NewGuid();
            Guid indId, insId, suspendedId;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Socio " + Guid.NewGuid().ToString("N"), ind_nomecartao = "Socio", ind_dtinsert = DateTime.Now };
                var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Sessoes", tax_unidmed = "M", tax_tipo = "M", tax_preco = 25m, tax_ivacod = 4, tax_perciva = 23m,
                    tax_acumulasessoes = true, tax_quant = 8m };
                db.spoindividuos.Add(ind);
                db.spotaxas.Add(tax);
                // The suspended enrolment has 20 accumulated sessions; the issued line's 8 are
                // deducted from these.
                var suspended = new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_status = true, ins_pago = 1,
                    ins_inicio = start.AddMonths(-3), ins_preco = 25m, ins_quant = 1m, ins_qtacumulada = 20m };
                db.spoinscricoes.Add(suspended);
                // The type S enrolment points at the suspended one through ins_susinsid. Its last
                // debit is the day before the month starts and it ends on the month's last day, so
                // this month is the one due. For example, starting 1 March gives a last debit on
                // the last day of February and an end on 31 March.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_status = true, ins_tipo = "S",
                    ins_susinsid = suspended.ins_id, ins_inicio = start, ins_termino = start.AddMonths(1).AddDays(-1), ins_dataultdeb = start.AddDays(-1),
                    ins_preco = 25m, ins_quant = 1m, ins_ivacod = 4, ins_ivaperc = 23m });
                // The centre needs a document type for the invoice that doInvoiceIssue issues.
                db.spotdocumentos.Add(new spotdocumentos { tdo_empid = 1, tdo_deleg = centre, tdo_codtd = "VD", tdo_descricao = "Fatura-Recibo" });
                // ON CONFLICT DO NOTHING lets a VISA payment way that is already present stay as
                // it is, so reruns do not fail on the insert.
                db.Database.ExecuteSqlCommand("INSERT INTO dbo.spomeiospagamento (mp_id, mp_descricao, mp_sigla, mp_selfservice) VALUES (@p0, 'VISA', 'VS', true) ON CONFLICT DO NOTHING",
                    (int)ESPORT.Enums.PaymentType.VISA);
                db.SaveChanges();
                indId = ind.ind_id;
                suspendedId = suspended.ins_id;
                // The S enrolment's id is read after SaveChanges, and is used to filter debts and
                // to find the issued line.
                insId = db.spoinscricoes.Where(i => i.ins_indid == indId && i.ins_tipo == "S").Select(i => i.ins_id).Single();
            }

            using (var db0 = EFLoader.LoadInstance())
            {
                // A using variable is read-only in C#, so it cannot be passed by ref; the copy is
                // what doInvoiceIssue receives and may replace.
                var db = db0;
                var debts = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, indId, start, start, inscid: insId);
                var paymentWays = ESPORT.BLL.MeiosPagamento.GetAllPWaysSelfService();
                var visa = paymentWays.First(n => n.mp_id == (int)ESPORT.Enums.PaymentType.VISA);
                // One VISA payment equal to the billable level-2 debts pays the invoice in full,
                // which is the first payment that triggers the deduction.
                var total = debts.Where(d => d.HierarchyLevel == 2 && d.BILL).Sum(d => d.BillValue);
                var payments = new List<ESPORT.BLL.PaymentData> { new ESPORT.BLL.PaymentData { P_Index = 0, P_ID = visa.mp_id, P_Description = visa.mp_descricao, P_Value = total, P_Date = DateTime.Today } };
                var indData = db.spo_selectIndividuo(indId, null).First();
                var conf = new ESPORT.BLL.Configuration();
                conf.GetConf(200);
                try { db.Database.Connection.Open(); } catch { }
                // Issue, save and commit happen in this order on one transaction; without Commit
                // nothing written would be visible to the checks below.
                using (var transaction = db.Database.BeginTransaction())
                {
                    ESPORT.BLL.Dividas.doInvoiceIssue(indId, false, payments, "", "0", debts, centre, indData, paymentWays, conf,
                        new ESPORT.BLL.Seller(operatorId, indData.IND_NOMECARTAO), operatorId, db.Database.Connection.ConnectionString.ToString(), out _, out _, ref db);
                    db.SaveChanges();
                    transaction.Commit();
                }
            }

            using (var db = EFLoader.LoadInstance())
            {
                // The line records the month's 8 sessions as -8, and the suspended enrolment drops
                // from 20 to 12.
                var line = db.spodocumentos_detalhe.Single(d => d.cde_centro == centre && d.cde_insid == insId);
                Assert.Equal(-8, line.cde_nsessoes);
                Assert.Equal(12m, db.spoinscricoes.Where(i => i.ins_id == suspendedId).Select(i => i.ins_qtacumulada).Single());
            }
        }

        // A report's query run on the connection it names, through reporting/getdataset: the answer holds its rows.
        [Fact]
        public void Report_query_returns_its_rows_through_the_web_host()
        {
            var name = "Relatorio " + Guid.NewGuid().ToString("N");
            var id = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = id, ind_nome = name, ind_dtinsert = DateTime.Now });
                db.SaveChanges();
            }
            try
            {
                // The individual's id is embedded in the query, so the answer can only hold the
                // row this test created.
                var query = "SELECT ind_nome FROM dbo.spoindividuos WHERE ind_id = '" + id + "'";
                var (status, body) = host.Post("reporting/getdataset", "{\"Query\":\"" + query + "\",\"ConnectionName\":\"ESDataModel\"}");
                Assert.True(status == 200, body);
                Assert.Contains(name, body);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", id);
            }
        }
    }
}
