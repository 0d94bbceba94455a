/*
 * Integration tests that drive the service layer from end to end. Each test seeds the rows it
 * needs directly through the data model, then either calls a core class or posts a JSON body to
 * the shared web host. It then checks both the answer and the stored rows, and deletes its own
 * rows again in a finally block. The helpers build the common fixtures: Enrolment saves a centre,
 * project, centre-project, monthly fee, member and enrolment; RemoveEnrolment deletes them in
 * dependent-first order; Json serialises request bodies; Certificate makes a signing certificate
 * for the contract test. Ids are new Guids or random suffixes, so rows from different runs do not
 * collide.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using ESPORT.Contracts;
using ESPORT.Data.Scheduler;
using ESPORT.DataModel;
using ESPORT.wscore;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace ESPORT.Tests
{
    // The managers written for the facades of contracts, mPOS traces, a member's activities
    // and services, registration and profile updates, and activity plans, each run through its facade.
    [Collection("web")]
    public class ManagerJobsBTests
    {
        /// <summary>
        /// Shared web host fixture of the "web" collection, injected by xUnit through the
        /// constructor. Tests post a body to a relative route and read the status code and body of
        /// the answer. Tests in one xUnit collection run one after another, so they never overlap
        /// on this host.
        /// </summary>
        private readonly WebHost host;

        public ManagerJobsBTests(WebHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Serialises with DataContractJsonSerializer, the contract-based JSON the request types
        /// are written for. The bytes are decoded as UTF-8 so the result can be posted as a string
        /// body.
        /// </summary>
        private static string Json<T>(T value)
        {
            using (var ms = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(ms, value);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        /// <summary>
        /// Adds a centre keyed by "T" plus eight hex characters of a new Guid, nine characters in
        /// all, and reuses that id as code and description. It only adds the row to the given
        /// context, so the caller must call SaveChanges before the centre exists.
        /// </summary>
        private static string NewCentre(ESDataModel db)
        {
            var cen = new spocentros { cen_id = "T" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            cen.cen_codigo = cen.cen_id;
            cen.cen_descricao = "Centro " + cen.cen_id;
            db.spocentros.Add(cen);
            return cen.cen_id;
        }

        /// <summary>A member enrolled from a month ago in a monthly fee of a project of the given type; ids of member, enrolment, project, centre-project, fee.</summary>
        private static (Guid Ind, Guid Ins, Guid Pro, Guid Cpr, Guid Tax, string Cen) Enrolment(string proTipo, DateTime? paidUntil)
        {
            // All six rows go in through one context and a single SaveChanges, which Entity
            // Framework runs as one transaction, so a failed insert leaves none of them behind.
            using (var db = EFLoader.LoadInstance())
            {
                string cen = NewCentre(db);
                // A random six-character suffix keeps project names distinct across runs. One test
                // checks only that an access description starts with the "Projeto " prefix.
                var pro = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Projeto " + Guid.NewGuid().ToString("N").Substring(0, 6), pro_tipo = proTipo };
                // The centre-project ties the new project to the new centre. The fee, the
                // enrolment and the timetables in later tests all hang off cpr_id.
                var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = cen, cpr_proid = pro.pro_id };
                // Active monthly fee priced 30 on the centre-project. Its description
                // "Mensalidade" is asserted by the activity and financial tests. Several tests
                // later change its type, end date or contract template with raw SQL on tax_id.
                var tax = new spotaxas { tax_id = Guid.NewGuid(), tax_cprid = cpr.cpr_id, tax_descricao = "Mensalidade", tax_unidmed = "M", tax_tipo = "M", tax_preco = 30m, tax_status = true };
                var ind = new spoindividuos { ind_id = Guid.NewGuid(), ind_nome = "Socio " + Guid.NewGuid().ToString("N"), ind_dtinsert = DateTime.Now };
                // The enrolment runs from a month ago to eleven months ahead, so it is current
                // today. The financial test uses the same one-month-back start as the first period
                // of its debt.
                var start = DateTime.Today.AddMonths(-1);
                // paidUntil sets the payment state. When it is null, the last debit is the day
                // before the start with no payments, meaning never paid. When it is given, that
                // date becomes the last debit with one payment. Example: Enrolment("S", today +
                // 10) is paid ten days beyond today, which the service test expects as
                // PaymentState 2.
                var ins = new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = ind.ind_id, ins_txpid = tax.tax_id, ins_cprid = cpr.cpr_id, ins_status = true,
                    ins_inicio = start, ins_termino = DateTime.Today.AddMonths(11), ins_dataultdeb = paidUntil ?? start.AddDays(-1), ins_npagam = paidUntil == null ? 0 : 1, ins_preco = 30m, ins_quant = 1m };
                db.spoprojectos.Add(pro);
                db.spocenproj.Add(cpr);
                db.spotaxas.Add(tax);
                db.spoindividuos.Add(ind);
                db.spoinscricoes.Add(ins);
                db.SaveChanges();
                // Returns every id the tests need, because cleanup deletes by id and does not go
                // through navigation properties.
                return (ind.ind_id, ins.ins_id, pro.pro_id, cpr.cpr_id, tax.tax_id, cen);
            }
        }

        /// <summary>
        /// Deletes with raw SQL in one pass. Each row is removed before the rows whose ids it
        /// holds: the enrolment names member, fee and centre-project; the fee names the
        /// centre-project; the centre-project names project and centre. Rows a test adds on top of
        /// these must be deleted before calling this.
        /// </summary>
        private static void RemoveEnrolment((Guid Ind, Guid Ins, Guid Pro, Guid Cpr, Guid Tax, string Cen) e)
        {
            using (var db = EFLoader.LoadInstance())
            {
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoinscricoes WHERE ins_id = @p0", e.Ins);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", e.Ind);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spotaxas WHERE tax_id = @p0", e.Tax);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocenproj WHERE cpr_id = @p0", e.Cpr);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprojectos WHERE pro_id = @p0", e.Pro);
                db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocentros WHERE cen_id = @p0", e.Cen);
            }
        }

        /// <summary>A throwaway self-signed certificate with its private key, as PKCS#12 under the password.</summary>
        private static byte[] Certificate(string password)
        {
            // Builds a fresh RSA key pair on every call, so each signature attempt in the contract
            // test carries a new certificate. The 2048-bit generation also makes this the slowest
            // step of that test.
            var random = new SecureRandom();
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair keys = generator.GenerateKeyPair();
            // Issuer and subject are the same name, which makes the certificate self-signed by its
            // own private key further down.
            var name = new X509Name("CN=ESPORT test signer");
            var builder = new X509V3CertificateGenerator();
            // The current tick count is used as the serial number, so certificates made one after
            // another get different serials.
            builder.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            builder.SetIssuerDN(name);
            builder.SetSubjectDN(name);
            // Valid from a day ago to a day ahead in UTC, so clock skew between the test and the
            // signer does not put "now" outside the window.
            builder.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            builder.SetNotAfter(DateTime.UtcNow.AddDays(1));
            builder.SetPublicKey(keys.Public);
            // Signs the certificate with SHA-256 and RSA using the pair's own private key.
            var cert = builder.Generate(new Asn1SignatureFactory("SHA256WithRSA", keys.Private, random));
            var store = new Pkcs12StoreBuilder().Build();
            // The private key goes in under the alias "signer", with a chain of just this one
            // certificate, so the signer can find both key and certificate in the store.
            store.SetKeyEntry("signer", new AsymmetricKeyEntry(keys.Private), new[] { new X509CertificateEntry(cert) });
            using (var ms = new MemoryStream())
            {
                // The same password handed to this method protects the PKCS#12 bytes. The caller
                // must pass that password again with the bytes.
                store.Save(ms, password.ToCharArray(), random);
                return ms.ToArray();
            }
        }

        [Fact]
        public void Contract_signed_with_image_and_certificate_is_stored_and_read_back_by_its_doc_id_and_by_preview()
        {
            // A never-paid activity enrolment supplies the member and enrolment ids the contract
            // is filed under.
            var e = Enrolment("A", null);
            // The unsigned contract as the template gives it: a page with the client's signature field.
            var unsigned = new dbAutoTrack.PDFWriter.Document();
            var page = new dbAutoTrack.PDFWriter.Page(dbAutoTrack.PDFWriter.PageSize.A4);
            // The signature field is named "pDocSigner_Client" and sits in a 200 by 60 box on an
            // A4 page. The signing call is expected to fill that field.
            page.Graphics.AddDigitalSignature("pDocSigner_Client", new RectangleF(60, 700, 200, 60), null, 10);
            unsigned.Pages.Add(page);
            string image;
            // Draws a 120 by 40 white PNG with one black stroke to stand for the handwritten
            // signature. It is sent base64-encoded as ImageBase64.
            using (var bmp = new Bitmap(120, 40))
            using (var g = Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.White);
                g.DrawLine(Pens.Black, 5, 30, 115, 10);
                bmp.Save(ms, ImageFormat.Png);
                image = Convert.ToBase64String(ms.ToArray());
            }
            // The DocId under which the signed contract is expected back from Preview is the
            // enrolment id with an "_INS.PDF" suffix.
            string docId = e.Ins + "_INS.PDF";
            try
            {
                var core = new ContractsCore();
                // Kept as a lambda so the identical request can be sent twice: once to sign, and
                // once to check that re-signing is refused. Each call generates a new certificate
                // because Certificate runs inside it.
                Func<ContractResult> sign = () => core.Create(new ContractDocsInputParameters { DocId = docId, IndId = e.Ind, InsId = e.Ins, FileBase64 = Convert.ToBase64String(unsigned.Generate()), ImageBase64 = image },
                    Certificate("s3cret"), "s3cret", Guid.NewGuid(), null);
                var signed = sign();
                Assert.True(signed.IsSucceded);
                // The returned file is decoded as ASCII only to look for PDF keywords. The bytes
                // themselves are compared as base64 strings later.
                string pdf = Encoding.ASCII.GetString(Convert.FromBase64String(signed.FileBase64));
                Assert.StartsWith("%PDF", pdf);
                Assert.Contains("/ByteRange", pdf); // the certificate's signature is in the file

                // Read looks up the stored file by the DocId from the signing answer alone, with
                // no member or enrolment given.
                var read = core.Read(new ContractDocsInputParameters { DocId = signed.DocId });
                Assert.True(read.IsSucceded);
                Assert.Equal(signed.FileBase64, read.FileBase64);

                // Preview is asked by member and enrolment only, so it must find the
                // already-signed contract itself and report it as signed, with the same DocId and
                // bytes.
                var preview = core.Preview(new ContractDocsInputParameters { IndId = e.Ind, InsId = e.Ins });
                Assert.True(preview.IsSigned);
                Assert.Equal(docId, preview.DocId);
                Assert.Equal(signed.FileBase64, preview.FileBase64);

                // Signed a second time: refused as already signed, the first signature kept.
                Assert.Equal(System.Net.HttpStatusCode.ExpectationFailed, Assert.Throws<System.ServiceModel.Web.WebFaultException<string>>(sign).StatusCode);
                // The stored file still equals the first signed version after the refused second
                // call, so the refusal wrote nothing.
                Assert.Equal(signed.FileBase64, core.Read(new ContractDocsInputParameters { DocId = signed.DocId }).FileBase64);
            }
            finally
            {
                // Removes the document row by its stored file name before removing the enrolment
                // it belongs to.
                using (var db = EFLoader.LoadInstance())
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprodocumentos WHERE docu_nomeficheirocomextensao = @p0", "INS_" + e.Ins + ".pdf");
                RemoveEnrolment(e);
            }
        }

        [Fact]
        public void An_unsigned_contract_is_previewed_from_the_template_of_the_enrolments_fee()
        {
            // Same fixture as the signed-contract test, but with no signed document, so Preview
            // has to fall back to the fee's template.
            var e = Enrolment("A", null);
            var conId = Guid.NewGuid();
            var docuId = Guid.NewGuid();
            byte[] template;
            using (var ms = new MemoryStream())
            {
                // leaveOpen is true so the MemoryStream survives when the archive is disposed.
                // Disposing the archive before ToArray is what writes the zip's central directory,
                // so the order of the usings and ToArray matters.
                using (var zip = new System.IO.Compression.ZipArchive(ms, System.IO.Compression.ZipArchiveMode.Create, true))
                using (var w = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
                    w.Write("<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body><w:p><w:r><w:t>Contrato de </w:t></w:r>"
                        + "<w:fldSimple w:instr=\" MERGEFIELD ind_nome \"><w:r><w:t>nome</w:t></w:r></w:fldSimple></w:p></w:body></w:document>");
                // The bytes form a minimal Word document: one paragraph of text plus a MERGEFIELD
                // on ind_nome, which the preview is expected to merge and render as PDF.
                template = ms.ToArray();
            }
            using (var db = EFLoader.LoadInstance())
            {
                // The template row holds the docx bytes in con_blob and is active.
                db.spocontratosmodelos.Add(new spocontratosmodelos { con_id = conId, con_descricao = "Contrato de adesao", con_status = true, con_blob = template });
                // The fee document row points at the template through docu_conid. The fee reaches
                // it through tax_mincontrato, which is set by SQL just below.
                db.spotaxdocumentos.Add(new spotaxdocumentos { docu_id = docuId, docu_conid = conId, docu_nomeficheirocomextensao = "contrato.docx" });
                db.SaveChanges();
                // Links the enrolment's fee to the document row after SaveChanges, because the fee
                // row already exists and is not tracked by this context.
                db.Database.ExecuteSqlCommand("UPDATE dbo.spotaxas SET tax_mincontrato = @p0 WHERE tax_id = @p1", docuId, e.Tax);
            }
            try
            {
                var preview = new ContractsCore().Preview(new ContractDocsInputParameters { IndId = e.Ind, InsId = e.Ins });
                Assert.True(preview.IsSucceded);
                // No signed document exists for this enrolment, so the preview is unsigned but
                // still a PDF, as the %PDF header check shows.
                Assert.False(preview.IsSigned);
                Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(preview.FileBase64)));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The document row is deleted before the template it names, and both before
                    // the enrolment, whose fee refers to the document.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spotaxdocumentos WHERE docu_id = @p0", docuId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocontratosmodelos WHERE con_id = @p0", conId);
                }
                RemoveEnrolment(e);
            }
        }

        [Fact]
        public void Mpos_trace_opened_then_completed_and_an_update_without_id_refused()
        {
            // Stays null until create returns an id, so cleanup deletes only a row that was
            // actually made.
            int? id = null;
            try
            {
                // Opens a trace with status 1, a random transaction id and an amount of 12.5. The
                // body of the answer is the new row's integer id.
                var created = host.Post("mpos/create", Json(new MposTraceInputParameters { Status = 1, TrxId = "TRX-" + Guid.NewGuid().ToString("N").Substring(0, 8), Amount = 12.5 }));
                Assert.True(created.Status == 200, created.Body);
                id = WebHost.Read<int?>(created.Body);
                Assert.NotNull(id);

                // Completes the trace by id with status 2, a service id, a masked card number and
                // a timestamp string. The answer repeats the id.
                var updated = host.Post("mpos/update", Json(new MposTraceInputParameters { Id = id, Status = 2, SibsId = "SIBS-1", CardPAN = "****1234", TimeStamp = "2026-12-13T10:00:00" }));
                Assert.True(updated.Status == 200, updated.Body);
                Assert.Equal(id, WebHost.Read<int?>(updated.Body));

                using (var db = EFLoader.LoadInstance())
                {
                    var log = db.mposlog.Find(id.Value);
                    // After the update the stored row is expected completed, with result 2 and the
                    // amount from create kept as the decimal 12.5.
                    Assert.Equal(true, log.mpos_completed);
                    Assert.Equal((short)2, log.mpos_result);
                    Assert.Equal(12.5m, log.mpos_amount);
                    Assert.Equal("SIBS-1", log.mpos_transactsibsid);
                    // The ISO-style timestamp text is expected parsed and stored as a DateTime
                    // with the same components.
                    Assert.Equal(new DateTime(2026, 12, 13, 10, 0, 0), log.mpos_transacttimestamp);
                }

                // An update with no Id is answered 417, Expectation Failed, not 200.
                Assert.Equal(417, host.Post("mpos/update", Json(new MposTraceInputParameters { Status = 2 })).Status);
            }
            finally
            {
                if (id != null)
                    using (var db = EFLoader.LoadInstance())
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.mposlog WHERE mpos_id = @p0", id.Value);
            }
        }

        [Fact]
        public void A_members_activity_listed_then_cancelled_ends_today_when_never_paid()
        {
            // Never-paid activity enrolment: last debit on the day before the start and zero
            // payments.
            var e = Enrolment("A", null);
            try
            {
                // Routes take the member or enrolment id in the path, with an empty JSON object as
                // the body.
                var listed = host.Post("user/getuseractivities/" + e.Ind, "{}");
                Assert.True(listed.Status == 200, listed.Body);
                // Single fails if the new member has anything other than exactly the one enrolment
                // made here.
                var activity = WebHost.Read<List<UserActivities>>(listed.Body).Single();
                Assert.Equal(e.Ins, activity.Id);
                Assert.Equal(e.Pro, activity.Project.Id);
                Assert.Equal("Mensalidade", activity.TaxName);

                // Cancelling answers with the member's remaining activities, which is empty here
                // because the only one is cancelled.
                var deleted = host.Post("user/deleteuseractivities/" + e.Ins, "{}");
                Assert.True(deleted.Status == 200, deleted.Body);
                Assert.Empty(WebHost.Read<List<UserActivities>>(deleted.Body));
                using (var db = EFLoader.LoadInstance())
                {
                    // AsNoTracking with a fresh context reads the row as stored, not a cached
                    // copy.
                    var ins = db.spoinscricoes.AsNoTracking().Single(i => i.ins_id == e.Ins);
                    Assert.Equal(false, ins.ins_status);
                    Assert.Equal(true, ins.ins_jacancelou);
                    // With no payment ever made, the cancellation is expected to take effect
                    // today: inactive, marked as cancelled, and ending on today's date.
                    Assert.Equal(DateTime.Today, ins.ins_cancelarem);
                }
            }
            finally
            {
                RemoveEnrolment(e);
            }
        }

        [Fact]
        public void A_members_service_enrolment_is_listed_with_its_centre_and_not_as_an_activity()
        {
            // A service-type ("S") enrolment paid ten days past today.
            var e = Enrolment("S", DateTime.Today.AddDays(10));
            try
            {
                var listed = host.Post("user/getuserservices/" + e.Ind, "{}");
                Assert.True(listed.Status == 200, listed.Body);
                var service = WebHost.Read<List<UserServices>>(listed.Body).Single();
                Assert.Equal(e.Ins, service.Id);
                // Each service is expected to carry its fee with the fee's centre, reached through
                // the centre-project.
                Assert.Equal(e.Cen, service.Tax.Center.Id);
                Assert.Equal(2, service.PaymentState); // paid beyond today

                var activities = host.Post("user/getuseractivities/" + e.Ind, "{}");
                // The same member's activity list must leave the service enrolment out, so the two
                // routes split enrolments by project type.
                Assert.Empty(WebHost.Read<List<UserActivities>>(activities.Body));
            }
            finally
            {
                RemoveEnrolment(e);
            }
        }

        [Fact]
        public void A_member_registered_gets_a_card_and_the_profile_update_renames_them()
        {
            string cen;
            // The centre is saved on its own first, because registration is expected to reference
            // an existing centre.
            using (var db = EFLoader.LoadInstance())
            {
                cen = NewCentre(db);
                db.SaveChanges();
            }
            Guid? indId = null;
            try
            {
                // codeLength=8 goes in the query string, next to the JSON form. The e-mail gets a
                // Guid so repeated runs do not clash on an existing address.
                var created = host.Post("register/create?codeLength=8", Json(new RegisterForm { UpdateType = RegisterMember.NewMemberForRegister, IndCenIdInsc = cen,
                    IndNome = "Ana Maria Costa", IndEmail = "ana." + Guid.NewGuid().ToString("N") + "@example.org", IndTelemovel1 = "912 345 678", Password = "x" }));
                Assert.True(created.Status == 200, created.Body);
                var form = WebHost.Read<RegisterForm>(created.Body);
                Assert.True(form.IsSucceded);
                // The returned form carries the new member id, which the checks and the cleanup
                // below use.
                indId = form.IndId;
                using (var db = EFLoader.LoadInstance())
                {
                    var ind = db.spoindividuos.AsNoTracking().Single(i => i.ind_id == indId);
                    Assert.Equal("Ana Maria Costa", ind.ind_nome);
                    Assert.Equal(cen, ind.ind_cenidinsc);
                    // The phone number, sent with spaces, is expected stored as digits only with a
                    // country prefix in front.
                    Assert.Equal("351912345678", ind.ind_telemovel1);
                    // A newly registered member is expected to wait in the EnrollWait state, with
                    // an active card and an active user row created alongside.
                    Assert.Equal((int)ESPORT.BLL.EnrollState.EnrollWait, ind.ind_estado);
                    Assert.True(db.spocartoes.Any(c => c.car_indid == indId && c.car_status == true));
                    Assert.True(db.spoindusers.Any(u => u.inu_indid == indId && u.inu_status == true));
                }

                // A profile update that gives a new name answers with the literal body "true".
                var updated = host.Post("manageuser/update?codeLength=8", Json(new RegisterForm { IndId = indId, IndNome = "Ana Costa Lopes" }));
                Assert.True(updated.Status == 200, updated.Body);
                Assert.Equal("true", updated.Body);
                using (var db = EFLoader.LoadInstance())
                {
                    var ind = db.spoindividuos.AsNoTracking().Single(i => i.ind_id == indId);
                    Assert.Equal("Ana Costa Lopes", ind.ind_nome);
                    // The card name is expected to keep only the first and last words of the full
                    // name, so three words become two.
                    Assert.Equal("Ana Lopes", ind.ind_nomecartao);
                }

                // An update that brings no name keeps the stored one.
                Assert.Equal("true", host.Post("manageuser/update?codeLength=8", Json(new RegisterForm { IndId = indId, IndMorada1 = "Rua Nova 1" })).Body);
                using (var db = EFLoader.LoadInstance())
                    Assert.Equal("Ana Costa Lopes", db.spoindividuos.AsNoTracking().Single(i => i.ind_id == indId).ind_nome);

                // An update for an id that matches no member is answered 404.
                Assert.Equal(404, host.Post("manageuser/update", Json(new RegisterForm { IndId = Guid.NewGuid(), IndNome = "Ninguem" })).Status);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    if (indId != null)
                    {
                        // Card and user rows refer to the member, so they are deleted before it.
                        // The centre goes last, because the member was registered at it.
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocartoes WHERE car_indid = @p0", indId);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindusers WHERE inu_indid = @p0", indId);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", indId);
                    }
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocentros WHERE cen_id = @p0", cen);
                }
            }
        }

        // A member is found for registration by VAT alone, while members without e-mail exist.
        [Fact]
        public void A_member_is_found_for_registration_by_VAT_alone()
        {
            // noMail is a second member with no e-mail. It is there so the search by VAT works
            // while such rows exist.
            Guid indId = Guid.NewGuid(), noMail = Guid.NewGuid();
            // The VAT is "2" followed by an eight-digit random number, nine characters in all, so
            // the search most likely matches only this run's member.
            string vat = "2" + new Random().Next(10000000, 99999999);
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Rui Contribuinte", ind_ncont = vat, ind_email = indId.ToString("N") + "@example.org", ind_dtinsert = DateTime.Now });
                db.spoindividuos.Add(new spoindividuos { ind_id = noMail, ind_nome = "Sem Email", ind_dtinsert = DateTime.Now });
                // The member to be found has an active user row. The member without e-mail has
                // none.
                db.spoindusers.Add(new spoindusers { inu_indid = indId, inu_status = true });
                db.SaveChanges();
            }
            try
            {
                // The search mode covers VAT or e-mail, but only the VAT is filled in.
                var found = host.Post("register/find", Json(new AppUserParameters { Search = AppUserSearch.VatOrEmailForRegister, VAT = vat }));
                Assert.True(found.Status == 200, found.Body);
                Assert.Equal(indId, WebHost.Read<AppUser>(found.Body).IndId);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindusers WHERE inu_indid = @p0", indId);
                    // Both seeded members are deleted in one statement, after the user row that
                    // refers to one of them.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0 OR ind_id = @p1", indId, noMail);
                }
            }
        }

        [Fact]
        public void A_prospect_registered_as_member_takes_the_prospects_consents()
        {
            string cen;
            var prpId = Guid.NewGuid();
            var consId = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                cen = NewCentre(db);
                // The prospect row has only its id. The consent row points at it with icons_prpid,
                // has no member, and names consent 1.
                db.spoprospectind.Add(new spoprospectind { prp_id = prpId });
                db.spoindividuosconsentimentos.Add(new spoindividuosconsentimentos { icons_id = consId, icons_prpid = prpId, icons_consid = 1, icons_data = DateTime.Now });
                db.SaveChanges();
            }
            Guid? indId = null;
            try
            {
                // UpdateProspect turns the given prospect into a member, and the answer repeats
                // the PrpId.
                var created = host.Post("register/create?codeLength=8", Json(new RegisterForm { UpdateType = RegisterMember.UpdateProspect, PrpId = prpId, IndCenIdInsc = cen, IndNome = "Rui Prospecto" }));
                Assert.True(created.Status == 200, created.Body);
                var form = WebHost.Read<RegisterForm>(created.Body);
                Assert.True(form.IsSucceded);
                Assert.Equal(prpId, form.PrpId);
                indId = form.IndId;
                using (var db = EFLoader.LoadInstance())
                {
                    Assert.Equal("Rui Prospecto", db.spoindividuos.AsNoTracking().Single(i => i.ind_id == indId).ind_nome);
                    var cons = db.spoindividuosconsentimentos.AsNoTracking().Single(c => c.icons_id == consId);
                    // The prospect's consent is expected to move to the new member: icons_indid is
                    // set and icons_prpid is cleared.
                    Assert.Equal(indId, cons.icons_indid);
                    Assert.Null(cons.icons_prpid);
                }

                // UpdateProspect with no PrpId is answered 400.
                Assert.Equal(400, host.Post("register/create", Json(new RegisterForm { UpdateType = RegisterMember.UpdateProspect, IndCenIdInsc = cen, IndNome = "Sem Prospecto" })).Status);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    if (indId != null)
                    {
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocartoes WHERE car_indid = @p0", indId);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindusers WHERE inu_indid = @p0", indId);
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", indId);
                    }
                    // The consent is deleted before the prospect it once pointed at, and the
                    // centre after the member registered at it.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuosconsentimentos WHERE icons_id = @p0", consId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprospectind WHERE prp_id = @p0", prpId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocentros WHERE cen_id = @p0", cen);
                }
            }
        }

        [Fact]
        public void An_activity_forms_answers_are_kept_as_the_members_additional_data()
        {
            var indId = Guid.NewGuid();
            var frdId = Guid.NewGuid();
            int frmId, perId;
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Socio Formulario", ind_dtinsert = DateTime.Now });
                // The form master is saved on its own first, so its database-generated frm_id
                // exists before the question refers to it.
                var frm = new frmformularios_master { frm_titulo = "Inscricao", frm_status = true };
                db.frmformularios_master.Add(frm);
                db.SaveChanges();
                // The detail row names the member's additional-data field that the answer is kept
                // under.
                db.spoformularios_detalhe.Add(new spoformularios_detalhe { frd_id = frdId, frd_nomecampo = "clube_favorito" });
                // Question of type 255, linked both to the form and to the detail field. Its
                // generated per_id is read after the second save.
                var per = new frmformularios_perguntas { per_frmid = frm.frm_id, per_frdid = frdId, per_tipo = 255, per_ordem = 1, per_status = true, per_visivel = true };
                db.frmformularios_perguntas.Add(per);
                db.SaveChanges();
                frmId = frm.frm_id;
                perId = per.per_id;
            }
            try
            {
                // The answers are a JSON array written by hand. Each item gives the question type,
                // the question id, its order and a percent-encoded value.
                string answers = "[{\"tipo\":255,\"id\":" + perId + ",\"ordem\":1,\"valor\":\"Sporting%20Clube\"}]";
                var answer = host.Post("activities/updateform", Json(new ActivityForm { IndId = indId, FormId = frmId, DynamicFormDynamicAnswers = answers }));
                Assert.True(answer.Status == 200, answer.Body);
                Assert.Equal("true", answer.Body);
                using (var db = EFLoader.LoadInstance())
                    Assert.Equal("Sporting Clube", db.spoindadicionais.AsNoTracking().Single(a => a.iad_indid == indId && a.iad_frdid == frdId).iad_valor);

                // The same answers sent for form -1, which does not exist, are answered 417.
                Assert.Equal(417, host.Post("activities/updateform", Json(new ActivityForm { IndId = indId, FormId = -1, DynamicFormDynamicAnswers = answers })).Status);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The additional data goes first and the member last. The question goes before
                    // its detail row and its form.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindadicionais WHERE iad_indid = @p0", indId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.frmformularios_perguntas WHERE per_id = @p0", perId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoformularios_detalhe WHERE frd_id = @p0", frdId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.frmformularios_master WHERE frm_id = @p0", frmId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuos WHERE ind_id = @p0", indId);
                }
            }
        }

        [Fact]
        public void A_forms_date_question_without_a_stored_answer_is_left_empty()
        {
            int frmId;
            using (var db = EFLoader.LoadInstance())
            {
                var frm = new frmformularios_master { frm_titulo = "Datas", frm_status = true };
                db.frmformularios_master.Add(frm);
                db.SaveChanges();
                // A single visible question of type 40. No answer is stored for it.
                db.frmformularios_perguntas.Add(new frmformularios_perguntas { per_frmid = frm.frm_id, per_tipo = 40, per_ordem = 1, per_status = true, per_visivel = true });
                db.SaveChanges();
                frmId = frm.frm_id;
            }
            try
            {
                // The body is JSON written by hand, with only FrmId set.
                var answer = host.Post("forms/getform", "{\"FrmId\":" + frmId + "}");
                Assert.True(answer.Status == 200, answer.Body);
                // With nothing stored, the one answer slot of the question is expected to have a
                // null resp_data1, not a default date.
                Assert.Null(WebHost.Read<FormModel>(answer.Body).DynamicFormAnswers.Single().resp_data1);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.frmformularios_perguntas WHERE per_frmid = @p0", frmId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.frmformularios_master WHERE frm_id = @p0", frmId);
                }
            }
        }

        [Fact]
        public void An_entity_registered_at_a_centre_and_one_at_an_unknown_centre_refused()
        {
            string cen;
            using (var db = EFLoader.LoadInstance())
            {
                cen = NewCentre(db);
                db.SaveChanges();
            }
            Guid? entId = null;
            try
            {
                // An entity is registered at the saved centre with name, VAT and e-mail, but no
                // country.
                var created = host.Post("register/createent", Json(new RegisterForm { IndCenIdInsc = cen, IndNome = "Clube Exemplo", IndNcont = "501234567", IndEmail = "clube@example.org" }));
                Assert.True(created.Status == 200, created.Body);
                var form = WebHost.Read<RegisterForm>(created.Body);
                Assert.True(form.IsSucceded);
                entId = form.EntId;
                using (var db = EFLoader.LoadInstance())
                {
                    var ent = db.spoentidades.AsNoTracking().Single(x => x.ent_id == entId);
                    Assert.Equal("Clube Exemplo", ent.ent_nome);
                    Assert.Equal("501234567", ent.ent_ncont);
                    // The country is expected to default to "PT", and the entity to start in the
                    // EnrollWait state, like a new member.
                    Assert.Equal("PT", ent.ent_pais);
                    Assert.Equal((int)ESPORT.BLL.EnrollState.EnrollWait, ent.ent_estid);
                }

                // A centre id that does not exist is answered 417.
                Assert.Equal(417, host.Post("register/createent", Json(new RegisterForm { IndCenIdInsc = "NOSUCH", IndNome = "Outro Clube" })).Status);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The entity row exists only if create succeeded. The centre is deleted in any
                    // case.
                    if (entId != null)
                        db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoentidades WHERE ent_id = @p0", entId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocentros WHERE cen_id = @p0", cen);
                }
            }
        }

        [Fact]
        public void The_plans_of_a_family_are_its_packages_without_the_family_itself()
        {
            var e = Enrolment("A", null);
            var op = Guid.NewGuid();
            int family, plan, other;
            using (var db = EFLoader.LoadInstance())
            {
                // The fee's end date is pushed a year ahead, so packages that run until then can
                // include it.
                db.Database.ExecuteSqlCommand("UPDATE dbo.spotaxas SET tax_termino = @p0 WHERE tax_id = @p1", DateTime.Today.AddYears(1), e.Tax);
                // Saves each package on its own to get its generated pac_id, then links the
                // enrolment's fee to it. The parent argument sets the family it belongs to, and
                // null makes a top-level package.
                Func<string, int?, portalpacotes> package = (title, parent) =>
                {
                    // Every package is active and runs from yesterday to a year ahead, so today
                    // falls inside all three.
                    var p = new portalpacotes { pac_titulo = title, pac_familiapacid = parent, pac_status = true, pac_inicio = DateTime.Today.AddDays(-1), pac_termino = DateTime.Today.AddYears(1), pac_opinsert = op, pac_opmodified = op };
                    db.portalpacotes.Add(p);
                    db.SaveChanges();
                    db.portalpacotes_taxas.Add(new portalpacotes_taxas { ptax_pacid = p.pac_id, ptax_taxid = e.Tax, ptax_opinsert = op, ptax_opmodified = op });
                    db.SaveChanges();
                    return p;
                };
                // family is the top package, plan is a child of family, and other is an unrelated
                // top-level package.
                family = package("Familia", null).pac_id;
                plan = package("Plano", family).pac_id;
                other = package("Outro", null).pac_id;
            }
            try
            {
                // The family's id is passed in the path.
                var answer = host.Post("activities/activityplans/" + family, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                var plans = WebHost.Read<List<Activity>>(answer.Body);
                // Only plan is expected, in a one-item sequence: the family itself is left out,
                // and so is the unrelated package.
                Assert.Equal(new[] { plan }, plans.Select(a => a.Id));
                Assert.Equal(family, plans[0].Family.Id);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The fee links are deleted before the packages, and both before the enrolment
                    // whose fee they name.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.portalpacotes_taxas WHERE ptax_pacid IN (@p0, @p1, @p2)", family, plan, other);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.portalpacotes WHERE pac_id IN (@p0, @p1, @p2)", family, plan, other);
                }
                RemoveEnrolment(e);
            }
        }

        // A waiting-list entry is answered with the fields of its row, when added and when read back.
        [Fact]
        public void A_waiting_list_entry_is_answered_with_its_row_when_added_and_when_read()
        {
            var e = Enrolment("A", null);
            var homId = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                // An active timetable with vacancy control on the enrolment's centre,
                // centre-project and fee, running from a month ago to six months ahead.
                db.spohorarios_master.Add(new spohorarios_master { hom_id = homId, hom_status = true, hom_controlovagas = true, hom_cenid = e.Cen, hom_cprid = e.Cpr,
                    hom_taxid = e.Tax, hom_inicio = DateTime.Today.AddMonths(-1), hom_termino = DateTime.Today.AddMonths(6) });
                db.SaveChanges();
            }
            // One request object serves the create, read and list calls. It names centre, project,
            // fee and the one timetable, with type "N" and at most three enrolments.
            var request = new WaitingListInputParameters { CenId = e.Cen, ProId = e.Pro, TaxId = e.Tax, HomIds = new List<Guid?> { homId }, Type = "N", MaxInsc = 3 };
            try
            {
                var created = host.Post("waitinglist/create/" + e.Ind, Json(request));
                Assert.True(created.Status == 200, created.Body);
                // Create answers with the added entry, which is expected to carry the fee price 30
                // and order 1, being the only entry on the list.
                var added = WebHost.Read<List<UserActivities>>(created.Body).Single();
                Assert.Equal(e.Ind, added.IndId);
                Assert.Equal(homId, added.HomId);
                Assert.Equal(e.Tax, added.TaxId);
                Assert.Equal(30m, added.Price);
                Assert.Equal(1, added.Order);

                // Read is posted the same request for the same member and is expected to find the
                // entry by its id, with its centre-project, its type, and situation 0.
                var read = host.Post("waitinglist/read/" + e.Ind, Json(request));
                Assert.True(read.Status == 200, read.Body);
                var entry = WebHost.Read<List<UserActivities>>(read.Body).Single();
                Assert.Equal(added.Id, entry.Id);
                Assert.Equal(e.Cpr, entry.CprId);
                Assert.Equal("N", entry.Type);
                Assert.Equal((short)0, entry.Situation);

                // The activity's waiting list with no date given holds the entry added today.
                var list = host.Post("waitinglist/getwaitinglist", Json(request));
                Assert.True(list.Status == 200, list.Body);
                Assert.Equal(added.Id, WebHost.Read<List<UserActivities>>(list.Body).Single().Id);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Waiting-list rows are deleted by member before the timetable they name, and
                    // before the enrolment is removed.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoespera WHERE esp_indid = @p0", e.Ind);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spohorarios_master WHERE hom_id = @p0", homId);
                }
                RemoveEnrolment(e);
            }
        }

        // The entries of the day up to the given hour, counted for a centre.
        [Fact]
        public void The_entries_of_a_centre_are_counted_up_to_the_hour_asked()
        {
            string cen;
            var day = new DateTime(2024, 5, 6);
            using (var db = EFLoader.LoadInstance())
            {
                cen = NewCentre(db);
                // Four movements on one day at 9, 10, 11 and 13 o'clock: entries ("E") at 9, 11
                // and 13, and an exit ("S") at 10.
                foreach (var (hour, way) in new[] { (9, "E"), (10, "S"), (11, "E"), (13, "E") })
                    db.spomovime.Add(new spomovime { mov_id = Guid.NewGuid(), mov_status = true, mov_cenid = cen, mov_data = day.AddHours(hour), mov_sentido = way, mov_dmsgcod = "OK" });
                db.SaveChanges();
            }
            try
            {
                // Asked at 15:00 for people per hour with Hour 12. The expected count of 2 matches
                // the entries at 9 and 11, without the exit at 10 and the entry at 13, which comes
                // after the hour.
                var answer = host.Post("accesscontrol/getaccesscontrol", Json(new AccessControlInputParameters { CenId = cen, Date = day.AddHours(15), GetPeoplePerHour = true, Hour = 12 }));
                Assert.True(answer.Status == 200, answer.Body);
                Assert.Equal(2, WebHost.Read<ESPORT.Contracts.AccessControl>(answer.Body).HourCount);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Movements are deleted by centre before the centre itself.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spomovime WHERE mov_cenid = @p0", cen);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocentros WHERE cen_id = @p0", cen);
                }
            }
        }

        // The class check-ins of the day are counted for the centre asked only, whether it has group classes
        // (the first centre) or not (the second, counting check-ins on timetables with vacancy control).
        [Fact]
        public void The_class_check_ins_of_a_centre_leave_out_other_centres()
        {
            string withClass, without;
            var day = new DateTime(2024, 5, 7);
            // A group-type project ("G") gives the first centre group classes. The second centre
            // gets no project of its own.
            var pro = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Aulas " + Guid.NewGuid().ToString("N").Substring(0, 6), pro_tipoprojecto = "G" };
            // The timetable has vacancy control and a hom_thorid. Its centre and centre-project
            // are filled in below, once the first centre exists.
            var hom = new spohorarios_master { hom_id = Guid.NewGuid(), hom_status = true, hom_controlovagas = true, hom_thorid = 3000 };
            using (var db = EFLoader.LoadInstance())
            {
                withClass = NewCentre(db);
                without = NewCentre(db);
                var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = withClass, cpr_proid = pro.pro_id };
                hom.hom_cenid = withClass;
                hom.hom_cprid = cpr.cpr_id;
                db.spoprojectos.Add(pro);
                db.spocenproj.Add(cpr);
                db.spohorarios_master.Add(hom);
                // One weekly session from 10:00 to 11:00 on the timetable.
                db.spohorarios_detalhe.Add(new spohorarios_detalhe { hod_id = Guid.NewGuid(), hod_homid = hom.hom_id, hod_diasemana = 3, hod_horaini = "10:00", hod_horafim = "11:00", hod_status = true });
                // One class check-in at 10:00 at each centre. Both name the same centre-project
                // and timetable, so only the centre tells them apart.
                foreach (var cen in new[] { withClass, without })
                    db.spomovime.Add(new spomovime { mov_id = Guid.NewGuid(), mov_status = true, mov_cenid = cen, mov_cprid = cpr.cpr_id, mov_homid = hom.hom_id, mov_checkin = 1,
                        mov_data = day.AddHours(10), mov_sentido = "E", mov_dmsgcod = "OK" });
                db.SaveChanges();
            }
            try
            {
                foreach (var cen in new[] { withClass, without })
                {
                    // Each centre is asked in turn, at 15:00 that day, for the people in classes
                    // so far.
                    var answer = host.Post("accesscontrol/getaccesscontrol", Json(new AccessControlInputParameters { CenId = cen, Date = day.AddHours(15), GetCurrentPeopleClasses = true }));
                    Assert.True(answer.Status == 200, answer.Body);
                    // Each centre is expected to count exactly 1, its own check-in. A count of 2
                    // at either centre would mean the other centre's check-in leaked in.
                    Assert.Equal(1, WebHost.Read<ESPORT.Contracts.AccessControl>(answer.Body).PeopleUntilNow);
                }
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Movements go first, then the session, timetable, centre-project and project,
                    // and last both centres, each deleted before the rows it refers to.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spomovime WHERE mov_homid = @p0", hom.hom_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spohorarios_detalhe WHERE hod_homid = @p0", hom.hom_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spohorarios_master WHERE hom_id = @p0", hom.hom_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocenproj WHERE cpr_id = @p0", hom.hom_cprid);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprojectos WHERE pro_id = @p0", pro.pro_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocentros WHERE cen_id IN (@p0, @p1)", withClass, without);
                }
            }
        }

        // A member's accesses of the last days, each with the project it was made for.
        [Fact]
        public void A_members_accesses_are_listed_with_their_project()
        {
            var e = Enrolment("A", null);
            Guid movId = Guid.NewGuid(), todayId = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                // Yesterday at 10:00, an entry of the member at the enrolment's centre-project,
                // with both message codes set to OK.
                db.spomovime.Add(new spomovime { mov_id = movId, mov_status = true, mov_indid = e.Ind, mov_cenid = e.Cen, mov_cprid = e.Cpr, mov_data = DateTime.Today.AddDays(-1).AddHours(10),
                    mov_sentido = "E", mov_dmsgcod = "OK", mov_dmsgcodreal = "OK" });
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("user/getuseraccesses/" + e.Ind, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                // The only access is expected with its movement id as Id, a description from the
                // project name, and an OK status.
                var access = WebHost.Read<UserSubscriptionsInfo>(answer.Body).UserAccesses.Single();
                Assert.Equal(movId, access.Id);
                Assert.StartsWith("Projeto ", access.Description);
                Assert.True(access.Status);

                // With no end date given, the list runs through today: an access made today after midnight is in it.
                using (var db = EFLoader.LoadInstance())
                {
                    // An access one minute after today's midnight. The end of the window must
                    // reach past the start of today for it to be listed.
                    db.spomovime.Add(new spomovime { mov_id = todayId, mov_status = true, mov_indid = e.Ind, mov_cenid = e.Cen, mov_cprid = e.Cpr, mov_data = DateTime.Today.AddMinutes(1),
                        mov_sentido = "E", mov_dmsgcod = "OK", mov_dmsgcodreal = "OK" });
                    db.SaveChanges();
                }
                answer = host.Post("user/getuseraccesses/" + e.Ind, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                // Contains is used rather than Single, because yesterday's access is in the list
                // too.
                Assert.Contains(WebHost.Read<UserSubscriptionsInfo>(answer.Body).UserAccesses, a => a.Id == todayId);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spomovime WHERE mov_id = @p0 OR mov_id = @p1", movId, todayId);
                RemoveEnrolment(e);
            }
        }

        // A prospect's form carries the consents stored for the prospect.
        [Fact]
        public void A_prospects_form_carries_the_prospects_consents()
        {
            var prpId = Guid.NewGuid();
            int[] consIds;
            using (var db = EFLoader.LoadInstance())
            {
                db.spoprospectind.Add(new spoprospectind { prp_id = prpId });
                // Two active, visible consents. cons_id is generated by the database and read
                // after the first SaveChanges.
                var consents = new[] { "Newsletter", "Fotografias" }.Select(t => new spoconsentimento { cons_titulo = t, cons_status = true, cons_visible = true }).ToList();
                db.spoconsentimento.AddRange(consents);
                db.SaveChanges();
                consIds = consents.Select(c => c.cons_id).ToArray();
                // The prospect holds the first consent as given (true) and the second as refused
                // (false).
                db.spoindividuosconsentimentos.Add(new spoindividuosconsentimentos { icons_id = Guid.NewGuid(), icons_prpid = prpId, icons_consid = consIds[0], icons_value = true });
                db.spoindividuosconsentimentos.Add(new spoindividuosconsentimentos { icons_id = Guid.NewGuid(), icons_prpid = prpId, icons_consid = consIds[1], icons_value = false });
                db.SaveChanges();
            }
            try
            {
                // The prospect id is passed in the query string, with an empty JSON body.
                var answer = host.Post("manageprospect/getform?prpId=" + prpId, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                // The consents are sorted by id before comparing, so the test does not depend on
                // the order of the answer.
                var consents = WebHost.Read<ProspectForm>(answer.Body).Consents.OrderBy(c => c.Id).ToList();
                Assert.Equal(consIds, consents.Select(c => c.Id));
                // Each consent is expected back with the value stored for this prospect, so both
                // ids and values must line up.
                Assert.Equal(new[] { true, false }, consents.Select(c => c.Value));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The prospect's consent rows go before the consents and the prospect they
                    // name.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoindividuosconsentimentos WHERE icons_prpid = @p0", prpId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoconsentimento WHERE cons_id IN (@p0, @p1)", consIds[0], consIds[1]);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprospectind WHERE prp_id = @p0", prpId);
                }
            }
        }

        // A member's financial state in euros, with the fee of an open MB reference described from its first period;
        // a fee of type G (not measured in Metros) is among the member's debts as any other.
        [Theory]
        [InlineData("M")]
        [InlineData("G")]
        public void A_members_financial_state_is_in_euros_and_describes_the_fee_of_the_MB_reference(string taxType)
        {
            // A never-paid activity enrolment whose fee type is changed to the theory's value just
            // below.
            var e = Enrolment("A", null);
            var psdId = Guid.NewGuid();
            var op = Guid.NewGuid();
            var from = DateTime.Today.AddMonths(-1);
            int emission;
            using (var db = EFLoader.LoadInstance())
            {
                // Sets the fee type to "M" or "G" for this run. The expected description is the
                // same for both.
                db.Database.ExecuteSqlCommand("UPDATE dbo.spotaxas SET tax_tipo = @p0 WHERE tax_id = @p1", taxType, e.Tax);
                // The emission header is saved on its own first, so its generated pse_nemissao
                // exists for the detail and justification rows.
                var pse = new spoPagServEmissoes { pse_data = DateTime.Now, pse_status = true, pse_nregistos = 1, pse_valor = 30m, pse_opinsert = op, pse_dtinsert = DateTime.Now, pse_opmodified = op, pse_dtmodified = DateTime.Now };
                db.spoPagServEmissoes.Add(pse);
                db.SaveChanges();
                emission = pse.pse_nemissao;
                // An open, unfinished reference of payment type PS, with a minimum of 30 and a
                // limit three days ahead. The entity and reference numbers only need to be
                // present.
                db.spoPagServEmissoesDetalhes.Add(new spoPagServEmissoesDetalhes { psd_id = psdId, psd_nemissao = emission, psd_indid = e.Ind, psd_status = true, psd_concluido = 0,
                    psd_mpid = (int)ESPORT.Enums.PaymentType.PS, psd_entidade = 12345, psd_referencia = 123456789, psd_valormin = 30m, psd_dataprocessamento = DateTime.Now, psd_datalimite = DateTime.Now.AddDays(3) });
                // The justification ties the reference to the enrolment and gives a debt of 30
                // whose first period starts a month ago.
                db.spoPagServEmissoesJustificacoes.Add(new spoPagServEmissoesJustificacoes { psj_id = Guid.NewGuid(), psj_nemissao = emission, psj_psdid = psdId, psj_insid = e.Ins,
                    psj_dtinicioperiodo = from, psj_punit = 30m, psj_valordivida = 30m });
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("financial/read/" + e.Ind, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                var financial = WebHost.Read<Financial>(answer.Body);
                Assert.Equal("EUR", financial.Currency);
                // The currency is expected as the ISO code EUR, with the euro sign as symbol.
                Assert.Equal("\u20AC", financial.CurrencySymbol);
                Assert.Equal(psdId, financial.MBReference.Id);
                // The debt is described by the fee description followed by its first period in
                // MM/yyyy form. Example: a first period in March 2024 gives "Mensalidade (a partir
                // de 03/2024)".
                Assert.Equal("Mensalidade (a partir de " + from.ToString("MM/yyyy") + ")", financial.MBReference.Debts.Single().Description);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The justifications go first, then the detail, then the emission, and all
                    // before the enrolment is removed.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spopagservemissoesjustificacoes WHERE psj_psdid = @p0", psdId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spopagservemissoesdetalhes WHERE psd_id = @p0", psdId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spopagservemissoes WHERE pse_nemissao = @p0", emission);
                }
                RemoveEnrolment(e);
            }
        }

        // A process updated through the host is read back changed (its app kept), the next id follows it, and a task of it the same.
        [Fact]
        public void A_process_and_its_task_updated_are_read_back_changed_and_the_next_id_follows_the_process()
        {
            int aprId, prcId;
            using (var db = EFLoader.LoadInstance())
            {
                // A stored process with app "ESPORT.Jobs", inactive, day type 1 and args "old".
                // Its generated apr_id is read after the save.
                var apr = new spoagendamentoprocessos { apr_app = "ESPORT.Jobs", apr_status = false, apr_scheduledaytype = 1, apr_args = "old", apr_dtinserted = DateTime.Now };
                db.spoagendamentoprocessos.Add(apr);
                db.SaveChanges();
                // One execution of that process, state 1 with ten items and started today, saved
                // after the process so prc_pshid can name it.
                var prc = new spoprocessos { prc_pshid = apr.apr_id, prc_state = 1, prc_nitens = 10, prc_inicio = DateTime.Today };
                db.spoprocessos.Add(prc);
                db.SaveChanges();
                aprId = apr.apr_id;
                prcId = prc.prc_id;
            }
            try
            {
                // 14:30 today, used for the scheduled hour of the process and for the finish time
                // of the task.
                var hour = DateTime.Today.AddHours(14).AddMinutes(30);
                // Sends every field changed, including the app name "Other".
                var updated = host.Post("processes/update", Json(new ProcessSchedulerRequest { Process = new ProcessScheduler
                    { PshId = aprId, PshApp = "Other", PshStatus = true, PshScheduledaytype = 3, PshScheduleday = 2, PshSchedulehour = hour, PshArgs = "new" } }));
                Assert.True(updated.Status == 200, updated.Body);
                var read = host.Post("processes/read", Json(new ProcessSchedulerRequest { Id = aprId }));
                Assert.True(read.Status == 200, read.Body);
                var process = WebHost.Read<List<ProcessScheduler>>(read.Body).Single();
                // The app is expected to stay "ESPORT.Jobs", while status, day type, day, hour and
                // args take the new values.
                Assert.Equal("ESPORT.Jobs", process.PshApp);
                Assert.True(process.PshStatus);
                Assert.Equal(3, process.PshScheduledaytype);
                Assert.Equal(2, process.PshScheduleday);
                Assert.Equal(hour, process.PshSchedulehour);
                Assert.Equal("new", process.PshArgs);
                // The next id is expected to be the process id plus one, returned as plain text in
                // the body.
                Assert.Equal((aprId + 1).ToString(), host.Post("processes/getnextid", "{}").Body);

                // The task update names process aprId + 100 and changes state, result, counts,
                // notes and finish.
                var task = host.Post("processes/updatetask", Json(new ProcessSchedulerRequest { Task = new ProcessExecution
                    { PexId = prcId, PexPshid = aprId + 100, PexState = 2, PexResult = 1, PexNitems = 10, PexNitemsok = 9, PexObs = "done", PexStart = DateTime.Today, PexFinish = hour } }));
                Assert.True(task.Status == 200, task.Body);
                var readTask = host.Post("processes/readtask", Json(new ProcessSchedulerRequest { Id = prcId }));
                Assert.True(readTask.Status == 200, readTask.Body);
                var execution = WebHost.Read<List<ProcessExecution>>(readTask.Body).Single();
                // The task is expected to stay with its own process, while the other fields
                // change.
                Assert.Equal(aprId, execution.PexPshid);
                Assert.Equal((short)2, execution.PexState);
                Assert.Equal((short)1, execution.PexResult);
                Assert.Equal(9, execution.PexNitemsok);
                Assert.Equal("done", execution.PexObs);
                Assert.Equal(hour, execution.PexFinish);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprocessos WHERE prc_id = @p0", prcId);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoagendamentoprocessos WHERE apr_id = @p0", aprId);
                }
            }
        }

        // A weekly e-mail job with Sunday stored as 7 and no start date is next sent on the coming Sunday, today included.
        [Fact]
        public void A_weekly_email_job_with_Sunday_stored_as_7_is_next_sent_on_the_coming_Sunday()
        {
            // The scheduled hour is 09:00, taken from today's date.
            var hour = DateTime.Today.AddHours(9);
            int aprId;
            using (var db = EFLoader.LoadInstance())
            {
                // Active job with day type 3 and day 7, no start date, and the hour above. The
                // test's name gives day 7 as Sunday.
                var apr = new spoagendamentoprocessos { apr_app = "ESPORT.Jobs", apr_prpid = 20000, apr_status = true, apr_scheduledaytype = 3, apr_scheduleday = 7, apr_schedulehour = hour, apr_dtinserted = DateTime.Now };
                db.spoagendamentoprocessos.Add(apr);
                db.SaveChanges();
                aprId = apr.apr_id;
            }
            try
            {
                // GetNextEmail asks for the next sending time to be worked out with the read.
                var read = host.Post("processes/read", Json(new ProcessSchedulerRequest { Id = aprId, GetNextEmail = true }));
                Assert.True(read.Status == 200, read.Body);
                // Days until the coming Sunday, where DayOfWeek counts Sunday as 0: on a Sunday (7
                // − 0) % 7 = 0 gives today, and on a Wednesday (7 − 3) % 7 = 4 gives four days
                // ahead.
                var sunday = DateTime.Today.AddDays((7 - (int)DateTime.Today.DayOfWeek) % 7);
                // The next e-mail is expected on that Sunday at the job's 09:00 hour, even when
                // today is Sunday and that hour has already passed.
                Assert.Equal(sunday.AddHours(9), WebHost.Read<List<ProcessScheduler>>(read.Body).Single().PshNextEmail);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Only the process row was made, so only it is deleted.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoagendamentoprocessos WHERE apr_id = @p0", aprId);
                }
            }
        }
    }
}
