using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using ESPORT.DataModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ESPORT.Tests
{
    // A member's cart paid by card through the service is issued as an invoice-receipt and, with the
    // invoicing settings (spoconf 700-716) naming an ERP, the customer and the document reach the ERP stand-in and
    // the number it gives is stored on the document.
    public class IntegrationTests
    {
        /// <summary>A stand-in program of stubs/ on its own loopback address, stopped with the test.</summary>
        private sealed class StandIn : IDisposable
        {
            private readonly Process process;
            public string Url { get; }

            public StandIn(string name)
            {
                // A loopback address on a port WebHost.FreePort picks. The trailing slash lets
                // callers append relative routes such as "received", "ace" or "pay/…" straight
                // onto it.
                Url = "http://127.0.0.1:" + WebHost.FreePort() + "/";
                // Searches stubs/<name>/bin at any depth for <name>.exe and takes the first match,
                // so the build folder does not matter. First throws when the stub has not been
                // built.
                string exe = Directory.GetFiles(Path.Combine(WebHost.RepositoryRoot(), "stubs", name, "bin"), name + ".exe", SearchOption.AllDirectories).First();
                // Runs the stub under mono with its own address as the only argument. Standard
                // output is redirected so that the constructor can read from it.
                process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Url) { UseShellExecute = false, RedirectStandardOutput = true });
                // Blocks until the stub writes its first line of output. The constructor therefore
                // does not return before then, and requests sent any earlier could find nothing
                // listening.
                process.StandardOutput.ReadLine();
            }

            public string Send(string method, string path, string body = null)
            {
                var request = (HttpWebRequest)WebRequest.Create(Url + path);
                request.Method = method;
                // A null body sends no content at all. An empty string, as used for "pay/", still
                // sets the JSON content type and writes a zero-length body.
                if (body != null)
                {
                    request.ContentType = "application/json";
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    using (Stream s = request.GetRequestStream())
                        s.Write(data, 0, data.Length);
                }
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            }

            /// <summary>
            /// Kill is called only while the process is still running, because Kill on a process
            /// that has already exited throws InvalidOperationException. Dispose always runs.
            /// </summary>
            public void Dispose()
            {
                if (!process.HasExited) process.Kill();
                process.Dispose();
            }
        }

        // Invoicing to the ERP stand-in: the ERP client's customer (ACE) service in 700-706, its invoicing service in
        // 710-716, whose first addition is the token service. spo_id is an identity column, so the fixed ids go in through SQL.
        private static void InvoiceToErp(ESDataModel db, StandIn erp)
        {
            // Entry i is stored as spo_id 700+i, so the customer service address ends up in 701
            // (erp.Url + "ace"). The fifth entry is null.
            string[] data = { "LORRIRIA", erp.Url + "ace", "esport", "secret", null, "EMP1", "Identity=1" };
            string[] invoicing = { "LORRIRIA", erp.Url + "erp", "esport", "secret", null, "EMP1", erp.Url + "sts;Identity=1" };
            // Each pass inserts two rows, 700+i and 710+i. The (object) cast lets ?? mix a string
            // with DBNull.Value, so a null entry is stored as SQL NULL instead of failing
            // parameter binding.
            for (int i = 0; i < 7; i++)
                db.Database.ExecuteSqlCommand("INSERT INTO dbo.spoconf (spo_id, spo_desc, spo_valor) VALUES (@p0, 'Integração', @p1), (@p2, 'Integração', @p3)",
                    700 + i, (object)data[i] ?? DBNull.Value, 710 + i, (object)invoicing[i] ?? DBNull.Value);
        }

        [Fact]
        public void A_member_cart_paid_by_card_sends_the_customer_and_the_invoice_receipt_to_the_ERP_and_stores_its_number()
        {
            using (var erp = new StandIn("IntegrationServices"))
            using (var gateway = new StandIn("PaymentGateways"))
            {
                // A nine-character code, "T" plus eight hex digits, unique per run. Cleanup later
                // finds every centre-scoped row by this code.
                var centre = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
                // The first day of the current month. The fee runs from one year before it to one
                // year after, and the enrolment and cart line start on it, so the member's month
                // falls inside the fee's period.
                var start = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                // A nine-character VAT number, "2" followed by eight random digits, so that
                // repeated runs rarely collide. The ERP's customer message is later expected to
                // carry it in GRLNUMCONTRIB.
                var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Ana Lopes " + centre, ind_nomecartao = "Ana", ind_ncont = "2" + new Random().Next(10000000, 99999999),
                    ind_pais = "PT", ind_morada1 = "Rua Direita 1", ind_codpostal = "1000-001", ind_dtinsert = DateTime.Now };
                // Links the login to the member through IndId. The cart is later owned by user.Id.
                var user = new Users { Id = Guid.NewGuid().ToString(), UserName = "ana." + centre, Email = "ana." + centre + "@example.org", IndId = ind.ind_id, Status = true };
                var project = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Natacao", pro_status = true };
                var cenproj = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = centre, cpr_proid = project.pro_id, cpr_status = true };
                // A 25 monthly fee at VAT code 4, 23%. The same 25 recurs as the cart total, in
                // the printed PDF, in the ERP document lines and in cma_total.
                var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M", tax_preco = 25m, tax_ivacod = 4, tax_perciva = 23m,
                    tax_cprid = cenproj.cpr_id, tax_inicio = start.AddYears(-1), tax_termino = start.AddYears(1) };
                var ins = new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_cprid = cenproj.cpr_id, ins_status = true,
                    ins_inicio = start, ins_termino = start.AddYears(1), ins_dataultdeb = start.AddDays(-1), ins_preco = 25m, ins_quant = 1m, ins_ivacod = 4, ins_ivaperc = 23m };
                // A card checkout at the gateway stand-in, paid there.
                string checkout = (string)JObject.Parse(gateway.Send("POST", "spg/api/v2/payments",
                    "{\"merchant\":{\"terminalId\":1,\"merchantTransactionId\":\"" + centre + "\"},\"transaction\":{\"paymentMethod\":[\"CARD\"],\"amount\":{\"value\":25}}}"))["transactionID"];
                gateway.Send("POST", "pay/" + checkout, "");
                // Captured inside the setup context so that the finally block can still delete by
                // them after that context is disposed.
                int mpoId, ccmId;
                using (var db = EFLoader.LoadInstance())
                {
                    // The settings go in through raw SQL on this context's connection, independent
                    // of the SaveChanges calls that follow.
                    InvoiceToErp(db, erp);
                    var mpo = new spomeiospagamento_online { mpo_status = true, mpo_provider = "SIBS VISA SPG V2", mpo_descricao = "Cartão", mpo_urlautorizacao = gateway.Url + "spg/api/v2/payments",
                        mpo_pspid_tpa = "1", mpo_hashautorizacao = "Bearer token", mpo_password = "client", mpo_currency = "EUR" };
                    db.spomeiospagamento_online.Add(mpo);
                    // Saved alone first so that the identity mpo_id exists before the centre row
                    // points at it through cen_Visampoid.
                    db.SaveChanges();
                    mpoId = mpo.mpo_id;
                    db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro " + centre, cen_status = true, cen_empid = 1, cen_Visampoid = mpoId });
                    db.spoprojectos.Add(project);
                    db.spocenproj.Add(cenproj);
                    db.spoindividuos.Add(ind);
                    db.Users.Add(user);
                    db.spotaxas.Add(tax);
                    db.spoinscricoes.Add(ins);
                    // The VD (invoice-receipt) document type for company 1 at this centre, the
                    // type the issued document is later expected to carry.
                    db.spotdocumentos.Add(new spotdocumentos { tdo_empid = 1, tdo_deleg = centre, tdo_codtd = "VD", tdo_descricao = "Fatura-Recibo", tdo_cntcodigo = "007", tdo_layout = 102, tdo_ncopias = 1 });
                    // A cart in estado 2 whose ccm_sibsid is the gateway checkout id and whose
                    // total matches the 25 paid.
                    var cart = new portalcarrinhocompras_master { ccm_status = true, ccm_userid = user.Id, ccm_estado = 2, ccm_valortotal = 25m, ccm_sibsid = checkout, ccm_dtinsert = DateTime.Now };
                    db.portalcarrinhocompras_master.Add(cart);
                    // This second save yields the identity ccm_id that the cart line needs in
                    // cc_ccmid.
                    db.SaveChanges();
                    ccmId = cart.ccm_id;
                    db.portalcarrinhocompras.Add(new portalcarrinhocompras { cc_ccmid = ccmId, cc_insid = ins.ins_id, cc_cenid = centre, cc_qt = 1, cc_dtinicio = start, cc_pagarate = start, cc_dtinsert = DateTime.Now });
                    db.SaveChanges();
                }
                try
                {
                    using (var host = new WebHost())
                    {
                        // Asks the service to update the cart's payment with this payment method.
                        // The answer body becomes the assertion message on failure.
                        var answer = host.Post("payments/update/" + ccmId, "{\"PaymentMethodId\":" + mpoId + "}");
                        Assert.True(answer.Status == 200, answer.Body);

                        // Printed, the document is the ERP's (ef_get), paid by card.
                        int number;
                        // Single requires exactly one document for the member and throws on none
                        // or on several. Its number builds the print key below.
                        using (var db = EFLoader.LoadInstance())
                            number = db.spodocumentos_master.Single(m => m.cma_indid == ind.ind_id).cma_numero;
                        // The print key is company-centre-type-number, for example
                        // "1-T1a2b3c4d-VD-5".
                        var printed = host.Post("documents/getdocuments/1-" + centre + "-VD-" + number, "{}");
                        Assert.True(printed.Status == 200, printed.Body);
                        // The answer is a list of Document whose PDF field is base64. Its text is
                        // pulled out by PrintingTests.PdfText.
                        string text = PrintingTests.PdfText(Convert.FromBase64String(WebHost.Read<System.Collections.Generic.List<ESPORT.Contracts.Document>>(printed.Body).First().PDF));
                        // Commas are turned into points so that a total printed as "25,00" also
                        // matches.
                        Assert.Contains("25.00", text.Replace(',', '.'));
                    }

                    var received = JArray.Parse(erp.Send("GET", "received"));
                    Assert.Contains(received, r => (string)r["Operation"] == "ef_get");
                    // Picks the last logged request of an operation and parses its Body as XML.
                    // Last throws if that operation was never sent.
                    Func<string, XElement> sent = operation => XElement.Parse((string)received.Last(r => (string)r["Operation"] == operation)["Body"]);
                    // The customer, by the member's VAT number, then the invoice-receipt for that customer.
                    var customer = XElement.Parse(sent("of_insercao").Descendants("in0").Single().Value).Descendants("GRLENT").Single();
                    Assert.Equal(ind.ind_ncont, (string)customer.Element("GRLNUMCONTRIB"));
                    // The in0 element holds the document as escaped XML text, so its Value is
                    // parsed a second time.
                    var document = XElement.Parse(sent("ef_set").Descendants("in0").Single().Value);
                    Assert.Equal("E", (string)document.Descendants("ACCAO").Single());
                    // Sums quantity times unit price over the document lines, parsed with the
                    // invariant culture so that "25.00" reads the same on any machine. A single
                    // line of 1 × 25 gives 25.
                    Assert.Equal(25m, document.Descendants("DOC_LINE").Sum(l => decimal.Parse((string)l.Element("QUANTIDADE"), System.Globalization.CultureInfo.InvariantCulture)
                                                                                * decimal.Parse((string)l.Element("VALUNIT"), System.Globalization.CultureInfo.InvariantCulture)));

                    // The ERP's answers, stored: the stand-in gives its first customer number 1000 (address 1), its first
                    // document id 1 and number 1 in the year's series; the document went out for that customer.
                    Assert.Equal("1000", (string)document.Descendants("IDENTIDADE").Single());
                    using (var db = EFLoader.LoadInstance())
                    {
                        // Stored as customer number and address joined by a point: 1000 and 1 give
                        // "1000.1".
                        Assert.Equal("1000.1", db.spoindividuos.Find(ind.ind_id).ind_externalid);
                        var doc = db.spodocumentos_master.Single(m => m.cma_indid == ind.ind_id);
                        Assert.Equal("VD", doc.cma_codtd);
                        Assert.Equal(25m, doc.cma_total);
                        Assert.Equal("1", doc.cma_idexterno);
                        Assert.Equal((string)document.Descendants("ANODOC").Single() + "/1", doc.cma_docexterno);
                    }
                }
                finally
                {
                    using (var db = EFLoader.LoadInstance())
                    {
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoconf WHERE spo_id BETWEEN 700 AND 716");
                        // Each entry is a table and its WHERE column, completed with " = @p0". The
                        // first entry opens a subquery, so a closing parenthesis is added whenever
                        // the entry contains "(". It becomes "… WHERE jus_cdeid IN (SELECT cde_id
                        // FROM dbo.spodocumentos_detalhe WHERE cde_centro = @p0)". Order runs from
                        // dependants to centre.
                        foreach (var table in new[] { "spodocumentos_justificacao WHERE jus_cdeid IN (SELECT cde_id FROM dbo.spodocumentos_detalhe WHERE cde_centro", "spodocumentos_detalhe WHERE cde_centro",
                                                      "spodocumentos_mpag WHERE mpag_centro", "spodocumentos_iva WHERE diva_centro", "spodocumentos_master WHERE cma_centro",
                                                      "spotdocumentos WHERE tdo_deleg", "portalcarrinhocompras WHERE cc_cenid", "spocenproj WHERE cpr_cenid", "spocentros WHERE cen_id" })
                            db.Database.ExecuteSqlCommand("DELETE FROM dbo." + table + " = @p0" + (table.Contains("(") ? ")" : ""), centre);
                        // The cart header goes after its lines, which the loop above removed by
                        // centre.
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.portalcarrinhocompras_master WHERE ccm_id = @p0", ccmId);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spomeiospagamento_online WHERE mpo_id = @p0", mpoId);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoinscricoes WHERE ins_indid = @p0", ind.ind_id);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spotaxas WHERE tax_id = @p0", tax.tax_id);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprojectos WHERE pro_id = @p0", project.pro_id);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.users WHERE id = @p0", user.Id);
                        // The member goes last, after the login and enrolments that reference it.
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", ind.ind_id);
                    }
                }
            }
        }

        // An organisation with no ERP id, its invoice-receipt sent through InvoiceProcessor.IntegrateInvoices as Payments
        // sends an organisation's: the organisation reaches the ERP as a customer (number 1000) and the document goes out for it.
        [Fact]
        public void An_organisations_invoice_receipt_goes_to_the_ERP_for_the_customer_just_sent()
        {
            using (var erp = new StandIn("IntegrationServices"))
            {
                var centre = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
                // A nine-character VAT number starting with "5", random per run.
                var ent = new spoentidades { ent_id = Guid.NewGuid(), ent_nome = "Empresa " + centre, ent_ncont = "5" + new Random().Next(10000000, 99999999), ent_pais = "PT",
                    ent_morada1 = "Rua Torta 2", ent_codpostal = "1000-002", ent_dtinsert = DateTime.Now };
                // An enrolment of the organisation, referenced by the document line through
                // cde_insid.
                var ins = new spoinscricoes { ins_id = Guid.NewGuid(), ins_entid = ent.ent_id, ins_status = true, ins_preco = 25m, ins_quant = 1m };
                // Document number 1 with no ERP ids yet. The line added to its collection is
                // written by the same SaveChanges.
                var master = new spodocumentos_master { cma_empid = 1, cma_centro = centre, cma_codtd = "VD", cma_numero = 1, cma_entid = ent.ent_id, cma_total = 25m, cma_dataemi = DateTime.Today };
                master.spodocumentos_detalhe.Add(new spodocumentos_detalhe { cde_id = Guid.NewGuid(), cde_empid = 1, cde_centro = centre, cde_codtd = "VD", cde_numero = 1, cde_nordem = 1,
                    cde_descricao = "Mensalidade", cde_quant = 1m, cde_punit = 25m, cde_perciva = 23m, cde_insid = ins.ins_id });
                using (var db = EFLoader.LoadInstance())
                {
                    InvoiceToErp(db, erp);
                    db.spocentros.Add(new spocentros { cen_id = centre, cen_descricao = "Centro " + centre, cen_status = true, cen_empid = 1 });
                    db.spoentidades.Add(ent);
                    db.spoinscricoes.Add(ins);
                    db.spotdocumentos.Add(new spotdocumentos { tdo_empid = 1, tdo_deleg = centre, tdo_codtd = "VD", tdo_descricao = "Fatura-Recibo", tdo_cntcodigo = "007", tdo_layout = 102, tdo_ncopias = 1 });
                    db.spodocumentos_master.Add(master);
                    db.SaveChanges();
                }
                try
                {
                    string msg = null;
                    // Passes this centre's documents, an empty list of debts, the organisation's
                    // row from spo_selectEntidade and Guid.Empty. IntegrateInvoices must return
                    // true, and msg receives any message it sets.
                    using (var db = EFLoader.LoadInstance())
                    using (var processor = new ESPORT.BLLv3.Integration.InvoiceProcessor())
                        Assert.True(processor.IntegrateInvoices(db.spodocumentos_master.Where(m => m.cma_centro == centre).ToList(), new System.Collections.Generic.List<ESPORT.BLL.Spo_selectDividasEntidade>(),
                            db.spo_selectEntidade(ent.ent_id).First(), Guid.Empty, ESPORT.BLLv3.Integration.Integration.InvoiceIntegrator, ref msg));

                    var received = JArray.Parse(erp.Send("GET", "received"));
                    // The last ef_set request's in0 text, parsed as the document sent.
                    var document = XElement.Parse(XElement.Parse((string)received.Last(r => (string)r["Operation"] == "ef_set")["Body"]).Descendants("in0").Single().Value);
                    Assert.Equal("1000", (string)document.Descendants("IDENTIDADE").Single());
                    using (var db = EFLoader.LoadInstance())
                        Assert.Equal("1", db.spodocumentos_master.Single(m => m.cma_centro == centre).cma_idexterno);
                }
                finally
                {
                    using (var db = EFLoader.LoadInstance())
                    {
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoconf WHERE spo_id BETWEEN 700 AND 716");
                        // Lines before their document, then the document type, then the centre.
                        foreach (var table in new[] { "spodocumentos_detalhe WHERE cde_centro", "spodocumentos_master WHERE cma_centro", "spotdocumentos WHERE tdo_deleg", "spocentros WHERE cen_id" })
                            db.Database.ExecuteSqlCommand("DELETE FROM dbo." + table + " = @p0", centre);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoinscricoes WHERE ins_id = @p0", ins.ins_id);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoentidades WHERE ent_id = @p0", ent.ent_id);
                    }
                }
            }
        }

        // XISConnect holds no invoicing client (spoconf 710-716 load none for it): the member is sent as a customer
        // when the service saves the member's data, with spoconf 700-706 naming it.
        [Fact]
        public void A_member_saved_through_the_service_reaches_XISConnect_as_a_customer_and_keeps_its_id()
        {
            using (var xis = new StandIn("IntegrationServices"))
            {
                var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Rita", ind_ncont = "123456789", ind_pais = "PT", ind_morada1 = "Rua Nova 2", ind_codpostal = "4000-001", ind_dtinsert = DateTime.Now };
                using (var db = EFLoader.LoadInstance())
                {
                    // All seven values are set, so no DBNull handling is needed. No 710-716 rows
                    // are written.
                    string[] data = { "XISConnect", xis.Url + "xis/", "esport", "secret", "token", "seed", "Identity=1" };
                    for (int i = 0; i < 7; i++)
                        db.Database.ExecuteSqlCommand("INSERT INTO dbo.spoconf (spo_id, spo_desc, spo_valor) VALUES (@p0, 'Integração', @p1)", 700 + i, data[i]);
                    db.spoindividuos.Add(ind);
                    db.SaveChanges();
                }
                try
                {
                    using (var host = new WebHost())
                    {
                        // Saves the member under a new name, "Rita Sousa", instead of the stored
                        // "Rita". The name check below therefore shows which name reached
                        // XISConnect.
                        var answer = host.Post("register/create", "{\"IndId\":\"" + ind.ind_id + "\",\"ind_nome\":\"Rita Sousa\",\"UpdateType\":7,\"Language\":\"pt\"}");
                        Assert.True(answer.Status == 200, answer.Body);
                        // The data integrator these settings load, its parts written by their own types.
                        var loaded = host.Post("integration/loaddataintegrator", "{}");
                        Assert.True(loaded.Status == 200, loaded.Body);
                        // Only the presence of the type name in the answer body is checked.
                        Assert.Contains("XISConnectEntityIntegrator", loaded.Body);
                    }

                    // Looked up first, then added with the member's name and its id in this program.
                    var received = JArray.Parse(xis.Send("GET", "received"));
                    // Exactly two requests, in this order. Any extra request or a different order
                    // fails the test.
                    Assert.Equal(new[] { "/xis/entity/list", "/xis/entity/add" }, received.Select(r => (string)r["Path"]));
                    // The second request is the addition; its body carries an entityWSC element.
                    var entity = XElement.Parse((string)received[1]["Body"]).Element("entityWSC");
                    Assert.Equal("Rita Sousa", (string)entity.Element("name"));
                    // The member's Guid as text goes out as the external id.
                    Assert.Equal(ind.ind_id.ToString(), (string)entity.Element("entityOtherSystemWSC").Element("externalID"));
                    // The key the stand-in gave its first entity, stored on the member.
                    using (var db = EFLoader.LoadInstance())
                        Assert.Equal("1", db.spoindividuos.Find(ind.ind_id).ind_externalid);
                }
                finally
                {
                    using (var db = EFLoader.LoadInstance())
                    {
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoconf WHERE spo_id BETWEEN 700 AND 716");
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", ind.ind_id);
                    }
                }
            }
        }

        // With the ERP client ZENDELIN in spoconf 700-706, a member saved a second time, once the ERP's customer
        // number is stored, updates that customer instead of adding another.
        [Fact]
        public void A_member_saved_again_through_the_service_updates_its_Zendelin_customer()
        {
            using (var erp = new StandIn("IntegrationServices"))
            {
                var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Rui", ind_ncont = "2" + new Random().Next(10000000, 99999999), ind_pais = "PT", ind_morada1 = "Rua Nova 3",
                    ind_codpostal = "4000-002", ind_dtinsert = DateTime.Now };
                using (var db = EFLoader.LoadInstance())
                {
                    // Only the 700-706 rows are written. The null fifth value is stored as SQL
                    // NULL.
                    string[] data = { "ZENDELIN", erp.Url + "ace", "esport", "secret", null, "EMP1", "Identity=1" };
                    for (int i = 0; i < 7; i++)
                        db.Database.ExecuteSqlCommand("INSERT INTO dbo.spoconf (spo_id, spo_desc, spo_valor) VALUES (@p0, 'Integração', @p1)", 700 + i, (object)data[i] ?? DBNull.Value);
                    db.spoindividuos.Add(ind);
                    db.SaveChanges();
                }
                try
                {
                    using (var host = new WebHost())
                    {
                        // Two saves through the same host with different names, the second made
                        // after the first has stored the ERP's customer number.
                        foreach (var name in new[] { "Rui Matos", "Rui Matos Silva" })
                        {
                            var answer = host.Post("register/create", "{\"IndId\":\"" + ind.ind_id + "\",\"ind_nome\":\"" + name + "\",\"UpdateType\":7,\"Language\":\"pt\"}");
                            Assert.True(answer.Status == 200, answer.Body);
                        }
                    }

                    // Added first (the stand-in's first customer, 1000, address 1), then changed under that number.
                    var received = JArray.Parse(erp.Send("GET", "received"));
                    // Only the customer requests. The in0 text inside each body is parsed as a
                    // second XML document.
                    var sent = received.Where(r => (string)r["Operation"] == "ef_insercao")
                                       .Select(r => XElement.Parse(XElement.Parse((string)r["Body"]).Descendants("in0").Single().Value)).ToList();
                    // The oper attribute reads "I" on the first request and "A" on the second;
                    // exactly two are expected.
                    Assert.Equal(new[] { "I", "A" }, sent.Select(s => (string)s.Attribute("oper")));
                    Assert.Equal("1000", (string)sent[1].Descendants("GRLNUMFENTI").Single());
                    Assert.Equal("Rui Matos Silva", (string)sent[1].Descendants("GRLNOMEFENTI").Single());
                    // The stored external id is unchanged by the second save.
                    using (var db = EFLoader.LoadInstance())
                        Assert.Equal("1000.1", db.spoindividuos.Find(ind.ind_id).ind_externalid);
                }
                finally
                {
                    using (var db = EFLoader.LoadInstance())
                    {
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoconf WHERE spo_id BETWEEN 700 AND 716");
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", ind.ind_id);
                    }
                }
            }
        }
    }
}
