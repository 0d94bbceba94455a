// Stand-in for the outside systems that Shared.Integration talks to, all on one loopback
// HTTP listener with their state in memory:
//  - the ERP client's SOAP services (LORRIRIA / ZENDELIN): ACE of_validauser, of_consulta,
//    of_insercao (ef_validauser, ef_consulta, ef_insercao for ZENDELIN) on the GRLENT customer
//    area, and the ERP's ef_get_token, ef_set (issue "E", simulate "S", cancel "A"),
//    ef_paga_integral, ef_get (DOC_RECEITA) and ef_get_pdf_base64. Replies carry their result as
//    escaped XML inside <operation>Return, as the integrators read them;
//  - XISConnect: POST entity/{key|list|add|update}, document/{key|list|add|update},
//    document/getdocumentcontent, contactinfo/{key|list|add|update|remove/{key}} (XML bodies);
//  - the FCP member service (SOAP ConsultaSocio, answered in WS_Message);
//  - WsPrimavera wsVendas (SOAP, tempuri.org): CriarCliente, ObterCliente, ObterClientes,
//    CriarDocumentoVenda, ObterDocumento, AnularDocumento, ObterDocumentoPDF, TestarUtilizador,
//    ObterPendentesCliente;
//  - the IPDJ_BDU registry: the token endpoint (any path ending in /token) and GET
//    /api/client-access/v1/... person and institution look-ups;
//  - SkiData: POST .../transactionsdates and .../addticket.
// A SOAP envelope is answered by its operation, anything else by its path. Every request is kept
// as received: GET {url}received lists them. Members, registry persons and gate passages that only
// the outside system would hold are added with POST {url}seed/fcp, seed/ipdj-person,
// seed/ipdj-institution and seed/skidata (JSON bodies shaped as the replies).
// Usage: IntegrationServices [url]   (default http://127.0.0.1:8096/)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IntegrationServices
{
    /// <summary>
    /// Answers every request from one in-memory state guarded by a single lock. Handle logs each
    /// request, then routes a SOAP envelope by the first element of its Body to Soap, and anything
    /// else by its path segments to Rest, which can hand back raw bytes instead of text. The
    /// erpNumbers counters, keyed by type and year, give successive ERP document, receipt and
    /// sales-document numbers. All state, numbering included, starts over only when the process
    /// restarts. An unhandled error becomes a 500 reply whose body is the exception text.
    /// </summary>
    public static class Program
    {
        private static readonly XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace tempuri = "http://tempuri.org/";
        private static readonly object locker = new object();

        private static readonly JArray received = new JArray();
        // ERP: customers (GRLENT records) and documents (DOC_RECEITA replies by IDDOC).
        private static readonly List<XElement> customers = new List<XElement>();
        private static readonly Dictionary<int, XElement> erpDocuments = new Dictionary<int, XElement>();
        private static readonly Dictionary<string, int> erpNumbers = new Dictionary<string, int>();
        private static int nextCustomer = 1000, nextDocument = 1, nextLine = 1, nextPayment = 1, nextSession = 1;
        // XISConnect: elements by pKey.
        private static readonly Dictionary<string, XElement> xisEntities = new Dictionary<string, XElement>();
        private static readonly Dictionary<string, XElement> xisDocuments = new Dictionary<string, XElement>();
        private static readonly Dictionary<string, XElement> xisContacts = new Dictionary<string, XElement>();
        private static int nextXisKey = 1;
        // FCP members, registry persons and institutions, gate passages and tickets.
        private static readonly List<JObject> fcpMembers = new List<JObject>();
        private static readonly List<JObject> ipdjPersons = new List<JObject>();
        private static readonly List<JObject> ipdjInstitutions = new List<JObject>();
        private static readonly JArray skiPassages = new JArray();
        private static readonly JArray skiTickets = new JArray();
        // WsPrimavera customers and documents by code / control key.
        private static readonly Dictionary<string, XElement> priCustomers = new Dictionary<string, XElement>();
        private static readonly Dictionary<string, XElement> priDocuments = new Dictionary<string, XElement>();

        public static void Main(string[] args)
        {
            string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8096/";
            if (!url.EndsWith("/"))
                url += "/";

            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            Console.WriteLine("IntegrationServices stand-in listening on " + url);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            int status = 200;
            string contentType = "text/xml; charset=utf-8";
            byte[] body;
            try
            {
                string path = context.Request.Url.AbsolutePath.TrimEnd('/');
                string requestBody;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    requestBody = reader.ReadToEnd();

                string text;
                if (context.Request.HttpMethod == "GET" && path.EndsWith("/received"))
                {
                    lock (locker)
                        text = received.ToString();
                    contentType = "application/json";
                }
                else
                {
                    lock (locker)
                    {
                        XElement envelope = TryParse(requestBody)?.Name == soapenv + "Envelope" ? XElement.Parse(requestBody) : null;
                        XElement operation = envelope?.Element(soapenv + "Body")?.Elements().FirstOrDefault();
                        received.Add(new JObject
                        {
                            ["Method"] = context.Request.HttpMethod,
                            ["Path"] = context.Request.Url.PathAndQuery,
                            ["Operation"] = operation?.Name.LocalName,
                            ["Body"] = requestBody,
                            ["ReceivedAt"] = DateTime.Now,
                        });

                        if (operation != null)
                        {
                            text = Soap(operation);
                        }
                        else
                        {
                            text = Rest(context.Request.HttpMethod, path, context.Request.QueryString, requestBody, ref contentType, ref status, out byte[] bytes);
                            if (bytes != null)
                            {
                                Reply(context, status, contentType, bytes);
                                return;
                            }
                        }
                    }
                }
                body = Encoding.UTF8.GetBytes(text ?? string.Empty);
            }
            catch (Exception ex)
            {
                status = 500;
                contentType = "text/plain";
                body = Encoding.UTF8.GetBytes(ex.ToString());
            }
            Reply(context, status, contentType, body);
        }

        private static void Reply(HttpListenerContext context, int status, string contentType, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.OutputStream.Close();
        }

        private static XElement TryParse(string text)
        {
            try { return XElement.Parse(text); } catch { return null; }
        }

        #region SOAP

        private static string Soap(XElement operation)
        {
            string name = operation.Name.LocalName;
            if (operation.Name.Namespace == tempuri)
                return Envelope(new XElement(tempuri + name + "Response", Primavera(name, operation)));

            // The ERP services take one string argument, in0, holding an XML document.
            string in0 = operation.Element("in0")?.Value;
            XElement result;
            switch (name)
            {
                // The in0 credentials are never read, so any user passes and gets a new session
                // number and token for user 1, where the ERP's login checks them.
                case "of_validauser":
                case "ef_validauser":
                    result = new XElement("dados", new XElement("autentica",
                        Campo("sessaoid", (nextSession++).ToString()),
                        Campo("tokenid", Guid.NewGuid().ToString("N")),
                        Campo("IDUtilizador", "1")));
                    break;
                case "of_consulta":
                case "ef_consulta":
                    result = Consult(XElement.Parse(in0));
                    break;
                case "of_insercao":
                case "ef_insercao":
                    result = Insert(XElement.Parse(in0));
                    break;
                case "ef_get_token":
                    result = new XElement("response", new XElement("TOKENID", Guid.NewGuid().ToString("N")));
                    break;
                case "ef_set":
                    result = SetDocument(XElement.Parse(in0));
                    break;
                case "ef_paga_integral":
                    result = PayDocument(XElement.Parse(in0));
                    break;
                case "ef_get":
                    result = GetView(XElement.Parse(in0));
                    break;
                case "ef_get_pdf_base64":
                    int idDoc = ParseInt(XElement.Parse(in0).Element("IDDOC")?.Value);
                    result = erpDocuments.ContainsKey(idDoc)
                        ? new XElement("PDF64", new XElement("DULPDF", Convert.ToBase64String(Pdf("DOC " + idDoc + " " + Header(erpDocuments[idDoc], "NUMERODOC")))))
                        : ErpException("404", "Documento inexistente: " + idDoc);
                    break;
                case "ConsultaSocio":
                    return Envelope(new XElement(operation.Name.Namespace + "ConsultaSocioResponse", new XElement("WS_Message", FcpMember(operation).ToString())));
                default:
                    result = ErpException("400", "Operação desconhecida: " + name);
                    break;
            }

            return Envelope(new XElement(name + "Response", new XElement(name + "Return", result.ToString())));
        }

        private static string Envelope(XElement content)
        {
            return new XDocument(new XElement(soapenv + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
                new XElement(soapenv + "Body", content))).ToString();
        }

        private static XElement Campo(string nome, string value) => new XElement("campo", new XAttribute("nome", nome), value);

        private static XElement ErpException(string code, string message) =>
            new XElement("exception", new XElement("codigo", code), new XElement("erro", message), new XElement("detalhe", message));

        /// <summary>
        /// Consults of the GRLENT area filter on GRL{name} (CCNUMCC on the identity number); the
        /// other reference areas hold no records here.
        /// </summary>
        private static XElement Consult(XElement request)
        {
            string area = request.DescendantsAndSelf().Select(e => (string)e.Attribute("aplic")).FirstOrDefault(a => a != null);
            var result = new XElement("resultado");
            if (area == "GRLENT")
            {
                var filters = request.Descendants("filter").ToList();
                result.Add(customers.Where(c => filters.All(f =>
                    (string)c.Element(f.Attribute("name").Value == "CCNUMCC" ? "GRLNUMIDENT" : "GRL" + f.Attribute("name").Value) == f.Value)).Select(c => new XElement(c)));
            }
            return result;
        }

        /// <summary>
        /// oper "I" adds the GRLENT record under a new entity number (address 1), "A" replaces the
        /// record with the given number. Answers the entity number.
        /// </summary>
        private static XElement Insert(XElement request)
        {
            var record = new XElement(request.Descendants("GRLENT").First());
            int number = ParseInt((string)record.Element("GRLNUMFENTI"));
            if ((string)request.Attribute("oper") == "A")
            {
                var existing = customers.FirstOrDefault(c => ParseInt((string)c.Element("GRLNUMFENTI")) == number);
                if (existing == null)
                    return new XElement("resultado", new XElement("ERRO", new XAttribute("codigo", "404"), "Entidade inexistente: " + number));
                if (ParseInt((string)record.Element("GRLNUMMORA")) == 0)
                    record.SetElementValue("GRLNUMMORA", (string)existing.Element("GRLNUMMORA"));
                customers[customers.IndexOf(existing)] = record;
            }
            else
            {
                number = nextCustomer++;
                record.SetElementValue("GRLNUMFENTI", number);
                if (ParseInt((string)record.Element("GRLNUMMORA")) == 0)
                    record.SetElementValue("GRLNUMMORA", 1);
                customers.Add(record);
            }
            return new XElement("resultado", new XElement("GRLENT", new XElement("GRLNUMFENTI", number)));
        }

        /// <summary>
        /// DOC_RECEITA: "E" numbers the document per type and year and keeps it, "S" answers the
        /// same without keeping it, "A" cancels a kept one.
        /// </summary>
        private static XElement SetDocument(XElement request)
        {
            var header = request.Descendants("DOC_CABECALHO").First();
            string action = (string)header.Element("ACCAO");
            if (action == "A")
            {
                int id = ParseInt((string)header.Element("IDDOC"));
                if (!erpDocuments.TryGetValue(id, out XElement kept))
                    return ErpException("404", "Documento inexistente: " + id);
                var keptHeader = kept.Descendants("DOC_CABECALHO").First();
                keptHeader.SetElementValue("SITUACAO", 9);
                keptHeader.SetElementValue("ACCAO", "A");
                keptHeader.SetElementValue("DATAANUL", (string)header.Element("DATAANUL"));
                keptHeader.SetElementValue("IDMOTIVOANUL", (string)header.Element("IDMOTIVOANUL"));
                keptHeader.SetElementValue("OBSMOTIVOANUL", (string)header.Element("OBSMOTIVOANUL"));
                return new XElement(kept);
            }
            if (action != "E" && action != "S")
                return ErpException("400", "Acção inválida: " + action);

            var entity = request.Descendants("DOC_ENTIDADE").FirstOrDefault();
            int customerNumber = ParseInt((string)entity?.Element("IDENTIDADE"));
            var customer = customers.FirstOrDefault(c => ParseInt((string)c.Element("GRLNUMFENTI")) == customerNumber);
            if (customer == null)
                return ErpException("404", "Entidade inexistente: " + customerNumber);

            string year = (string)header.Element("ANODOC");
            string type = (string)header.Element("IDTPDOC");
            int id2 = action == "E" ? nextDocument++ : 0;
            int number2 = 0;
            if (action == "E")
            {
                erpNumbers.TryGetValue(type + "/" + year, out number2);
                erpNumbers[type + "/" + year] = ++number2;
            }

            var lines = request.Descendants("DOC_LINE").Select(l =>
            {
                decimal total = ParseDecimal((string)l.Element("TOTAL"))
                                ?? (ParseDecimal((string)l.Element("QUANTIDADE")) ?? 0) * (ParseDecimal((string)l.Element("VALUNIT")) ?? 0) - (ParseDecimal((string)l.Element("VALORDESC")) ?? 0);
                // The ERP answers every line field; numbers left out (or sent blank) read 0.
                return new XElement("DOC_LINE",
                    new[] { "ORDEM", "IDARTIGO", "IDPRODUTO", "QUANTIDADE", "VALUNIT", "IDDESC", "TAXADESC", "QTDDESC", "VALORDESC", "SOMAVALOR" }
                        .Select(n => new XElement(n, string.IsNullOrWhiteSpace((string)l.Element(n)) ? "0" : (string)l.Element(n))),
                    new XElement("DESCRICAO", (string)l.Element("DESCRICAO")),
                    new XElement("IDLINHA", action == "E" ? nextLine++ : 0),
                    new XElement("TOTAL", total.ToString("0.00", CultureInfo.InvariantCulture)));
            }).ToList();
            decimal totalDoc = lines.Sum(l => ParseDecimal((string)l.Element("TOTAL")) ?? 0);
            string atcud = "ATCUD" + type + "-" + number2;

            var document = new XElement("DOC_RECEITA",
                new XElement("DOC_MASTER",
                    new XElement("DOC_CABECALHO",
                        new XElement("IDDOC", id2),
                        new XElement("SERIEDOC", year),
                        new XElement("NUMERODOC", number2),
                        header.Elements().Where(e => e.Name != "IDDOC"),
                        new XElement("TOTALDOC", totalDoc.ToString("0.00", CultureInfo.InvariantCulture)),
                        new XElement("SITUACAO", 1),
                        new XElement("IDMOTIVOANUL", 0),
                        // A signature's length (RSA-1024, 172 characters in Base64), as printed documents quote from it.
                        new XElement("HASH", Convert.ToBase64String(Enumerable.Range(0, 8).SelectMany(_ => Guid.NewGuid().ToByteArray()).ToArray())),
                        new XElement("CERTIFICADO", "0000"),
                        new XElement("VERSAOCHAVEPRIVADA", 1),
                        new XElement("ATCUD", atcud),
                        new XElement("IDENTIFICACAODOCUMENTO", type + " " + year + "/" + number2),
                        new XElement("QRCODE", "A:" + (string)customer.Element("GRLNUMCONTRIB") + "*H:" + atcud + "*O:" + totalDoc.ToString("0.00", CultureInfo.InvariantCulture))),
                    new XElement("DOC_ENTIDADE", entity.Elements(),
                        new XElement("NIF", (string)customer.Element("GRLNUMCONTRIB")),
                        new XElement("NOME", (string)customer.Element("GRLNOMEFENTI")),
                        new XElement("CODPAISISO3166", (string)customer.Element("GRLCODPAIS"))),
                    new XElement("DOC_MORADAFACT",
                        new XElement("MORADAFACT", (string)customer.Element("GRLDESIGRUARESID")),
                        new XElement("CODIGOPOSTALFACT", (string)customer.Element("GRLCODPOSTRESID")),
                        new XElement("LOCALIDADEFACT", (string)customer.Element("GRLDESIGPOSTRESID"))),
                    new XElement(request.Descendants("DOC_REFPAG").FirstOrDefault() ?? new XElement("DOC_REFPAG")),
                    new XElement("DOC_DETAIL", lines)));

            if (action == "E")
                erpDocuments[id2] = document;
            return new XElement(document);
        }

        /// <summary>
        /// DOC_PAGA_INTEGRAL pays the kept document in full and answers DOC_PAGA_INTEGRAL_RET.
        /// </summary>
        private static XElement PayDocument(XElement request)
        {
            int id = ParseInt((string)request.Element("IDDOC"));
            if (!erpDocuments.TryGetValue(id, out XElement kept))
                return ErpException("404", "Documento inexistente: " + id);
            var keptHeader = kept.Descendants("DOC_CABECALHO").First();
            keptHeader.SetElementValue("SITUACAO", 2);
            keptHeader.SetElementValue("DATAPAG", (string)request.Element("DATAPAG"));
            int payment = nextPayment++;
            // The payment's receipt (guia): numbered per year of the payment date (dd/MM/yyyy), as the documents are.
            string year = ((string)request.Element("DATAPAG") ?? "").Split('/').Last();
            erpNumbers.TryGetValue("GUIA/" + year, out int guia);
            erpNumbers["GUIA/" + year] = ++guia;
            // The means of payment as sent (IDTPPAG); one sent blank is kept under the ERP's "other" (7).
            string means = int.TryParse((string)request.Element("IDTPPAG"), out int code) ? code.ToString(CultureInfo.InvariantCulture) : "7";
            kept.Element("DOC_MASTER").Add(new XElement("DOC_PAGAMENTOS", new XElement("DOC_PAGAMENTO",
                new XElement("IDPAGAMENTO", payment),
                new XElement("IDDOC", id),
                new XElement("DATAPAG", (string)request.Element("DATAPAG")),
                new XElement("VALORPAGO", (string)keptHeader.Element("TOTALDOC")),
                new XElement("MEIOPAG", means),
                new XElement("ANOGUIA", year),
                new XElement("IDGUIA", payment),
                new XElement("NUMGUIA", guia))));
            return new XElement("DOC_PAGA_INTEGRAL_RET",
                new XElement("IDPAGAMENTO", payment),
                new XElement("DATAPAG", (string)request.Element("DATAPAG")),
                new XElement("VALOR", (string)keptHeader.Element("TOTALDOC")),
                new XElement("ANOGUIA", year),
                new XElement("IDGUIA", payment),
                new XElement("NUMGUIA", guia),
                new XElement("MSGERR", ""));
        }

        /// <summary>
        /// Views: DOC_RECEITA by IDDOCP (or all kept documents); the ERP's code tables hold nothing here.
        /// </summary>
        private static XElement GetView(XElement request)
        {
            string view = (string)request.Attribute("view");
            var response = new XElement("response");
            if (view == "DOC_RECEITA")
            {
                var idFilter = request.Elements("filter").FirstOrDefault(f => (string)f.Attribute("name") == "IDDOCP");
                var documents = idFilter != null
                    ? erpDocuments.Where(d => d.Key == ParseInt(idFilter.Value)).Select(d => d.Value)
                    : erpDocuments.Values;
                if (idFilter != null && !documents.Any())
                    return ErpException("404", "Documento inexistente: " + idFilter.Value);
                response.Add(new XElement("DOC_RECEITA", documents.Select(d => new XElement(d.Element("DOC_MASTER")))));
            }
            return response;
        }

        private static string Header(XElement document, string name) => (string)document.Descendants("DOC_CABECALHO").First().Element(name);

        private static XElement FcpMember(XElement operation)
        {
            string nif = (string)operation.Element("NIF");
            string number = (string)operation.Element("NumSocio");
            var member = fcpMembers.FirstOrDefault(m => (string)m["NIF"] == nif && (string.IsNullOrEmpty(number) || (string)m["NumSocio"] == number));
            var list = new XElement("ListaSocios");
            if (member != null)
                list.Add(member.Properties().Select(p => new XElement("Socio", new XAttribute("Nome", p.Name), (string)p.Value)));
            return new XElement("Resposta", list);
        }

        /// <summary>
        /// wsVendas: the request's elements are kept as sent and given back by the look-ups.
        /// </summary>
        private static XElement Primavera(string name, XElement operation)
        {
            XElement Result(object content) => new XElement(tempuri + name + "Result", content);
            XElement Ok(string message) => Result(new object[] { new XElement(tempuri + "resultado", true), new XElement(tempuri + "erros", false), new XElement(tempuri + "erro", message) });
            XElement Fail(string message) => Result(new object[] { new XElement(tempuri + "resultado", false), new XElement(tempuri + "erros", true), new XElement(tempuri + "erro", message) });
            XElement Arg(string local) => operation.Elements().FirstOrDefault(e => e.Name.LocalName.Equals(local, StringComparison.OrdinalIgnoreCase));
            string Value(XElement e, string local) => e?.Descendants().FirstOrDefault(d => d.Name.LocalName.Equals(local, StringComparison.OrdinalIgnoreCase))?.Value;

            switch (name)
            {
                // Any user is answered as valid here: the operation's arguments are not read.
                case "TestarUtilizador":
                    return Ok("Utilizador válido");
                case "CriarCliente":
                    var customer = Arg("objCliente") ?? operation.Elements().Last();
                    string code = Value(customer, "Codigo") ?? Value(customer, "codigo");
                    priCustomers[code ?? string.Empty] = new XElement(customer);
                    return Ok("Cliente " + code + " criado");
                case "ObterCliente":
                    priCustomers.TryGetValue(Arg("Cliente")?.Value ?? string.Empty, out XElement found);
                    return Result(found?.Elements());
                case "ObterClientes":
                    return Result(priCustomers.Values.Select(c => new XElement(tempuri + "ClientePRI", c.Elements())));
                case "CriarDocumentoVenda":
                    var document = new XElement(Arg("objCabec") ?? operation.Elements().Last());
                    string key = Value(document, "ChaveControlo") ?? Guid.NewGuid().ToString();
                    if (priDocuments.ContainsKey(key))
                        return Fail("Documento " + key + " já existe");
                    string series = Value(document, "Serie") ?? DateTime.Now.Year.ToString();
                    string counter = "PRI/" + Value(document, "TipoDoc") + "/" + series;
                    erpNumbers.TryGetValue(counter, out int number);
                    erpNumbers[counter] = ++number;
                    SetChild(document, "NumDocPrim", number.ToString());
                    SetChild(document, "Serie", series);
                    priDocuments[key] = document;
                    return Ok("Documento " + number + " integrado");
                case "ObterDocumento":
                    priDocuments.TryGetValue(Arg("ChaveControlo")?.Value ?? string.Empty, out XElement doc);
                    return Result(doc?.Elements());
                case "AnularDocumento":
                    string cancelKey = Arg("ChaveControlo")?.Value ?? string.Empty;
                    if (!priDocuments.ContainsKey(cancelKey))
                        return Fail("Documento " + cancelKey + " inexistente");
                    SetChild(priDocuments[cancelKey], "Anulado", "true");
                    return Ok("Documento anulado");
                case "ObterDocumentoPDF":
                    string pdfKey = Arg("ChaveControlo")?.Value ?? string.Empty;
                    return Result(priDocuments.ContainsKey(pdfKey) ? Convert.ToBase64String(Pdf("Documento " + pdfKey)) : null);
                case "ObterPendentesCliente":
                    return Result(null);
                default:
                    return Fail("Operação desconhecida: " + name);
            }
        }

        private static void SetChild(XElement parent, string local, string value)
        {
            var child = parent.Elements().FirstOrDefault(e => e.Name.LocalName == local);
            if (child != null)
                child.Value = value;
            else
                parent.Add(new XElement(parent.Name.Namespace + local, value));
        }

        #endregion

        #region REST

        private static string Rest(string method, string path, System.Collections.Specialized.NameValueCollection query, string requestBody, ref string contentType, ref int status, out byte[] bytes)
        {
            bytes = null;
            string[] segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string last = segments.LastOrDefault() ?? string.Empty;
            string previous = segments.Length > 1 ? segments[segments.Length - 2] : string.Empty;

            // Seeds of data only the outside system would hold.
            if (previous == "seed")
            {
                contentType = "application/json";
                var seed = JObject.Parse(requestBody);
                switch (last)
                {
                    case "fcp": fcpMembers.Add(seed); break;
                    case "ipdj-person": ipdjPersons.Add(seed); break;
                    case "ipdj-institution": ipdjInstitutions.Add(seed); break;
                    case "skidata": skiPassages.Add(seed); break;
                    default: status = 404; return "Unknown seed " + last;
                }
                return seed.ToString();
            }

            // SkiData.
            if (last == "transactionsdates")
            {
                contentType = "application/json";
                // The gate answers a JSON string whose text is the JSON array of passages.
                return JsonConvert.SerializeObject(skiPassages.ToString(Formatting.None));
            }
            if (last == "addticket")
            {
                contentType = "application/json";
                skiTickets.Add(JObject.Parse(requestBody));
                return new JArray(new JObject { ["Message"] = "DONE" }).ToString();
            }

            // IPDJ_BDU.
            if (last == "token")
            {
                contentType = "application/json";
                return new JObject { ["access_token"] = Guid.NewGuid().ToString("N"), ["refresh_token"] = Guid.NewGuid().ToString("N"), ["expires_in"] = 3600 }.ToString();
            }
            int api = Array.IndexOf(segments, "client-access");
            if (api >= 0)
            {
                contentType = "application/json";
                return Registry(segments.Skip(api + 2).ToArray());
            }

            // XISConnect.
            int element = Array.FindLastIndex(segments, s => s == "entity" || s == "document" || s == "contactinfo");
            if (element >= 0)
            {
                contentType = "application/xml";
                string kind = segments[element];
                string action = segments.Length > element + 1 ? segments[element + 1] : string.Empty;
                if (kind == "document" && action == "getdocumentcontent")
                {
                    xisDocuments.TryGetValue(query["pKey"]?.Split('&')[0] ?? string.Empty, out XElement document);
                    string content = document?.Descendants().FirstOrDefault(d => d.Name.LocalName == "content" || d.Name.LocalName == "contentBase64")?.Value;
                    bytes = string.IsNullOrEmpty(content) ? new byte[0] : Convert.FromBase64String(content);
                    contentType = "application/octet-stream";
                    return null;
                }
                return XisConnect(kind, action, segments.Length > element + 2 ? segments[element + 2] : null, XElement.Parse(requestBody), ref status);
            }

            status = 404;
            contentType = "text/plain";
            return "Unknown route " + path;
        }

        private static string Registry(string[] route)
        {
            string kind = route.ElementAtOrDefault(0);
            string key = route.ElementAtOrDefault(1);
            JObject person = ipdjPersons.FirstOrDefault(p => (string)p["userHashCode"] == key);
            switch (kind)
            {
                case "person-by-nif":
                    return new JArray(ipdjPersons.Where(p => (string)p["nif"] == key)).ToString();
                case "person-by-email":
                    return new JArray(ipdjPersons.Where(p => (string)p["email"] == key)).ToString();
                case "institution-by-nif":
                    return new JArray(ipdjInstitutions.Where(i => (string)i["corporateTaxpayerNumber"] == key)).ToString();
                case "institution-by-email":
                    return new JArray(ipdjInstitutions.Where(i => (string)i["email"] == key)).ToString();
                // The key is echoed as the id, but every id answers Portugal here, where a look-up
                // by id answers the country with that id.
                case "country":
                    return new JObject { ["id"] = ParseInt(key), ["alpha2Code"] = "PT", ["name"] = "Portugal", ["active"] = true }.ToString();
                // Every id answers calling code 351 here, whatever country the id names.
                case "country-calling-code":
                    return new JObject { ["id"] = ParseInt(key), ["callingCode"] = 351 }.ToString();
                case "person":
                    if (person == null)
                        return string.Empty;
                    string part = route.ElementAtOrDefault(2);
                    if (part == null)
                        return new JArray(person).ToString();
                    JToken value = person[part];
                    return value?.ToString() ?? (part.EndsWith("contact") || part == "sector-identification" || part == "document" ? "[]" : "{}");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// XISConnect elements: add keeps the element under a new pKey, update replaces the one with
        /// the given pKey, {key} and list give them back; answers are the service's INFO texts.
        /// </summary>
        private static string XisConnect(string kind, string action, string argument, XElement request, ref int status)
        {
            var store = kind == "entity" ? xisEntities : kind == "document" ? xisDocuments : xisContacts;
            string elementName = kind == "entity" ? "entityWSC" : kind == "document" ? "documentWSC" : "contactInfoWSC";
            XElement item = request.Element(elementName);
            string label = kind == "entity" ? "Registo" : kind == "document" ? "Documento" : "Contacto";

            switch (action)
            {
                case "add":
                    string key = (nextXisKey++).ToString();
                    var added = new XElement(item);
                    // pKey comes first in the service's elements.
                    added.Elements("pKey").Remove();
                    added.AddFirst(new XElement("pKey", key));
                    store[key] = added;
                    return "INFO: " + label + " criado com sucesso '" + key + "'.";
                case "update":
                    string updateKey = (string)item.Element("pKey");
                    if (updateKey == null || !store.ContainsKey(updateKey))
                    {
                        status = 404;
                        return "ERRO: " + label + " inexistente '" + updateKey + "'.";
                    }
                    store[updateKey] = new XElement(item);
                    return "INFO: " + label + " atualizado com sucesso '" + updateKey + "'.";
                case "remove":
                    if (argument == null || !store.Remove(argument))
                    {
                        status = 404;
                        return "ERRO: " + label + " inexistente '" + argument + "'.";
                    }
                    return "INFO: " + label + " removido com sucesso '" + argument + "'.";
                case "list":
                    // Every non-empty field of the request's element must match.
                    var wanted = item?.Elements().Where(e => !e.HasElements && !string.IsNullOrEmpty(e.Value)).ToList() ?? new List<XElement>();
                    return new XElement("collection", store.Values.Where(s => wanted.All(w => (string)s.Element(w.Name) == w.Value))).ToString();
                default:
                    if (!store.TryGetValue(action, out XElement found))
                    {
                        status = 404;
                        return "ERRO: " + label + " inexistente '" + action + "'.";
                    }
                    return found.ToString();
            }
        }

        #endregion

        private static int ParseInt(string value)
        {
            int.TryParse(value, out int result);
            return result;
        }

        private static decimal? ParseDecimal(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            return decimal.TryParse(value.Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result) ? result : (decimal?)null;
        }

        /// <summary>
        /// A one-page PDF showing the given line.
        /// </summary>
        private static byte[] Pdf(string line)
        {
            string stream = "BT /F1 12 Tf 72 720 Td (" + line.Replace("(", "").Replace(")", "") + ") Tj ET";
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + stream.Length + " >>\nstream\n" + stream + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
