/*
 * Checks the Entity Framework model and the stored functions it maps, plus a few business helpers
 * that need no database. Database tests write rows in one context, save them, and read them back
 * in a fresh context. That way results come from the database, not from entities the first context
 * still tracks. Function imports return extra results through ObjectParameter instances, which are
 * read after the rows are listed.
 */
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using ESPORT.DataModel;
using Xunit;

namespace ESPORT.Tests
{
    // The data model on the PostgreSQL that db/setup.sh loads, through EFLoader as the managers get their context.
    // Each test inserts the business rows it needs under fresh ids.
    public class DataModelTests
    {
        /// <summary>
        /// Adds an individual with a fresh id and the given name to the context without saving it.
        /// The caller's SaveChanges writes it together with the rows that refer to it.
        /// </summary>
        private static spoindividuos NewIndividual(ESDataModel db, string name)
        {
            var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = name, ind_dtinsert = DateTime.Now };
            db.spoindividuos.Add(ind);
            return ind;
        }

        /// <summary>
        /// Adds a fee with monthly unit and type under a fresh id, also unsaved. The amounts each
        /// test relies on go on its enrolments' ins_preco.
        /// </summary>
        private static spotaxas NewMonthlyFee(ESDataModel db, decimal price)
        {
            var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M" };
            db.spotaxas.Add(tax);
            return tax;
        }

        // Write an individual, read it back over a navigation property with group, sort and paging,
        // and run a function import with an out parameter.
        [Fact]
        public void Individual_written_and_read_back_through_navigation_group_sort_page_and_function_import()
        {
            // A name carrying a fresh Guid makes the filter below match only this run's rows.
            var name = "Teste " + Guid.NewGuid().ToString("N");
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db, name);
                var tax = NewMonthlyFee(db, 30m);
                // Adds three enrolments of the same individual under the fee, each with a
                // different ins_tipo, price 30 and quantity 1.
                for (var i = 0; i < 3; i++)
                    db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_tipo = "T" + i, ins_status = true,
                        ins_inicio = new DateTime(2024, 5, 1), ins_preco = 30m, ins_quant = 1m });
                db.SaveChanges();
            }
            using (var db = EFLoader.LoadInstance())
            {
                // LINQ to Entities turns the navigation filter, grouping, count and paging into
                // one query. EF6 rejects Skip on unordered input, so OrderBy must come before
                // Skip(0).Take(5). With the unique name there is one group of three.
                var page = db.spoinscricoes
                    .Where(i => i.spoindividuos1.ind_nome == name)
                    .GroupBy(i => i.spoindividuos1.ind_nome)
                    .Select(g => new { Name = g.Key, Count = g.Count() })
                    .OrderBy(x => x.Name)
                    .Skip(0).Take(5)
                    .ToList();
                Assert.Single(page);
                Assert.Equal(name, page[0].Name);
                Assert.Equal(3, page[0].Count);

                var indId = db.spoindividuos.Where(x => x.ind_nome == name).Select(x => x.ind_id).Single();
                // EF fills an output parameter only after the function's results have been read to
                // the end. That is why total.Value is checked after ToList.
                var total = new ObjectParameter("ValorTotalEmDivida", typeof(decimal));
                // Both dates fall after the enrolments start. Three debt rows of 30 are expected,
                // so 3 × 30 = 90 is owed in all.
                var rows = db.spo_selectDividasIndividuo(false, indId, new DateTime(2024, 5, 20), new DateTime(2024, 5, 20), null, null, null, true, false, null, false, total).ToList();
                Assert.Equal(3, rows.Count);
                Assert.Equal(90m, Convert.ToDecimal(total.Value));
            }
        }

        // The active centres that all managers share: one manager finds them stale and reloads them while another
        // request still walks the list it was given, and that list stays whole.
        [Fact]
        public void Centres_reloaded_by_one_manager_leave_the_list_another_walks_whole()
        {
            // Two managers stand for two requests that share the static centre list.
            using (var first = new ESPORT.BLLv3.BaseManager())
            using (var second = new ESPORT.BLLv3.BaseManager())
            {
                var walked = first.GetSpocentros();
                Assert.NotEmpty(walked);
                // Moving the static timestamp back a day makes the centres look stale, so the next
                // GetSpocentros reloads them.
                ESPORT.BLLv3.BaseManager.CentersListTimestamp = DateTime.Now.AddDays(-1);
                // The second manager fetches centres at every step of the walk over the first
                // manager's list. The walk must finish on a list that the reload left as it was.
                foreach (var centre in walked)
                    Assert.NotEmpty(second.GetSpocentros());
            }
        }

        // A monthly fee owes one period per calendar month from the start up to the debts date.
        [Fact]
        public void Debts_of_a_member_with_a_monthly_fee()
        {
            Guid indId;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db, "Socio " + Guid.NewGuid().ToString("N"));
                var tax = NewMonthlyFee(db, 25m);
                // One monthly enrolment at 25 starts on the first of a month. The debts date, in
                // the middle of the third month, gives three periods, one per month begun. So 3 ×
                // 25 = 75.
                db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_tipo = "M",
                    ins_status = true, ins_inicio = new DateTime(2024, 1, 1), ins_preco = 25m, ins_quant = 1m });
                db.SaveChanges();
                indId = ind.ind_id;
            }
            using (var db = EFLoader.LoadInstance())
            {
                var total = new ObjectParameter("ValorTotalEmDivida", typeof(decimal));
                var rows = db.spo_selectDividasIndividuo(false, indId, new DateTime(2024, 3, 15), new DateTime(2024, 3, 15), null, null, null, true, false, null, false, total).ToList();
                Assert.Equal(3, rows.Count);
                Assert.Equal(75m, Convert.ToDecimal(total.Value));
            }
        }

        // A deep clone of debts copies their detail list too: a detail added to the clone is not added to the original.
        [Fact]
        public void A_deep_clone_of_debts_has_its_own_details()
        {
            // The master starts with one detail. After cloning, the detail added to the clone must
            // appear only there.
            var debts = new ESPORT.BLLv3.ClientDebts.ClientDebts.DebtsMaster { Name = "Socio" };
            debts.Details.Add(new ESPORT.BLLv3.ClientDebts.ClientDebts.DebtsDetail { Description = "Mensalidade", DebtValue = 25m });
            var clone = Shared.Utils.Utilities.ObjectUtilities.DeepCloneReflect(debts);
            clone.Details.Add(new ESPORT.BLLv3.ClientDebts.ClientDebts.DebtsDetail { Description = "Inscricao", DebtValue = 10m });
            Assert.Equal("Socio", clone.Name);
            Assert.Equal(2, clone.Details.Count);
            // The original keeps exactly its one detail, so the clone's Details is a separate
            // list, not a shared reference.
            Assert.Equal("Mensalidade", Assert.Single(debts.Details).Description);
        }

        // Resizing an image with a centre crop leaves the caller's image as it was, still usable.
        [Fact]
        public void A_centre_cropped_resize_leaves_the_callers_image_usable()
        {
            // The source is twice as tall as it is wide, so a 20 by 20 square cannot hold it
            // whole. The test checks the result's size and that the source still reports its own
            // size after the call.
            using (var image = new System.Drawing.Bitmap(40, 80))
            using (var resized = Shared.Utils.Utilities.ImageUtilities.ResizeImageFromImage(image, 20, 20, false, true))
            {
                Assert.Equal(new System.Drawing.Size(20, 20), resized.Size);
                Assert.Equal(new System.Drawing.Size(40, 80), image.Size);
            }
        }

        // A fee billed by periods of months: each period ends with its calendar month.
        [Fact]
        public void A_monthly_period_ends_with_its_month()
        {
            // A period that begins mid-February in a common year ends on the 28th, the month's
            // last day, not one month after it began.
            Assert.Equal(new DateTime(2031, 2, 28), ESPORT.BLL.Dividas.LastDayofPeriod(0, new DateTime(2031, 2, 10), new DateTime(2031, 12, 31),
                ESPORT.Enums.Tax_Tipo.Periodos, ESPORT.Enums.Tax_UnidMed.Meses, null));
        }

        // A form question's type sets the input its field is shown with: a date interval a date range, a
        // legal representative's name or PEC a text box, and the representative's dates a single date.
        [Theory]
        [InlineData(ESPORT.Enums.FormulariosTiposPergunta.IntervaloDatas, ESPORT.Enums.HTMLFieldsTypes.HTDateRange)]
        [InlineData(ESPORT.Enums.FormulariosTiposPergunta.NomeRepresentanteLegal, ESPORT.Enums.HTMLFieldsTypes.HTTextBox)]
        [InlineData(ESPORT.Enums.FormulariosTiposPergunta.PEC, ESPORT.Enums.HTMLFieldsTypes.HTTextBox)]
        [InlineData(ESPORT.Enums.FormulariosTiposPergunta.DataNascRepresentanteLegal, ESPORT.Enums.HTMLFieldsTypes.HTDate)]
        [InlineData(ESPORT.Enums.FormulariosTiposPergunta.DataBIRepresentanteLegal, ESPORT.Enums.HTMLFieldsTypes.HTDate)]
        public void A_form_questions_type_sets_its_fields_input(ESPORT.Enums.FormulariosTiposPergunta type, ESPORT.Enums.HTMLFieldsTypes input)
        {
            // SetFormDetalhe writes the input type into frd_tipocampo as an int, so the assertion
            // casts the expected enum value to compare.
            var det = new spoformularios_detalhe();
            ESPORT.BLLv3.Forms.FormsManager.SetFormDetalhe(det, type);
            Assert.Equal((int)input, det.frd_tipocampo);
        }

        // The next number of a series is one past the highest issued.
        [Fact]
        public void Next_number_of_a_document_series()
        {
            // A centre code of T plus eight hex digits from a new Guid gives a series no other run
            // uses. Its only documents are therefore the two below.
            var centre = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var db = EFLoader.LoadInstance())
            {
                // Adds the document type FT for company 1 at that centre. The masters below belong
                // to it, and its description is read back at the end.
                db.spotdocumentos.Add(new spotdocumentos { tdo_empid = 1, tdo_deleg = centre, tdo_codtd = "FT", tdo_descricao = "Factura" });
                // Numbers 6 and 7 are issued, so the expected next number is 8, one past the
                // highest. Counting the issued documents plus one would give 3.
                foreach (var n in new[] { 6, 7 })
                    db.spodocumentos_master.Add(new spodocumentos_master { cma_empid = 1, cma_centro = centre, cma_codtd = "FT", cma_numero = n,
                        cma_dataemi = DateTime.Now, cma_vendedor = Guid.NewGuid() });
                db.SaveChanges();
            }
            using (var db = EFLoader.LoadInstance())
            {
                // The single result row carries the next number in TDO_NPROXIMO.
                var next = db.spo_selectDocumentoProximo(1, centre, "FT", null).Single();
                Assert.Equal(8, next.TDO_NPROXIMO);
                Assert.Equal("Factura", db.spodocumentos_master.Where(m => m.cma_centro == centre).Select(m => m.spotdocumentos.tdo_descricao).First());
            }
        }

        // An enrolment gives back its id (INS_ID) and the member number it gave the member (IND_SOCION).
        [Fact]
        public void Enrolment_gives_back_its_out_parameters()
        {
            // The individual and fee are saved first so they exist in the database before the
            // enrolment function is called in a fresh context.
            Guid indId, taxId;
            using (var db = EFLoader.LoadInstance())
            {
                var ind = NewIndividual(db, "Inscrito " + Guid.NewGuid().ToString("N"));
                var tax = NewMonthlyFee(db, 20m);
                db.SaveChanges();
                indId = ind.ind_id; taxId = tax.tax_id;
            }
            using (var db = EFLoader.LoadInstance())
            {
                // These output parameters receive the member number and the new enrolment id. The
                // assertions below expect their values to come back as int and Guid.
                var socio = new ObjectParameter("IND_SOCION", typeof(int));
                var insId = new ObjectParameter("INS_ID", typeof(Guid));
                var rows = Enrol(db, indId, taxId, socio, insId);
                Assert.NotEmpty(rows);
                Assert.IsType<Guid>(insId.Value);
                Assert.IsType<int>(socio.Value);
                // The number returned must match the one now stored on the individual, and the
                // enrolment row must link to that individual.
                Assert.Equal((int)socio.Value, db.spoindividuos.Where(i => i.ind_id == indId).Select(i => i.ind_socion).Single());
                Assert.True(db.spoinscricoes.Any(i => i.ins_id == (Guid)insId.Value && i.ins_indid == indId));
            }
        }
        /// <summary>
        /// Calls the enrolment function with named arguments. The individual's id goes in as both
        /// iDUSER and iND_ID, and the fee, type M, today's date, price 20 and quantity 1 are set.
        /// Every other input is null, and the two ObjectParameters receive the outputs.
        /// </summary>
        private static System.Collections.Generic.List<spo_insertIndividuoInscricao_Result> Enrol(ESDataModel db, Guid indId, Guid taxId, ObjectParameter socio, ObjectParameter insId) =>
            db.spo_insertIndividuoInscricao(iDUSER: indId, iND_ID: indId, eNT_ID: null, cPR_ID: null, pRO_NOME: null, tAX_ID: taxId, tAX_PONTOSINS: null, pRM_ID: null, iNS_TIPO: "M", iNS_INICIO: DateTime.Today, iNS_TERMINO: null, iNS_PRECO: 20m, iNS_QUANT: 1m, iNS_RESPINDID: null, iNS_DESCOD: null, iNS_DESPERC: null, iNS_DESFAMCOD: null, iNS_DESFAMPERC: null, iNS_DESPROCOD1: null, iNS_DESPROPERC1: null, iNS_DESPRONPER1: null, iNS_DESPROPON1: null, iNS_DESPROCOD2: null, iNS_DESPROPERC2: null, iNS_DESPRONPER2: null, iNS_DESPROPON2: null, iNS_DESPROCOD3: null, iNS_DESPROPERC3: null, iNS_DESPRONPER3: null, iNS_DESPROPON3: null, iNS_DESPROCOD4: null, iNS_DESPROPERC4: null, iNS_DESPRONPER4: null, iNS_DESPROPON4: null, iNS_DESPROCOD5: null, iNS_DESPROPERC5: null, iNS_DESPRONPER5: null, iNS_DESPROPON5: null, iNS_DESPROCOD6: null, iNS_DESPROPERC6: null, iNS_DESPRONPER6: null, iNS_DESPROPON6: null, iNS_IVACOD: null, iNS_IVAPERC: null, iNS_MPID: null, iNS_PROTEMP: null, iNS_PERCEMP: null, iNS_RESPENTID: null, iNS_DOCEMPID: null, iNS_DOCCENTRO: null, iNS_DOCCODTD: null, iNS_DOCNUMERO: null, vALOR_LIQUIDADO: null, iNS_DATAULTDEB: null, iNS_PTINDID: null, iNS_TSUSID: null, iNS_SUSID: null, iNS_SUSINSID: null, iNS_NPERIODOS: null, iNS_NPAGAM: null, iNS_PAGO: null, iNS_RENOVOUDE: null, iNS_OBS: null, iNS_CACIFO: null, iNS_TRANSFERENCIA: null, iNS_COBRADOR: null, iND_DTNASC: null, pROCESSOAUTOMATICO: null, iNS_DATATRANSFERENCIA: null, iNS_SDDEMISSAO: null, iNS_INSID: null, iND_SOCION: socio, iNS_ID: insId).ToList();
    }
}
