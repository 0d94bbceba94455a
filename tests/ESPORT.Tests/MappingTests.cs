/*
 * Each test seeds rows whose ids or names come from fresh GUIDs, so runs and other data cannot be
 * confused with them. It posts a JSON body to an endpoint of the shared web host, reads the answer
 * with WebHost.Read and asserts on the items that belong to the seeded rows. In finally it removes
 * those rows, dependent rows before the rows they reference, through EF or raw SQL. A test asserts
 * a 200 status before reading the body, and passes the body as the failure message so a server
 * error is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Text;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ESPORT.Tests
{
    // Jobs through the web host that follow navigations mapped onto the columns that link their tables
    // (a facility's fees, an operator's profile, a centre's image).
    [Collection("web")]
    public class MappingTests
    {
        /// <summary>
        /// The host comes from the "web" collection fixture and is shared by every test in the
        /// collection.
        /// </summary>
        private readonly WebHost host;

        public MappingTests(WebHost host)
        {
            this.host = host;
        }

        // A facility is listed with its active "MR" fee open on some weekday; one whose fee is closed every day is not.
        [Fact]
        public void Facilities_are_listed_with_the_fees_that_book_them()
        {
            Guid open = Guid.NewGuid(), closed = Guid.NewGuid(), taxId = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                db.spotaxas.Add(new spotaxas { tax_id = taxId, tax_descricao = "Aluguer de campo", tax_unidut = "MR", tax_status = true });
                var a = new sporecintos { rec_id = open, rec_nome = "Campo " + open.ToString("N"), rec_status = true, rec_selfservice = true };
                // The open facility sets only the Saturday flag on its fee link and leaves the
                // other day flags unset.
                a.sporectaxas.Add(new sporectaxas { rtax_taxid = taxId, rtax_status = true, rtax_sab = true });
                var b = new sporecintos { rec_id = closed, rec_nome = "Campo " + closed.ToString("N"), rec_status = true, rec_selfservice = true };
                // The closed facility sets all seven day flags false, which must keep it out of
                // the answer even though its link and fee are active.
                b.sporectaxas.Add(new sporectaxas { rtax_taxid = taxId, rtax_status = true, rtax_seg = false, rtax_ter = false, rtax_qua = false,
                    rtax_qui = false, rtax_sex = false, rtax_sab = false, rtax_dom = false });
                db.sporecintos.Add(a);
                db.sporecintos.Add(b);
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("facilities/getfacilities", "{}");
                Assert.True(answer.Status == 200, answer.Body);
                var list = WebHost.Read<List<Facility>>(answer.Body);
                // The predicate form of Assert.Single returns the one matching facility. Its fee
                // ids must be exactly the one seeded fee.
                Assert.Equal(new[] { taxId }, Assert.Single(list, f => f.Id == open).Taxes.Select(t => t.Id));
                Assert.DoesNotContain(list, f => f.Id == closed);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The links are removed before the facilities and the fee they join.
                    db.sporectaxas.RemoveRange(db.sporectaxas.Where(t => t.rtax_taxid == taxId));
                    db.sporecintos.RemoveRange(db.sporecintos.Where(r => r.rec_id == open || r.rec_id == closed));
                    db.spotaxas.Remove(db.spotaxas.Find(taxId));
                    db.SaveChanges();
                }
            }
        }

        // A collaborator's profile is the profile of its active internal user; one whose user has no profile has none.
        [Fact]
        public void Collaborators_carry_the_profile_of_their_internal_user()
        {
            Guid withProfile = Guid.NewGuid(), without = Guid.NewGuid();
            // The profile name carries the GUID, so the cleanup can find it by name and only this
            // run's profile is removed.
            string profile = "Rececao " + withProfile.ToString("N");
            using (var db = EFLoader.LoadInstance())
            {
                // The profile is never added on its own. Assigning it to the user's navigation
                // makes EF insert it and fill the user's profile key.
                var prf = new spoperfis { prf_nome = profile, prf_status = true };
                foreach (var id in new[] { withProfile, without })
                    db.spoindividuos.Add(new spoindividuos { ind_id = id, ind_nome = "Colaborador " + id.ToString("N"), ind_colaborador = true, ind_dtinsert = DateTime.Now });
                db.spoindusers.Add(new spoindusers { inu_indid = withProfile, inu_status = true, spoperfis = prf });
                // This user row is active but has no profile. Below, the collaborator must come
                // back with no profile and HasIndUser false even though the row exists.
                db.spoindusers.Add(new spoindusers { inu_indid = without, inu_status = true });
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("user/getcollaborators", "{}");
                Assert.True(answer.Status == 200, answer.Body);
                var users = WebHost.Read<List<User>>(answer.Body);
                var a = Assert.Single(users, u => u.Id == withProfile);
                Assert.Equal(profile, a.Profile);
                Assert.True(a.HasIndUser);
                var b = Assert.Single(users, u => u.Id == without);
                Assert.Null(b.Profile);
                Assert.False(b.HasIndUser);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Users go first because they point at both the profile and the individuals.
                    db.spoindusers.RemoveRange(db.spoindusers.Where(u => u.inu_indid == withProfile || u.inu_indid == without));
                    db.spoperfis.RemoveRange(db.spoperfis.Where(p => p.prf_nome == profile));
                    db.spoindividuos.RemoveRange(db.spoindividuos.Where(i => i.ind_id == withProfile || i.ind_id == without));
                    db.SaveChanges();
                }
            }
        }

        // A centre is answered with its image.
        [Fact]
        public void A_centre_is_answered_with_its_image()
        {
            string cen = "M" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var image = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            using (var db = EFLoader.LoadInstance())
            {
                // The image is attached through the centre's navigation, so one SaveChanges
                // inserts both rows linked.
                db.spocentros.Add(new spocentros { cen_id = cen, cen_descricao = "Centro " + cen, cen_empid = 1, cen_status = true,
                    spocenimages = new spocenimages { ceni_image = image } });
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("centers/getcenters/" + cen, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                // The Image field of the answer must be the Base64 text of exactly the stored
                // bytes.
                Assert.Equal(Convert.ToBase64String(image), Assert.Single(WebHost.Read<List<Center>>(answer.Body)).Image);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The image is reached through the centre's navigation before the centre is
                    // removed, and both removals are saved together.
                    var c = db.spocentros.Find(cen);
                    var img = c.spocenimages;
                    db.spocentros.Remove(c);
                    db.spocenimages.Remove(img);
                    db.SaveChanges();
                }
            }
        }
        // The centre-project links of an area are answered when the caller leaves the date out (today is meant).
        [Fact]
        public void Centre_projects_of_an_area_are_answered_without_a_date()
        {
            // The area code is stored as the project type. The endpoint must select the link
            // through it.
            string area = "A" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The project ends 30 days ahead, so it is in force on the date the endpoint assumes
            // when none is sent.
            var pro = new spoprojectos { pro_id = Guid.NewGuid(), pro_nome = "Natacao", pro_tipo = area, pro_status = true, pro_termino = DateTime.Today.AddDays(30) };
            var cpr = new spocenproj { cpr_id = Guid.NewGuid(), cpr_cenid = "ONL", cpr_proid = pro.pro_id, cpr_status = true };
            using (var db = EFLoader.LoadInstance())
            {
                db.spoprojectos.Add(pro);
                db.spocenproj.Add(cpr);
                db.SaveChanges();
            }
            try
            {
                // The body carries only the area and no date.
                var answer = host.Post("centers/getcentersprojects", "{\"Area\":\"" + area + "\"}");
                Assert.True(answer.Status == 200, answer.Body);
                Assert.Equal(cpr.cpr_id, Assert.Single(WebHost.Read<List<CenterProject>>(answer.Body)).Id);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The link is deleted before the project it references.
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spocenproj WHERE cpr_id = @p0", cpr.cpr_id);
                    db.Database.ExecuteSqlCommand("DELETE FROM dbo.spoprojectos WHERE pro_id = @p0", pro.pro_id);
                }
            }
        }
        // A news item without translations has none, beside one with a translation (the nullable side of a
        // LEFT OUTER JOIN keeps its null marker NULL).
        [Fact]
        public void News_without_translations_have_none()
        {
            Guid with = Guid.NewGuid(), without = Guid.NewGuid();
            using (var db = EFLoader.LoadInstance())
            {
                foreach (var id in new[] { with, without })
                    db.sponoticias.Add(new sponoticias { not_id = id, not_titulo = "Noticia " + id.ToString("N"), not_status = true,
                        not_data = DateTime.Today.AddDays(-1), not_validade = DateTime.Today.AddDays(1), not_onde = "All" });
                // Only one of the two news items gets a translation, keyed by its id.
                db.sponoticias_traducoes.Add(new sponoticias_traducoes { NotId = with, Title = "News", Country = "EN" });
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("news/getnews", "{}");
                Assert.True(answer.Status == 200, answer.Body);
                var news = WebHost.Read<List<News>>(answer.Body);
                Assert.Equal("News", Assert.Single(Assert.Single(news, n => n.Id == with).Translations).Title);
                // The item without a translation must come back with an empty list, not a list
                // holding one empty translation.
                Assert.Empty(Assert.Single(news, n => n.Id == without).Translations);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    db.sponoticias_traducoes.RemoveRange(db.sponoticias_traducoes.Where(t => t.NotId == with));
                    db.sponoticias.RemoveRange(db.sponoticias.Where(n => n.not_id == with || n.not_id == without));
                    db.SaveChanges();
                }
            }
        }

        // An instructor's fees are those an active link lets him charge (spousrtaxas.utx_taxid); staff and
        // professionals are answered with their own individual (inu_indid), not the operator who entered them.
        [Fact]
        public void Staff_professionals_and_their_fees()
        {
            // prof is the professional, oper the operator recorded as having entered prof's user
            // row, linked the fee tied to prof, and other a fee with no tie to prof.
            Guid prof = Guid.NewGuid(), oper = Guid.NewGuid(), linked = Guid.NewGuid(), other = Guid.NewGuid();
            string cen = "S" + Guid.NewGuid().ToString("N").Substring(0, 6), name = "Professor " + prof.ToString("N");
            using (var db = EFLoader.LoadInstance())
            {
                db.spocentros.Add(new spocentros { cen_id = cen, cen_descricao = "Centro " + cen, cen_empid = 1, cen_status = true });
                db.spoindividuos.Add(new spoindividuos { ind_id = prof, ind_nome = name, ind_cenidinsc = cen, ind_colaborador = true, ind_selfservice = true, ind_dtinsert = DateTime.Now });
                db.spoindividuos.Add(new spoindividuos { ind_id = oper, ind_nome = "Operador " + oper.ToString("N"), ind_dtinsert = DateTime.Now });
                // inu_opinsert names oper. The staff and professionals answers must still show
                // prof's own name, not oper's.
                db.spoindusers.Add(new spoindusers { inu_indid = prof, inu_status = true, inu_profissional = true, inu_tcol = "PT", inu_opinsert = oper });
                foreach (var id in new[] { linked, other })
                    db.spotaxas.Add(new spotaxas { tax_id = id, tax_descricao = "Treino " + id.ToString("N"), tax_status = true,
                        tax_inicio = DateTime.Today.AddDays(-1), tax_termino = DateTime.Today.AddDays(1) });
                db.SaveChanges();
                // The link is added through the fee loaded by Find after the first save, so EF
                // fills utx_taxid from that fee. utx_pode and utx_status make the link active.
                db.spotaxas.Find(linked).spousrtaxas.Add(new spousrtaxas { utx_indid = prof, utx_pode = true, utx_status = true });
                db.SaveChanges();
            }
            try
            {
                var taxes = host.Post("taxes/gettaxes", "{\"ProfId\":\"" + prof + "\"}");
                Assert.True(taxes.Status == 200, taxes.Body);
                // Both fees are in force today, so leaving out other depends only on its missing
                // link to prof.
                var ids = WebHost.Read<List<Tax>>(taxes.Body).Select(t => t.Id).ToList();
                Assert.Contains(linked, ids);
                Assert.DoesNotContain(other, ids);

                var staff = host.Post("staff/getstaff/" + prof, "{}");
                Assert.True(staff.Status == 200, staff.Body);
                var s = Assert.Single(WebHost.Read<List<ESPORT.Contracts.Staff>>(staff.Body));
                Assert.Equal(name, s.Name);
                // The staff member's centre is the ind_cenidinsc given to prof.
                Assert.Equal(cen, s.Center.Id);

                var professionals = host.Post("professionals/getprofessionals/" + prof, "{}");
                Assert.True(professionals.Status == 200, professionals.Body);
                Assert.Equal(name, Assert.Single(WebHost.Read<List<Professor>>(professionals.Body)).Name);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    db.spousrtaxas.RemoveRange(db.spousrtaxas.Where(u => u.utx_indid == prof));
                    db.spotaxas.RemoveRange(db.spotaxas.Where(t => t.tax_id == linked || t.tax_id == other));
                    db.spoindusers.RemoveRange(db.spoindusers.Where(u => u.inu_indid == prof));
                    db.spoindividuos.RemoveRange(db.spoindividuos.Where(i => i.ind_id == prof || i.ind_id == oper));
                    db.spocentros.Remove(db.spocentros.Find(cen));
                    db.SaveChanges();
                }
            }
        }

        // The offline access file lists each member enrolled in an access fee with the member's card
        // (spoinscricoes.spoindividuos1 is the enrolment's member, ins_indid).
        [Fact]
        public void Offline_access_file_lists_the_enrolled_members_with_their_cards()
        {
            Guid taxId = Guid.NewGuid();
            var members = new[] { Guid.NewGuid(), Guid.NewGuid() };
            // A new folder under the temp path, named from the fee id, so the single file found
            // below can only come from this run.
            string folder = Path.Combine(Path.GetTempPath(), "acoffline" + taxId.ToString("N"));
            Directory.CreateDirectory(folder);
            using (var db = EFLoader.LoadInstance())
            {
                // Configuration 918 is pointed at the folder. The test then reads the job's output
                // from there.
                db.spoconf.Find(918).spo_valor = folder;
                db.spotaxas.Add(new spotaxas { tax_id = taxId, tax_descricao = "Livre transito", tax_unidut = "HLTT", tax_validaca = 1 });
                for (var i = 0; i < members.Length; i++)
                {
                    db.spoindividuos.Add(new spoindividuos { ind_id = members[i], ind_nome = "Socio " + members[i].ToString("N"), ind_dtinsert = DateTime.Now });
                    // Card numbers 9100 and 9101 tie each member, by index, to the card number
                    // expected in the file.
                    db.spocartoes.Add(new spocartoes { car_indid = members[i], car_tipo = "U", car_status = true, car_visnum = 9100 + i });
                    db.spoinscricoes.Add(new spoinscricoes { ins_id = Guid.NewGuid(), ins_indid = members[i], ins_txpid = taxId, ins_status = true,
                        ins_inicio = DateTime.Today.AddDays(-10), ins_termino = DateTime.Today.AddDays(10), ins_dataultdeb = DateTime.Today });
                }
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("accesscontroloffline/create", "{}");
                Assert.True(answer.Status == 200, answer.Body);
                // The folder must hold exactly one file, and its text must parse as a JSON array.
                var written = JArray.Parse(File.ReadAllText(Directory.GetFiles(folder).Single()));
                for (var i = 0; i < members.Length; i++)
                    Assert.Equal((9100 + i).ToString(), (string)Assert.Single(written, m => (Guid)m["Id"] == members[i])["CardNumber"]);
            }
            finally
            {
                // The folder is removed with its file, and configuration 918 is reset, before the
                // seeded rows are deleted.
                Directory.Delete(folder, true);
                using (var db = EFLoader.LoadInstance())
                {
                    db.spoconf.Find(918).spo_valor = "";
                    // Enrolments, then cards, then members, then the fee: each is removed before
                    // the rows it points at.
                    db.spoinscricoes.RemoveRange(db.spoinscricoes.Where(i => i.ins_txpid == taxId));
                    db.spocartoes.RemoveRange(db.spocartoes.Where(c => members.Contains(c.car_indid.Value)));
                    db.spoindividuos.RemoveRange(db.spoindividuos.Where(i => members.Contains(i.ind_id)));
                    db.spotaxas.Remove(db.spotaxas.Find(taxId));
                    db.SaveChanges();
                }
            }
        }

        // Each new access-control server is numbered by the database.
        [Fact]
        public void New_access_control_servers_are_numbered_apart()
        {
            // Two server names made unique by GUIDs, so the cleanup removes only these two rows.
            var names = new[] { "SCA" + Guid.NewGuid().ToString("N"), "SCA" + Guid.NewGuid().ToString("N") };
            try
            {
                var identities = names.Select(n =>
                {
                    var answer = host.Post("accesscontrolservers/post", "{\"Id\":\"" + n + "\"}");
                    Assert.True(answer.Status == 200, answer.Body);
                    return Assert.Single(WebHost.Read<List<AccessControlServer>>(answer.Body)).Identity;
                }).ToList();
                // Neither server may be numbered 0, and the two numbers must differ, which shows
                // the database assigned each one.
                Assert.DoesNotContain(0, identities);
                Assert.NotEqual(identities[0], identities[1]);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    db.sposerversca.RemoveRange(db.sposerversca.Where(s => names.Contains(s.sca_id)));
                    db.SaveChanges();
                }
            }
        }

        // A user holds an authenticator key and recovery codes side by side; the key answers, the codes are
        // counted, and a code the key gives now is valid.
        [Fact]
        public void Authenticator_key_and_recovery_codes_of_a_user()
        {
            var userId = Guid.NewGuid().ToString();
            using (var db = EFLoader.LoadInstance())
            {
                db.Users.Add(new Users { Id = userId, Status = true });
                db.SaveChanges();
            }
            try
            {
                // The same body, carrying the user id and number 5, is sent to each account
                // endpoint below.
                var body = "{\"userId\":\"" + userId + "\",\"number\":5}";
                Assert.Equal(200, host.Post("account/resetauthenticatorkey", body).Status);
                var codes = host.Post("account/generatenewtwofactorrecoverycodes", body);
                Assert.True(codes.Status == 200, codes.Body);
                // After asking for 5 recovery codes, the count endpoint answers with the plain
                // text "5".
                Assert.Equal("5", host.Post("account/countrecoverycodes", body).Body);
                var key = WebHost.Read<string>(host.Post("user/getauthenticatorkey", body).Body);
                Assert.NotNull(key);

                var bll = typeof(ESPORT.BLLv3.Users.Users).Assembly;
                // The helpers are reached by reflection on the BLLv3 assembly. FromBase32 turns
                // the key text into the secret bytes for HMAC-SHA1.
                var secret = (byte[])bll.GetType("ESPORT.BLLv3.Users.Base32").GetMethod("FromBase32").Invoke(null, new object[] { key });
                // The time step is Unix seconds divided by 30. For example, 1,700,000,000 s gives
                // step 56,666,666. The code computed for the current step must be accepted by the
                // validation endpoint.
                var code = (int)bll.GetType("ESPORT.BLLv3.Users.AuthenticationService").GetMethod("ComputeTotp")
                    .Invoke(null, new object[] { new HMACSHA1(secret), (ulong)(DateTimeOffset.UtcNow.ToUnixTimeSeconds() / 30), null });
                var valid = host.Post("users/validateauthenticatortokenasync", "{\"userId\":\"" + userId + "\",\"token\":\"" + code + "\"}");
                Assert.True(valid.Status == 200, valid.Body);
                Assert.True(WebHost.Read<Microsoft.AspNet.Identity.IdentityResult>(valid.Body).Succeeded);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The user's tokens are removed before the user they belong to.
                    db.UsersToken.RemoveRange(db.UsersToken.Where(t => t.UserId == userId));
                    db.Users.Remove(db.Users.Find(userId));
                    db.SaveChanges();
                }
            }
        }
    }
}
