/*
 * Starts the web application in its own Mono process on a loopback port and drives its HTTP routes
 * end to end, checking each answer against rows the tests insert directly through the data
 * contexts. WebHost owns that process: its constructor blocks until the host reports it is
 * listening, Post sends JSON and returns the status and body even for error codes, and Read turns
 * a body into a contract type. xUnit builds one WebHost for every class in the "web" collection
 * and disposes it after them. Each test inserts rows under unique keys, asserts inside try and
 * deletes or restores those rows in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using ESPORT.Contracts;
using ESPORT.DataModel;
using Xunit;

// The tests share one database, and some change settings rows that every host reads (the integration tests):
// they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ESPORT.Tests
{
    /// <summary>
    /// The web service as callers reach it: the IIS stand-in (web/ESPORT.Web/bin/IISHost.exe, put there by the
    /// solution build) started over web/ESPORT.Web on a free loopback port, stopped when the tests are done.
    /// </summary>
    public sealed class WebHost : IDisposable
    {
        /// <summary>
        /// The host process, started once in the constructor and killed in Dispose.
        /// </summary>
        private readonly Process process;
        /// <summary>
        /// Everything the host writes to stdout and stderr. The read handlers run on other threads,
        /// so every access locks on this builder.
        /// </summary>
        private readonly StringBuilder output = new StringBuilder();

        public string Url { get; }

        public WebHost()
        {
            string web = Path.Combine(RepositoryRoot(), "web", "ESPORT.Web");
            // A fresh port per host, so the host never binds a fixed port.
            Url = "http://127.0.0.1:" + FreePort() + "/";
            // Arguments in order: the host executable, the web application folder and the base
            // URL. Paths are quoted because they may hold spaces.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(web, "bin", "IISHost.exe") + "\" \"" + web + "\" " + Url)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // Set only in the child's environment, so the test process itself is not affected.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            process = Process.Start(start);
            // e.Data is null when the stream closes; AppendLine then adds an empty line, which is
            // harmless.
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            // Asynchronous reads must begin after Process.Start and after the handlers are
            // attached, or early lines are lost.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // Polls every 200 ms for up to 60 seconds. The loop has no condition of its own: it
            // leaves only by break once "Listening on" appears, or by throwing.
            for (DateTime until = DateTime.Now.AddSeconds(60); ; System.Threading.Thread.Sleep(200))
            {
                lock (output)
                    if (output.ToString().Contains("Listening on")) break;
                // An exited process or a timeout throws with the captured output, so the failing
                // test shows why the host did not come up.
                if (process.HasExited || DateTime.Now > until)
                    throw new InvalidOperationException("The host did not start: " + output);
            }
        }

        /// <summary>POSTs a JSON body to a route; the status code and the body of the answer.</summary>
        public (int Status, string Body) Post(string route, string json)
        {
            // Route is appended to Url, which ends in a slash, so routes are given without a
            // leading one, as in "countries/getcountries".
            var request = (HttpWebRequest)WebRequest.Create(Url + route);
            request.Method = "POST";
            request.ContentType = "application/json";
            // 300000 ms is five minutes, for slow first requests while the application compiles
            // and warms up.
            request.Timeout = 300000;
            byte[] data = Encoding.UTF8.GetBytes(json);
            using (Stream s = request.GetRequestStream())
                s.Write(data, 0, data.Length);
            HttpWebResponse response;
            // GetResponse throws on 4xx and 5xx codes. Taking the response from the exception lets
            // tests assert on codes such as 404. A failure with no response at all, such as a
            // timeout, still throws.
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return ((int)response.StatusCode, reader.ReadToEnd());
        }

        /// <summary>An answer's JSON read as the service's contract type.</summary>
        public static T Read<T>(string json)
        {
            // DataContractJsonSerializer reads the body through the contract types' data-contract
            // attributes; a body that does not match throws a SerializationException.
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
        }

        public void Dispose()
        {
            // Kill only a running process, because Kill on an exited one throws. WaitForExit then
            // waits at most ten seconds.
            if (!process.HasExited) process.Kill();
            process.WaitForExit(10000);
            process.Dispose();
        }

        /// <summary>The checkout's root: the first folder above the test assembly that holds web/ESPORT.Web.</summary>
        public static string RepositoryRoot()
        {
            // Walks up from the test binaries' folder one parent at a time. The marker is
            // web/ESPORT.Web/Web.config, the same file MessagingService later reads.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "web", "ESPORT.Web", "Web.config")))
                    return dir.FullName;
            // Reached only after passing the filesystem root without a match.
            throw new DirectoryNotFoundException("web/ESPORT.Web above " + AppDomain.CurrentDomain.BaseDirectory);
        }

        public static int FreePort()
        {
            // Port 0 lets the operating system pick a free port; the listener is stopped at once
            // so the host can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>The classes that drive jobs through the host share one host.</summary>
    [CollectionDefinition("web")]
    public class WebCollection : ICollectionFixture<WebHost>
    {
    }

    // A job driven end to end through the running host over HTTP on loopback; an e-mail
    // composed from a layout reaches the messaging service stand-in.
    [Collection("web")]
    public class WebServiceTests
    {
        /// <summary>
        /// Shared host, injected by xUnit through the collection fixture; the tests never dispose
        /// it.
        /// </summary>
        private readonly WebHost host;

        public WebServiceTests(WebHost host)
        {
            this.host = host;
        }

        // The messaging stand-in at the address the web application is configured with: the one running there, else one of
        // our own (handed back in ecom, to be stopped); the answer reads what it was sent.
        internal static Func<string> MessagingService(out Process ecom)
        {
            // Null means an already running service is used and the caller has nothing to stop.
            ecom = null;
            var config = System.Xml.Linq.XDocument.Load(Path.Combine(WebHost.RepositoryRoot(), "web", "ESPORT.Web", "Web.config"));
            // Takes the first add element under the single appSettings element whose key matches.
            // Single throws unless exactly one appSettings exists, and First throws when the key
            // is absent.
            Func<string, string> setting = key => config.Descendants("appSettings").Single().Elements("add").First(e => (string)e.Attribute("key") == key).Attribute("value").Value;
            string url = setting("ComWCFUrl").TrimEnd('/') + "/";
            // HTTP Basic credentials: base64 of "login:password", sent with every read of the sent
            // messages.
            string credentials = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(setting("ComWCFLogin") + ":" + setting("ComWCFPass")));
            // Each call GETs url + "sent" and returns the raw JSON of the messages the service has
            // received; the tests parse it as an array.
            Func<string> sent = () =>
            {
                var request = (HttpWebRequest)WebRequest.Create(url + "sent");
                request.Headers["Authorization"] = credentials;
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    return reader.ReadToEnd();
            };
            // A probe call: if it throws a WebException, nothing usable answers at the configured
            // address, so a local service is started.
            try { sent(); }
            catch (WebException)
            {
                // Searches every folder under stubs/eComService/bin and takes the first
                // eComService.exe found; First throws when there is none.
                string exe = Directory.GetFiles(Path.Combine(WebHost.RepositoryRoot(), "stubs", "eComService", "bin"), "eComService.exe", SearchOption.AllDirectories).First();
                // The service gets the same URL and credentials the web application uses, so
                // messages the application sends reach it and the reads above are accepted.
                ecom = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + url + " " + setting("ComWCFLogin") + " " + setting("ComWCFPass")) { UseShellExecute = false, RedirectStandardOutput = true });
                // Blocks until the service prints its first line, which is taken as ready. The
                // messages are not read before it.
                ecom.StandardOutput.ReadLine();
            }
            return sent;
        }

        /// <summary>
        /// A country row inserted directly must show up in the full list, alone on the route that
        /// names its code, and a route that does not exist must answer 404.
        /// </summary>
        [Fact]
        public void Countries_answer_the_row_inserted_and_a_wrong_route_404()
        {
            // "T" plus five hex digits upper-cased, e.g. a Guid starting 3fa9c gives "T3FA9C"; six
            // characters keep it clear of real two-letter codes.
            string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
            string name = "Pais " + code;
            using (var db = EFLoader.LoadInstance())
            {
                db.spopaises.Add(new spopaises { pai_ISO31661_alpha_2 = code, pai_ISO31661_alpha_3 = code + "X", pai_descricao = name, pai_status = true, pai_dtinsert = DateTime.Now });
                db.SaveChanges();
            }
            try
            {
                var all = host.Post("countries/getcountries", "{}");
                Assert.True(all.Status == 200, all.Body);
                // SingleOrDefault fails the test if the code appears twice, and gives null, caught
                // by NotNull, if it is missing.
                Country country = WebHost.Read<List<Country>>(all.Body).SingleOrDefault(c => c.Id == code);
                Assert.NotNull(country);
                Assert.Equal(name, country.Name);
                Assert.Equal(code + "X", country.Alpha3);

                var one = host.Post("countries/getcountries/" + code, "{}");
                Assert.Equal(200, one.Status);
                // The code as a trailing path segment filters the answer to exactly that one
                // country.
                Assert.Equal(new[] { code }, WebHost.Read<List<Country>>(one.Body).Select(c => c.Id));

                Assert.Equal(404, host.Post("countries/nosuchroute", "{}").Status);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Find by the same code used as the key at insert; runs even when an assertion
                    // failed.
                    db.spopaises.Remove(db.spopaises.Find(code));
                    db.SaveChanges();
                }
            }
        }

        // A void operation answers 200 with an empty body, so its audit row records it done.
        [Fact]
        public void A_void_route_answers_200_empty_and_its_audit_row_records_success()
        {
            // Highest audit Id before the call, so only rows the call adds are counted.
            int before;
            using (var audit = new AuditDataModel())
                before = audit.WsStats.Select(w => (int?)w.Id).Max() ?? 0;
            var answer = host.Post("configurations/init", "{}");
            using (var audit = new AuditDataModel())
            {
                // Filters by route name too, in case other calls wrote audit rows meanwhile.
                List<WsStat> rows = audit.WsStats.Where(w => w.Id > before && w.Name == "configurations/init").ToList();
                try
                {
                    // A void operation must give status 200 and an empty body, compared as one
                    // tuple.
                    Assert.Equal((200, ""), answer);
                    WsStat row = Assert.Single(rows);
                    // A State of 0 with a null Error is how the audit row records a successful
                    // call.
                    Assert.Equal((byte?)0, row.State);
                    Assert.Null(row.Error);
                }
                finally
                {
                    // The new audit rows are removed whether or not the assertions passed.
                    audit.WsStats.RemoveRange(rows);
                    audit.SaveChanges();
                }
            }
        }

        // An account operation answers its IdentityResult: success for the member's user, the error for an unknown one.
        [Fact]
        public void An_account_route_answers_the_identity_result_of_the_operation()
        {
            // The individual and its user are linked through IndId, so the route can update both.
            var indId = Guid.NewGuid();
            string userId = Guid.NewGuid().ToString();
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Joana Reis", ind_dtinsert = DateTime.Now });
                db.Users.Add(new Users { Id = userId, UserName = "joana." + indId.ToString("N"), IndId = indId, Status = true });
                db.SaveChanges();
            }
            try
            {
                // userId and phoneNumber go in the query string; the JSON body is empty.
                var done = host.Post("account/setphonenumber?userId=" + userId + "&phoneNumber=912345678", "{}");
                Assert.True(done.Status == 200, done.Body);
                var result = WebHost.Read<Microsoft.AspNet.Identity.IdentityResult>(done.Body);
                Assert.True(result.Succeeded);
                Assert.Empty(result.Errors);
                using (var db = EFLoader.LoadInstance())
                {
                    // One call must write the number to both the user row and the linked
                    // individual's ind_telemovel1.
                    Assert.Equal("912345678", db.Users.Find(userId).PhoneNumber);
                    Assert.Equal("912345678", db.spoindividuos.Find(indId).ind_telemovel1);
                }

                // An unknown user still answers 200; the failure lives only in the IdentityResult,
                // with exactly one error.
                var unknown = host.Post("account/setphonenumber?userId=" + Guid.NewGuid() + "&phoneNumber=912345678", "{}");
                Assert.True(unknown.Status == 200, unknown.Body);
                result = WebHost.Read<Microsoft.AspNet.Identity.IdentityResult>(unknown.Body);
                Assert.False(result.Succeeded);
                Assert.Single(result.Errors);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // The user row, which holds IndId, is removed before the individual.
                    db.Users.Remove(db.Users.Find(userId));
                    db.spoindividuos.Remove(db.spoindividuos.Find(indId));
                    db.SaveChanges();
                }
            }
        }

        // A change-email code made for one address confirms only that address: another fails and leaves the e-mail as it was.
        [Fact]
        public void A_change_email_code_confirms_only_the_address_it_was_made_for()
        {
            // Three addresses built from the user id, so runs never collide: the current one, the
            // one the code is made for, and another.
            string userId = Guid.NewGuid().ToString(), own = "own." + userId + "@example.org", other = "other." + userId + "@example.org";
            using (var db = EFLoader.LoadInstance())
            {
                db.Users.Add(new Users { Id = userId, UserName = "old." + userId, Email = "old." + userId + "@example.org", Status = true });
                db.SaveChanges();
            }
            try
            {
                // The body is a JSON string, so Read<string> strips the quotes and escapes.
                var code = WebHost.Read<string>(host.Post("users/generateonlychangeemailtokenasync", "{\"userId\":\"" + userId + "\",\"newEmail\":\"" + own + "\"}").Body);
                Func<string, bool> confirm = mail => WebHost.Read<Microsoft.AspNet.Identity.IdentityResult>(host.Post("users/confirmchangeemailasync",
                    "{\"userId\":\"" + userId + "\",\"newEmail\":\"" + mail + "\",\"code\":\"" + code + "\"}").Body).Succeeded;
                // The wrong address is tried first. The check that follows shows it changed
                // nothing, and the same code is then still tried for its own address.
                Assert.False(confirm(other));
                using (var db = EFLoader.LoadInstance())
                    Assert.Equal("old." + userId + "@example.org", db.Users.Find(userId).Email);
                Assert.True(confirm(own));
                using (var db = EFLoader.LoadInstance())
                    Assert.Equal((own, own), (db.Users.Find(userId).Email, db.Users.Find(userId).UserName));
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    db.Users.Remove(db.Users.Find(userId));
                    db.SaveChanges();
                }
            }
        }

        [Fact]
        public void A_layout_sent_to_a_member_reaches_the_messaging_service_with_the_address_and_the_markers_filled()
        {
            // Gets the reader for sent messages before anything is inserted; ecom is non-null only
            // when a local service was started here.
            Func<string> sent = MessagingService(out Process ecom);
            var indId = Guid.NewGuid();
            string mail = "socio." + indId.ToString("N") + "@example.org";
            int modelId;
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Rita Sousa", ind_email = mail, ind_dtinsert = DateTime.Now });
                // The layout carries two markers: #IND_NOME#, filled from the individual's name,
                // and #CODE#, filled from the request body.
                var layout = new spoconfmailsms { es_assunto = "O seu codigo", es_mensagem = "<p>Ola #IND_NOME#, o seu codigo e #CODE#.</p>", es_podeenviar = true };
                db.spoconfmailsms.Add(layout);
                db.SaveChanges();
                // es_id is read after SaveChanges, where the database assigns it.
                modelId = layout.es_id;
            }
            try
            {
                // The JSON body maps marker to value: "#CODE#" becomes "4711" in the subject and
                // body, and culturename=pt picks the language.
                var answer = host.Post("message/sendemailmessage?modelId=" + modelId + "&indId=" + indId + "&culturename=pt", "{\"#CODE#\":\"4711\"}");
                Assert.True(answer.Status == 200, answer.Body);
                // The route answers a bare JSON boolean.
                Assert.Equal("true", answer.Body);

                // Single on the To address means exactly one message for this run's unique
                // address, whatever else the service holds.
                var message = Newtonsoft.Json.Linq.JArray.Parse(sent()).Single(m => (string)m["To"] == mail);
                Assert.Equal("O seu codigo", (string)message["Subject"]);
                Assert.Equal("<p>Ola Rita Sousa, o seu codigo e 4711.</p>", (string)message["Body"]);
                // EsID ties the sent message to the layout row inserted above.
                Assert.Equal(modelId, (int)message["EsID"]);
            }
            finally
            {
                if (ecom != null)
                {
                    // Only a service started by this test is stopped; one already running is left
                    // alone.
                    ecom.Kill();
                    ecom.Dispose();
                }
                using (var db = EFLoader.LoadInstance())
                {
                    db.spoindividuos.Remove(db.spoindividuos.Find(indId));
                    // The layout row is removed with the individual; modelId stays valid in
                    // finally because it was set before try.
                    db.spoconfmailsms.Remove(db.spoconfmailsms.Find(modelId));
                    db.SaveChanges();
                }
            }
        }

        [Fact]
        public void A_security_code_sent_through_user_sendemail_reaches_the_messaging_service_with_the_address_and_the_markers_filled()
        {
            Func<string> sent = MessagingService(out Process ecom);
            var indId = Guid.NewGuid();
            string mail = "socio." + indId.ToString("N") + "@example.org";
            using (var db = EFLoader.LoadInstance())
            {
                db.spoindividuos.Add(new spoindividuos { ind_id = indId, ind_nome = "Rui Costa", ind_email = mail, ind_dtinsert = DateTime.Now });
                db.SaveChanges();
            }
            try
            {
                // The individual id goes in the path; the body picks the mail type, the code to
                // insert and the language.
                var answer = host.Post("user/sendemail/" + indId, "{\"UserMailType\":\"NIP\",\"SecurityCode\":\"8125\",\"Language\":\"pt\"}");
                Assert.True(answer.Status == 200, answer.Body);
                Assert.True(WebHost.Read<UserSendMail>(answer.Body).Success);

                var message = Newtonsoft.Json.Linq.JArray.Parse(sent()).Single(m => (string)m["To"] == mail);
                // No layout is inserted here, so the subject, the body and EsID 9103 come from a
                // layout row the database must already hold.
                Assert.Equal("Codigo de seguranca", (string)message["Subject"]);
                Assert.Equal("<p>Ola Rui Costa, o seu codigo de seguranca e 8125.</p>", (string)message["Body"]);
                Assert.Equal(9103, (int)message["EsID"]);
            }
            finally
            {
                if (ecom != null)
                {
                    ecom.Kill();
                    ecom.Dispose();
                }
                using (var db = EFLoader.LoadInstance())
                {
                    db.spoindividuos.Remove(db.spoindividuos.Find(indId));
                    db.SaveChanges();
                }
            }
        }

        // The portal's content as the back office leaves it: a section with its image and translation, the slides
        // whose dates hold on the day asked (today by default), and the theme's colours, TTL and logo from the rows given.
        [Fact]
        public void Portal_sections_slides_and_theme_answer_the_rows_given()
        {
            // "T" plus eight hex digits as a unique section key.
            string sectionId = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            byte[] image = { 1, 2, 3, 4 }, logo = { 9, 8, 7 };
            int current, over;
            byte[] oldLogo;
            using (var db = EFLoader.LoadInstance())
            {
                var section = new portalseccoes { Id = sectionId, Title = "Aulas", FormView = "inicio" };
                section.portalseccoes_images.Add(new portalseccoes_images { Image = image, FileName = "aulas.png", MimeType = "image/png" });
                section.portalseccoes_traducoes.Add(new portalseccoes_traducoes { Country = "GB", Title = "Classes" });
                db.portalseccoes.Add(section);
                // One slide spans yesterday to tomorrow and so holds today; the other ended ten
                // days ago.
                var slides = new[]
                {
                    new portalslides { sli_status = true, sli_title = "Verao", sli_slideimage = image, sli_startdate = DateTime.Today.AddDays(-1), sli_enddate = DateTime.Today.AddDays(1) },
                    new portalslides { sli_status = true, sli_title = "Natal", sli_startdate = DateTime.Today.AddDays(-20), sli_enddate = DateTime.Today.AddDays(-10) },
                };
                db.portalslides.AddRange(slides);
                // ComplementColor is given without "#" and BaseTextColor is absent; the theme
                // answer below must still return "#FF445566" and null.
                db.portalseccoesapp.Add(new portalseccoesapp { Id = "Special", Title = "Clube", Parameters = "AccentColor=#FF112233|ComplementColor=FF445566|TTL=6" });
                empresa company = db.empresa.Find(1);
                // The company row with id 1 is changed in place, so its logo is kept to put back
                // in finally.
                oldLogo = company.emp_logoapp;
                company.emp_logoapp = logo;
                db.SaveChanges();
                (current, over) = (slides[0].sli_id, slides[1].sli_id);
            }
            try
            {
                var answer = host.Post("portalsections/getportalsections/" + sectionId, "{}");
                Assert.True(answer.Status == 200, answer.Body);
                PortalSection read = Assert.Single(WebHost.Read<List<PortalSection>>(answer.Body));
                // CardSize 1 and Published true are not set on the row, so they come from
                // defaults, not the insert.
                Assert.Equal(("Aulas", "inicio", 1, true), (read.Title, read.Form, (int)read.CardSize, read.Published));
                PortalSectionImage readImage = Assert.Single(read.Images);
                // Image bytes travel as base64, so 1,2,3,4 is compared as "AQIDBA==".
                Assert.Equal(("aulas.png", "image/png", Convert.ToBase64String(image)), (readImage.Name, readImage.MimeType, readImage.Image));
                SectionTranslation translation = Assert.Single(read.Translations);
                Assert.Equal(("GB", "Classes"), (translation.LanguageCode, translation.Title));

                answer = host.Post("portalslides/getportalslides", "{}");
                Assert.True(answer.Status == 200, answer.Body);
                List<PortalSlide> slidesRead = WebHost.Read<List<PortalSlide>>(answer.Body);
                Assert.Equal(Convert.ToBase64String(image), slidesRead.Single(s => s.Id == current).Image);
                // With no date the route uses today, which lies outside the second slide's range.
                Assert.DoesNotContain(slidesRead, s => s.Id == over);
                // Fifteen days back falls inside the second slide's range of 20 to 10 days ago,
                // but before the first slide's start.
                answer = host.Post("portalslides/getportalslides", "{\"Date\":\"" + DateTime.Today.AddDays(-15).ToString("yyyy-MM-dd") + "\"}");
                // Only this test's two ids are kept, since other slides in the database may also
                // hold that day.
                Assert.Equal(new[] { over }, WebHost.Read<List<PortalSlide>>(answer.Body).Select(s => s.Id).Where(id => id == current || id == over));

                answer = host.Post("theme/read", "{}");
                Assert.True(answer.Status == 200, answer.Body);
                EsportTheme theme = WebHost.Read<EsportTheme>(answer.Body);
                // TTL=6 in Parameters becomes TTLHours 6; AppName comes from the Title of the row
                // with id "Special".
                Assert.Equal(("Clube", "#FF112233", "#FF445566", null, 6), (theme.AppName, theme.AccentColor, theme.ComplementColor, theme.BaseTextColor, theme.TTLHours));
                Assert.Equal(Convert.ToBase64String(logo), theme.LogoB64);
            }
            finally
            {
                using (var db = EFLoader.LoadInstance())
                {
                    // Images and translations are removed before the section that owns them, by
                    // the section's key.
                    db.portalseccoes_images.RemoveRange(db.portalseccoes_images.Where(i => i.PortalSeccoesId == sectionId));
                    db.portalseccoes_traducoes.RemoveRange(db.portalseccoes_traducoes.Where(t => t.PsaId == sectionId));
                    db.portalseccoes.Remove(db.portalseccoes.Find(sectionId));
                    db.portalslides.RemoveRange(db.portalslides.Where(s => s.sli_id == current || s.sli_id == over));
                    db.portalseccoesapp.Remove(db.portalseccoesapp.Find("Special"));
                    // Puts back the logo saved before the change, even when an assertion failed.
                    db.empresa.Find(1).emp_logoapp = oldLogo;
                    db.SaveChanges();
                }
            }
        }
    }
}
