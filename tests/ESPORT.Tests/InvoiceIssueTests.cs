/*
 * Issues an invoice-receipt for a member's monthly debt and checks what it writes. A member, a
 * monthly fee and an open enrolment at 25 with 23% VAT are seeded, along with a "VD" document type
 * for a fresh centre and the VISA payment method. The debts, card payment line, member data,
 * configuration and seller are gathered on one context, and doInvoiceIssue runs in a transaction.
 * A new context then finds one master, one detail line and 25 paid, and no remaining debt for the
 * enrolment.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using ESPORT.DataModel;
using Xunit;

namespace ESPORT.Tests
{
    // A member's debt paid by card and issued as an invoice-receipt through Dividas.doInvoiceIssue,
    // with the arguments in the form ESPORT.BLLv3's Payments gives them.
    public class InvoiceIssueTests
    {
        [Fact]
        public void Member_debt_issued_as_invoice_receipt_and_settled()
        {
            // "T" plus 8 hex digits gives a centre code used only by this run, so the master,
            // detail and payment queries below match only this test's rows.
            var centre = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The first day of the current month. For example, on the 17th, start is the 1st and
            // the last debit is the last day of the previous month.
            var start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var operatorId = Guid.NewGuid();
            Guid indId, insId;
            using (var db = EFLoader.LoadInstance())
            {
                // An open monthly enrolment from the 1st of this month, last debited the day before (as Enrollments sets it).
                var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Socio " + Guid.NewGuid().ToString("N"), ind_nomecartao = "Socio", ind_dtinsert = DateTime.Now };
                var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M", tax_preco = 25m, tax_ivacod = 4, tax_perciva = 23m };
                db.spoindividuos.Add(ind);
                db.spotaxas.Add(tax);
                db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_status = true,
                    ins_inicio = start, ins_dataultdeb = start.AddDays(-1), ins_preco = 25m, ins_quant = 1m, ins_ivacod = 4, ins_ivaperc = 23m });
                db.spotdocumentos.Add(new spotdocumentos { tdo_empid = 1, tdo_deleg = centre, tdo_codtd = "VD", tdo_descricao = "Fatura-Recibo" });
                // The card payment method under its fixed id (mp_id is an identity column, so not through EF).
                db.Database.ExecuteSqlCommand("INSERT INTO dbo.spomeiospagamento (mp_id, mp_descricao, mp_sigla, mp_selfservice) VALUES (@p0, 'VISA', 'VS', true) ON CONFLICT DO NOTHING",
                    (int)ESPORT.Enums.PaymentType.VISA);
                db.SaveChanges();
                indId = ind.ind_id;
                // The enrolment id is read back after SaveChanges, to pass it as the debt filter
                // and to check the detail line.
                insId = db.spoinscricoes.Where(i => i.ins_indid == indId).Select(i => i.ins_id).Single();
            }

            List<spodocumentos_master> masters;
            using (var db0 = EFLoader.LoadInstance())
            {
                // doInvoiceIssue takes the context by ref, and a using variable is read-only in C#
                // and cannot be passed by ref, so a copy is passed.
                var db = db0;
                // As Payments.Update: the debts up to the enrolment's start, the card line for their total, the member's
                // data, configuration 200 and the seller.
                var individualusersDebts = ESPORT.BLL.Dividas.GetIndividualDebtsWrapped(db, true, indId, start, start, inscid: insId);
                var paymentWays = ESPORT.BLL.MeiosPagamento.GetAllPWaysSelfService();
                var visaMP = paymentWays.FirstOrDefault(n => n.mp_id == (int)ESPORT.Enums.PaymentType.VISA);
                // Only level-2 rows marked BILL are summed. With the single month at 25, the sum
                // is 25, as asserted below.
                var total = individualusersDebts.Where(d => d.HierarchyLevel == 2 && d.BILL).Sum(d => d.BillValue);
                var payments = new List<ESPORT.BLL.PaymentData> { new ESPORT.BLL.PaymentData { P_Index = 0, P_ID = visaMP.mp_id, P_Description = visaMP.mp_descricao, P_Value = total, P_Date = DateTime.Today } };
                var indData = db.spo_selectIndividuo(indId, null).First();
                var conf = new ESPORT.BLL.Configuration();
                conf.GetConf(200);
                var s = new ESPORT.BLL.Seller(operatorId, indData.IND_NOMECARTAO);
                bool needToGenerateReceipt;

                Assert.Equal(25m, total);
                // The connection is opened explicitly so it stays open across the transaction and
                // the calls made with it. The exception thrown when it is already open is
                // swallowed.
                try { db.Database.Connection.Open(); } catch { }
                using (var transaction = db.Database.BeginTransaction())
                {
                    ESPORT.BLL.Dividas.doInvoiceIssue(indId, false, payments, "", "0", individualusersDebts, centre, indData, paymentWays, conf,
                        s, operatorId, db.Database.Connection.ConnectionString.ToString(), out needToGenerateReceipt, out masters, ref db);
                    db.SaveChanges();
                    transaction.Commit();
                }
            }

            using (var db = EFLoader.LoadInstance())
            {
                var doc = db.spodocumentos_master.Single(m => m.cma_indid == indId);
                Assert.Equal(centre, doc.cma_centro);
                Assert.Equal("VD", doc.cma_codtd);
                Assert.Equal(25m, doc.cma_total);
                // The price includes VAT: 25 / 1.23 = 20.33 net, and 25 − 20.33 = 4.67 VAT.
                Assert.Equal(4.67m, doc.cma_ivanormal); // 23% VAT within the 25.00
                Assert.Single(masters);
                // The signature column must be filled and must not hold a result starting with
                // "ERROR".
                Assert.False(string.IsNullOrEmpty(doc.cma_cripta) || doc.cma_cripta.StartsWith("ERROR"));
                var lines = db.spodocumentos_detalhe.Where(d => d.cde_empid == doc.cma_empid && d.cde_centro == doc.cma_centro && d.cde_codtd == doc.cma_codtd && d.cde_numero == doc.cma_numero).ToList();
                Assert.Single(lines);
                Assert.Equal(insId, lines[0].cde_insid);
                // The single line carries the enrolment and its unit price times quantity equals
                // the full 25.
                Assert.Equal(25m, lines[0].cde_punit * lines[0].cde_quant);
                // The payment rows are filtered by this run's centre, so only this document's card
                // payment is summed.
                Assert.Equal(25m, db.spodocumentos_mpag.Where(p => p.mpag_centro == centre).Sum(p => p.mpag_valor));

                var left = new ObjectParameter("ValorTotalEmDivida", typeof(decimal));
                // Asking for the enrolment's debts up to start again must now return none.
                Assert.Empty(db.spo_selectDividasIndividuo(true, indId, start, start, null, null, insId, true, false, null, false, left).ToList());
            }
        }
    }
}
