using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Xunit;

namespace ESPORT.Tests
{
    // Issue 6: jobs through the web host that follow navigations mapped onto the columns that link their tables
    // (a facility's fees, an operator's profile, a centre's image).
    [Collection("web")]
    public class MappingTests
    {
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
                a.sporectaxas.Add(new sporectaxas { rtax_taxid = taxId, rtax_status = true, rtax_sab = true });
                var b = new sporecintos { rec_id = closed, rec_nome = "Campo " + closed.ToString("N"), rec_status = true, rec_selfservice = true };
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
                Assert.Equal(new[] { taxId }, Assert.Single(list, f => f.Id == open).Taxes.Select(t => t.Id));
                Assert.DoesNotContain(list, f => f.Id == closed);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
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
            string profile = "Rececao " + withProfile.ToString("N");
            using (var db = EFLoader.LoadInstance())
            {
                var prf = new spoperfis { prf_nome = profile, prf_status = true };
                foreach (var id in new[] { withProfile, without })
                    db.spoindividuos.Add(new spoindividuos { ind_id = id, ind_nome = "Colaborador " + id.ToString("N"), ind_colaborador = true, ind_dtinsert = DateTime.Now });
                db.spoindusers.Add(new spoindusers { inu_indid = withProfile, inu_status = true, spoperfis = prf });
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
                db.spocentros.Add(new spocentros { cen_id = cen, cen_descricao = "Centro " + cen, cen_empid = 1, cen_status = true,
                    spocenimages = new spocenimages { ceni_image = image } });
                db.SaveChanges();
            }
            try
            {
                var answer = host.Post("centers/getcenters/" + cen, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                Assert.Equal(Convert.ToBase64String(image), Assert.Single(WebHost.Read<List<Center>>(answer.Body)).Image);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    var c = db.spocentros.Find(cen);
                    var img = c.spocenimages;
                    db.spocentros.Remove(c);
                    db.spocenimages.Remove(img);
                    db.SaveChanges();
                }
            }
        }
    }
}
