/*
 * Builds XML requests for revenue documents in an ERP, wraps them in SOAP envelopes, sends them
 * over a web-service connection and maps the XML replies back into ZendelinErpDocReceita objects.
 * The query methods Get, DocPagos and SyncPag turn their arguments into filter elements, query an
 * area through CreateBaseAreaConsult, and parse every document block found in the reply. Post and
 * PostPayment serialize a document through CreateInputParam, read an XML string carried as text
 * inside a SOAP return element, and turn an ERP exception block into an Exception. ParseResponse
 * is the single reply-to-object mapper behind all of them, and the static Create* helpers build
 * the request fragments. Each call creates its own envelope and connection, so no request state is
 * shared between calls.
 */
using Shared.Integration.Zendelin.Adapters;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Zendelin.Managers;
using Shared.Integration.Zendelin.Data;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;

using Shared.Utils.Extensions;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using ILogger = Shared.Utils.Interfaces.ILogger;

namespace Shared.Integration.Zendelin.Erp.Areas
{
    /// <summary>
    /// Query, create, cancel and payment operations for revenue documents. Every public operation
    /// builds a fresh request and connection, and the class keeps no per-call fields.
    /// </summary>
    public class ZendelinErpDocReceitaArea : ZendelinErpBaseArea
    {

        /// <summary>
        /// Area name sent by both Get overloads. It is also the element name searched for in every
        /// query reply, including the DocPagos and SyncPag replies whose request area differs, and
        /// the element Post reads its result from.
        /// </summary>
        public static readonly string AREA = "DOC_RECEITA";
        /// <summary>
        /// Each element with this name anywhere in a list reply becomes one parsed document.
        /// CreateDocReceita creates it empty under DOC_RECEITA, and CreateInputParam fills it for
        /// the "E" and "A" actions.
        /// </summary>
        public static readonly string MASTER = "DOC_MASTER";
        /// <summary>
        /// Element name PostPayment looks for in the payment reply. ParseResponse also compares the
        /// parsed element's name against it to switch to its flat receipt mapping.
        /// </summary>
        public static readonly string PAYMENT = "DOC_PAGA_INTEGRAL_RET";

        /// <summary>
        /// Fetches one document by id at a detail level of 0 to 3. It throws before any network
        /// call when detail is outside 0..3 or iddoc is not positive. Detail is checked first, so
        /// detail 5 with iddoc 0 reports the detail error. It returns null when no query is built,
        /// when the reply fails IsValidResponse, or when the reply has no DOC_RECEITA element.
        /// </summary>
        public ZendelinErpDocReceita Get(int iddoc, int detail, string tokenId)
        {
            ZendelinErpDocReceita doc = null;
            string oper = String.Empty;
            List<XElement> parms = new List<XElement>();
            var inputDoc = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();
            XDocument innerDoc = null;
            if (detail >= 0 && detail <= 3)
            {
                // The out argument always overwrites oper, and each filter block reads it again
                // just before CreateFilter, so one filter's operator never carries into the next.
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("DETALHESP", oper, detail.ToString()));
            }
            else
                throw new Exception("Nível de detalhe de resposta inválido (0-3): " + detail.ToString());
            if (iddoc > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("IDDOCP", oper, iddoc.ToString()));
            }
            else
                throw new Exception("IDDOC inválido: " + iddoc.ToString());
            // The filters go to the query in the order they were added: DETALHESP first, then
            // IDDOCP.
            innerDoc = this.CreateBaseAreaConsult(ZendelinErpDocReceitaArea.AREA, parms, tokenId);
            // When CreateBaseAreaConsult gives no document, no request is sent and the method
            // returns null.
            if (innerDoc != null)
            {
                ZendelinSoapEnvelopeManager.AddErpGetInnerBlock(inputDoc, innerDoc.ToString());
                string resultStr = String.Empty;
                // The using block disposes the connection as soon as the reply string has been
                // read, so the parsing below works only on the stored string.
                using (var conn = new ZendelinWSConnectionAdapter(this.Url))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(inputDoc);
                    resultStr = conn.SubmitSoapRequest();
                }
                var result = this.GetResponseInnerBlock(resultStr);
                if (this.IsValidResponse(result))
                {
                    // DescendantsAndSelf also matches when the inner block is itself the
                    // DOC_RECEITA element. If none is found, ParseResponse receives null and
                    // returns null.
                    var respElem = result.DescendantsAndSelf(AREA).FirstOrDefault();
                    doc = this.ParseResponse(respElem);
                }
            }

            return doc;
        }

        /// <summary>
        /// Searches documents with optional filters. Only detail is mandatory, and it throws
        /// outside 0..3. Every other argument adds a filter only when it passes its own check and
        /// is otherwise dropped without error. The result is null when no DOC_RECEITA element comes
        /// back, and a list, possibly empty, when one does.
        /// </summary>
        public List<ZendelinErpDocReceita> Get(
            int detail
            , int anodoc
            , int? iddocp
            , int idtpdocum
            , string nif
            , string codserv
            , string datadoc
            , string datalimpag
            , string tokenId)
        {
            List<ZendelinErpDocReceita> resultList = null;
            string oper = String.Empty;
            List<XElement> parms = new List<XElement>();

            var inputDoc = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();
            XDocument innerDoc = null;

            if (detail >= 0 && detail <= 3)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("DETALHESP", oper, detail.ToString()));
            }
            else
                throw new Exception("Nível de detalhe de resposta inválido (0-3): " + detail.ToString());

            // A year outside 2010..2099, including 0, drops the ANODOCP filter without error. For
            // example, anodoc 0 searches all years.
            if (anodoc >= 2010 && anodoc <= 2099)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("ANODOCP", oper, anodoc.ToString()));
            }

            // Only HasValue is tested, so 0 or a negative iddocp is still sent as a filter, unlike
            // idtpdocum, which must be positive.
            if (iddocp.HasValue)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("IDDOCP", oper, iddocp.ToString()));
            }

            if (idtpdocum > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("IDTPDOCUMP", oper, idtpdocum.ToString()));
            }

            // The NIF filter is added only for a value of exactly 9 characters. An 8- or
            // 10-character value is ignored rather than rejected.
            if (!String.IsNullOrWhiteSpace(nif) && nif.Length == 9)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("NIFP", oper, nif.ToString()));
            }
            // The service code filter needs exactly 2 characters. Any other length is dropped
            // without error.
            if (!String.IsNullOrWhiteSpace(codserv) && codserv.Length == 2)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("CODSERVP", oper, codserv.ToString()));
            }

            // The document date acts as a lower bound through GreaterOrEquals and the payment
            // limit date below as an upper bound through LessOrEquals. Both strings are sent
            // exactly as given, with no parsing.
            if (!String.IsNullOrWhiteSpace(datadoc))
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out oper);
                parms.Add(this.CreateFilter("DATADOCP", oper, datadoc.ToString()));
            }

            if (!String.IsNullOrWhiteSpace(datalimpag))
            {
                Markers.GrlOperators.TryGetValue("LessOrEquals", out oper);
                parms.Add(this.CreateFilter("DATALIMPAGP", oper, datalimpag.ToString()));
            }

            innerDoc = this.CreateBaseAreaConsult(ZendelinErpDocReceitaArea.AREA, parms, tokenId);
            if (innerDoc != null)
            {
                ZendelinSoapEnvelopeManager.AddErpGetInnerBlock(inputDoc, innerDoc.ToString());
                string resultStr = String.Empty;
                using (var conn = new ZendelinWSConnectionAdapter(this.Url))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(inputDoc);
                    resultStr = conn.SubmitSoapRequest();
                }
                var result = this.GetResponseInnerBlock(resultStr);

                // Sem mais documentos (nenhum doc para esta consulta)
                var _ = this.IsValidResponse(result);

                // Parsing here does not depend on the IsValidResponse result. A reply holding a
                // DOC_RECEITA element yields a list even when the check fails, and a reply without
                // one yields null.
                var respElem = result.DescendantsAndSelf(AREA).FirstOrDefault();
                if (respElem != null)
                {
                    // Descendants is taken from the whole reply, not from respElem, so every
                    // DOC_MASTER anywhere in it becomes a document. A DOC_RECEITA with no
                    // DOC_MASTER gives an empty list rather than null.
                    var respElements = result.Descendants(MASTER);
                    resultList = this.ParseResponseList(respElements);
                }
            }

            return resultList;
        }


        /// <summary>
        /// Obtém todos os documentos e respectivos pagamentos para a série de documentos de receita e do exercício (ano) indicados (opcional).
        /// </summary>
        /// <param name="detail"></param>
        /// <param name="anodoc"></param>
        /// <param name="iddocp"></param>
        /// <param name="idtpdocum"></param>
        /// <param name="codserv"></param>
        /// <param name="tokenId"></param>
        /// <returns></returns>
        public List<ZendelinErpDocReceita> DocPagos(int detail, int anodoc, int? iddocp, int idtpdocum, string codserv, string datapag, int idpagamentop, string tokenId)
        {
            // This method queries the DOC_PAGOS area, but the reply is still read through the
            // DOC_RECEITA element and its DOC_MASTER blocks, like the other queries. Detail and
            // idtpdocum are mandatory here, and either datapag or a non-negative idpagamentop must
            // be given.
            string area = "DOC_PAGOS";
            List<ZendelinErpDocReceita> resultList = null;
            string oper = String.Empty;
            List<XElement> parms = new List<XElement>();

            var inputDoc = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();
            XDocument innerDoc = null;

            if (detail >= 0 && detail <= 3)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("DETALHESP", oper, detail.ToString()));
            }
            else
                throw new Exception("Nível de detalhe de resposta inválido (0-3): " + detail.ToString());

            if (anodoc >= 2010 && anodoc <= 2099)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("ANODOCP", oper, anodoc.ToString()));
            }

            if (iddocp.HasValue)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("IDDOCP", oper, iddocp.ToString()));
            }

            // Unlike the list Get, a non-positive document type id is rejected with an exception
            // instead of being dropped.
            if (idtpdocum > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("IDTPDOCUMP", oper, idtpdocum.ToString()));
            }
            else
                throw new Exception("ID do Tipo de Documento inválido: " + idtpdocum.ToString());

            if (!String.IsNullOrWhiteSpace(codserv) && codserv.Length == 2)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("CODSERVP", oper, codserv.ToString()));
            }

            // The payment date is a lower bound. With datapag blank, idpagamentop must be 0 or
            // more. For example, blank datapag with idpagamentop -1 throws, while blank datapag
            // with 0 sends only IDPAGAMENTOP >= 0.
            if (!String.IsNullOrWhiteSpace(datapag))
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out oper);
                parms.Add(this.CreateFilter("DATAPAGP", oper, datapag.ToString()));
            }
            else if (idpagamentop < 0)
                throw new Exception("ID do pagamento (recibo) inválido: " + datapag);

            // The payment id also uses GreaterOrEquals, so it selects payments from that id
            // upward. When datapag is set as well, both filters are sent together.
            if (idpagamentop >= 0)
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out oper);
                parms.Add(this.CreateFilter("IDPAGAMENTOP", oper, idpagamentop.ToString()));
            }

            innerDoc = this.CreateBaseAreaConsult(area, parms, tokenId);
            if (innerDoc != null)
            {
                ZendelinSoapEnvelopeManager.AddErpGetInnerBlock(inputDoc, innerDoc.ToString());
                string resultStr = String.Empty;
                using (var conn = new ZendelinWSConnectionAdapter(this.Url))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(inputDoc);
                    resultStr = conn.SubmitSoapRequest();
                }
                var result = this.GetResponseInnerBlock(resultStr);

                // Here the list is built only when IsValidResponse accepts the reply, so an
                // invalid reply returns null even if it contains DOC_RECEITA.
                if (this.IsValidResponse(result))
                {
                    var respElem = result.DescendantsAndSelf(AREA).FirstOrDefault();
                    if (respElem != null)
                    {
                        var respElements = result.Descendants(MASTER);
                        resultList = this.ParseResponseList(respElements);
                    }
                }
            }

            return resultList;
        }
        public List<ZendelinErpDocReceita> SyncPag(int anodoc, int idtpdocum, string nif, string codserv, string datapag, int idpagamentop, string tokenId)
        {
            // This method queries the SINC_PAGOS area. Every argument is optional and nothing
            // throws: there is no detail filter, and with anodoc 0, idtpdocum 0, blank strings and
            // idpagamentop -1 the query is sent with no filters at all.
            string area = "SINC_PAGOS";
            List<ZendelinErpDocReceita> resultList = null;
            string oper = String.Empty;
            List<XElement> parms = new List<XElement>();

            var inputDoc = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();
            XDocument innerDoc = null;

            if (anodoc >= 2010 && anodoc <= 2099)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("ANODOCP", oper, anodoc.ToString()));
            }

            if (idtpdocum > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("IDTPDOCUMP", oper, idtpdocum.ToString()));
            }

            if (!String.IsNullOrWhiteSpace(nif) && nif.Length == 9)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("NIFP", oper, nif.ToString()));
            }

            if (!String.IsNullOrWhiteSpace(codserv) && codserv.Length == 2)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                parms.Add(this.CreateFilter("CODSERVP", oper, codserv.ToString()));
            }

            if (!String.IsNullOrWhiteSpace(datapag))
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out oper);
                parms.Add(this.CreateFilter("DATAPAGP", oper, datapag.ToString()));
            }

            // A payment id of 0 still adds the filter (IDPAGAMENTOP >= 0). Only negative values
            // leave it out.
            if (idpagamentop >= 0)
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out oper);
                parms.Add(this.CreateFilter("IDPAGAMENTOP", oper, idpagamentop.ToString()));
            }

            innerDoc = this.CreateBaseAreaConsult(area, parms, tokenId);
            if (innerDoc != null)
            {
                ZendelinSoapEnvelopeManager.AddErpGetInnerBlock(inputDoc, innerDoc.ToString());
                string resultStr = String.Empty;
                using (var conn = new ZendelinWSConnectionAdapter(this.Url))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(inputDoc);
                    resultStr = conn.SubmitSoapRequest();
                }
                var result = this.GetResponseInnerBlock(resultStr);

                // The reply is handled as in DocPagos: it must pass IsValidResponse and contain
                // DOC_RECEITA, and each DOC_MASTER becomes one document.
                if (this.IsValidResponse(result))
                {
                    var respElem = result.DescendantsAndSelf(AREA).FirstOrDefault();
                    if (respElem != null)
                    {
                        var respElements = result.Descendants(MASTER);
                        resultList = this.ParseResponseList(respElements);
                    }
                }
            }

            return resultList;
        }
        /// <summary>
        /// Sends a document as an ERP set request and returns the DOC_RECEITA element of the reply,
        /// parsed. It returns null if that element is missing. An exception block in the reply is
        /// raised as an Exception carrying the ERP's code and message.
        /// </summary>
        public ZendelinErpDocReceita Post(ZendelinErpDocReceita doc, string tokenId, ILogger logger = null)
        {
            ZendelinErpDocReceita outDoc = null;
            string oper = String.Empty;

            var inputDoc = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();
            // CreateInputParam is virtual, so a derived area can change what is sent here without
            // touching the send and parse steps.
            XDocument innerDoc = this.CreateInputParam(doc, tokenId);
            try
            {
                // The logged text is a copy made by the XDocument copy constructor, so setting
                // tokenid to "***" masks it only in the log while the real token is still sent.
                // Any failure while logging is swallowed so it cannot stop the post.
                if (logger != null)
                {
                    var logDoc = new XDocument(innerDoc);
                    logDoc.Root?.Attribute("tokenid")?.SetValue("***");
                    logger.LogEntry(logDoc.ToString());
                }
            }
            catch
            {
            }

            if (innerDoc != null)
            {
                ZendelinSoapEnvelopeManager.AddErpSetInnerBlock(inputDoc, innerDoc.ToString());

                string resultStr = String.Empty;
                using (var conn = new ZendelinWSConnectionAdapter(this.Url))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(inputDoc);
                    resultStr = conn.SubmitSoapRequest();
                }
                // The SOAP reply carries the ERP result as XML text inside ef_setReturn. That text
                // is parsed a second time to get the result element.
                var result = XDocument.Parse(resultStr);
                var respElem = XElement.Parse(result.Descendants("ef_setReturn").FirstOrDefault().Value);

                // ERROR from ERP
                var exception = respElem?.DescendantsAndSelf("exception")?.FirstOrDefault();
                // The message always has the code and error text. The detail is appended only when
                // it is non-blank and differs from the error. For example, erro "X" with detalhe
                // "X" gives no Detalhes part, while detalhe "Y" adds " Detalhes: Y".
                if (exception != null)
                {
                    string cod = exception.Descendants("codigo")?.FirstOrDefault()?.Value;
                    string erro = exception.Descendants("erro")?.FirstOrDefault()?.Value;
                    string dets = exception.Descendants("detalhe")?.FirstOrDefault()?.Value;
                    string msg = $"Código de erro: {cod} Mensagem: {erro}";
                    if (!String.IsNullOrWhiteSpace(dets) && !dets.Equals(erro))
                    {
                        msg += $" Detalhes: {dets}";
                    }
                    throw new Exception(msg);
                }

                // Set Element Response
                respElem = respElem?.DescendantsAndSelf(AREA)?.FirstOrDefault();

                // When the reply holds no DOC_RECEITA element, respElem is null here and the
                // method returns null.
                outDoc = this.ParseResponse(respElem);
            }
            return outDoc;
        }

        /// <summary>
        /// Sends a payment request built from a document whose Accao is "R" and returns the parsed
        /// DOC_PAGA_INTEGRAL_RET element. It throws on an ERP exception block, and also when a
        /// parsed receipt carries a non-empty MsgErr.
        /// </summary>
        public ZendelinErpDocReceita PostPayment(ZendelinErpDocReceita doc, string tokenId, ILogger logger = null)
        {
            ZendelinErpDocReceita outDoc = null;
            string oper = String.Empty;

            var inputDoc = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();
            XDocument innerDoc = this.CreateInputParam(doc, tokenId);
            if (innerDoc != null)
            {
                try
                {
                    // As in Post, only a copy with a masked tokenid is logged and logging failures
                    // are ignored. Here logging happens only when a request document exists.
                    if (logger != null)
                    {
                        var logDoc = new XDocument(innerDoc);
                        logDoc.Root?.Attribute("tokenid")?.SetValue("***");
                        logger.LogEntry(logDoc.ToString());
                    }
                }
                catch
                {
                }

                // The payment request goes into its own inner block of the envelope, distinct from
                // the set block Post uses.
                ZendelinSoapEnvelopeManager.AddErpPaymentInnerBlock(inputDoc, innerDoc.ToString());

                string resultStr = String.Empty;
                using (var conn = new ZendelinWSConnectionAdapter(this.Url))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(inputDoc);
                    resultStr = conn.SubmitSoapRequest();
                }

                var result = XDocument.Parse(resultStr);
                // The ERP result arrives as XML text inside ef_paga_integralReturn and is parsed
                // again, as in Post.
                var respElem = XElement.Parse(result.Descendants("ef_paga_integralReturn").FirstOrDefault().Value);

                // ERROR from ERP
                var exception = respElem?.DescendantsAndSelf("exception")?.FirstOrDefault();
                if (exception != null)
                {
                    string cod = exception.Descendants("codigo")?.FirstOrDefault()?.Value;
                    string erro = exception.Descendants("erro")?.FirstOrDefault()?.Value;
                    string dets = exception.Descendants("detalhe")?.FirstOrDefault()?.Value;
                    string msg = $"Código de erro: {cod} Mensagem: {erro}";
                    if (!String.IsNullOrWhiteSpace(dets) && !dets.Equals(erro))
                    {
                        msg += $" Detalhes: {dets}";
                    }
                    throw new Exception(msg);
                }

                // Set Element Response
                respElem = respElem?.DescendantsAndSelf(PAYMENT)?.FirstOrDefault();

                // Because respElem is the DOC_PAGA_INTEGRAL_RET element, ParseResponse takes its
                // flat mapping branch and builds exactly one receipt from its direct children.
                outDoc = this.ParseResponse(respElem);

                // A reply with no exception block can still hold an error in MSGERR. Null and
                // empty both count as no error, and only the first receipt with a message is
                // reported.
                if (outDoc?.PaymentList != null)
                {
                    if (outDoc.PaymentList.Any(p => p.MsgErr != "" && p.MsgErr != null))
                    {
                        throw new Exception(outDoc.PaymentList.First(p => p.MsgErr != "" && p.MsgErr != null).MsgErr);
                    }
                }
            }

            return outDoc;
        }

        /// <summary>
        /// Maps each block to one document in order. ParseResponse never returns null for a
        /// non-null block, so the list holds no nulls and is empty when blocks is empty.
        /// </summary>
        private List<ZendelinErpDocReceita> ParseResponseList(IEnumerable<XElement> blocks)
        {
            List<ZendelinErpDocReceita> resultList = new List<ZendelinErpDocReceita>();

            foreach (var block in blocks)
            {
                resultList.Add(this.ParseResponse(block));
            }
            return resultList;
        }

        /// <summary>
        /// Maps one reply element to a document. It returns null only when respElem is null;
        /// otherwise Details, TaxLines and IdDocRels are always non-null lists. Each sub-block is
        /// looked up at any depth beneath respElem, so nested blocks are found wherever they sit.
        /// </summary>
        private ZendelinErpDocReceita ParseResponse(XElement respElem)
        {
            ZendelinErpDocReceita doc = null;
            if (respElem != null)
            {
                doc = new ZendelinErpDocReceita();
                doc.Details = new List<ZendelinErpDocReceitaLine>();
                doc.TaxLines = new List<ZendelinErpDocReceitaTaxLine>();

                // Block DOC_CABECALHO
                var respDocCabec = respElem.Descendants("DOC_CABECALHO").FirstOrDefault();
                if (respDocCabec != null)
                {
                    // Integer fields go through Parser.Parse<int> with 0 as the second argument.
                    // Text fields are copied as-is and stay null when their element is missing.
                    doc.IdDoc = Shared.Utils.Utilities.Parser.Parse<int>(respDocCabec.Descendants("IDDOC")?.FirstOrDefault()?.Value, 0);
                    doc.SerieDoc = Shared.Utils.Utilities.Parser.Parse<int>(respDocCabec.Descendants("SERIEDOC")?.FirstOrDefault()?.Value, 0);
                    doc.NumeroDoc = Shared.Utils.Utilities.Parser.Parse<int>(respDocCabec.Descendants("NUMERODOC")?.FirstOrDefault()?.Value, 0);
                    doc.AnoDoc = Shared.Utils.Utilities.Parser.Parse<int>(respDocCabec.Descendants("ANODOC")?.FirstOrDefault()?.Value, 0);
                    doc.TipoEmissao = Shared.Utils.Utilities.Parser.Parse<int>(respDocCabec.Descendants("TIPOEMISSAO")?.FirstOrDefault()?.Value, 0);
                    doc.Accao = respDocCabec.Descendants("ACCAO")?.FirstOrDefault()?.Value;
                    doc.IdTpDoc = Shared.Utils.Utilities.Parser.Parse<int>(respDocCabec.Descendants("IDTPDOC")?.FirstOrDefault()?.Value, 0);
                    doc.Servico = respDocCabec.Descendants("SERVICO")?.FirstOrDefault()?.Value;
                    doc.DataDoc = respDocCabec.Descendants("DATADOC")?.FirstOrDefault()?.Value;
                    doc.DataPag = respDocCabec.Descendants("DATAPAG")?.FirstOrDefault()?.Value;
                    doc.DataLimPag = respDocCabec.Descendants("DATALIMPAG")?.FirstOrDefault()?.Value;
                    doc.RegiaoFiscal = respDocCabec.Descendants("REGIAOFISCAL")?.FirstOrDefault()?.Value;
                    doc.TotalDoc = respDocCabec.Descendants("TOTALDOC")?.FirstOrDefault()?.Value;
                    doc.Observacoes = respDocCabec.Descendants("OBSERVACOES")?.FirstOrDefault()?.Value;
                    doc.Situacao = respDocCabec.Descendants("SITUACAO")?.FirstOrDefault()?.Value;
                    doc.Hash = respDocCabec.Descendants("HASH")?.FirstOrDefault()?.Value;
                    doc.Certificado = respDocCabec.Descendants("CERTIFICADO")?.FirstOrDefault()?.Value;
                    // TryParse leaves VersaoChavePrivada untouched when the element is missing or
                    // not an integer.
                    if (Int32.TryParse(respDocCabec.Descendants("VERSAOCHAVEPRIVADA")?.FirstOrDefault()?.Value, out int result))
                    {
                        doc.VersaoChavePrivada = result;
                    }
                    // Only the text before the first hyphen is kept, so "AB12-345" becomes "AB12"
                    // and a value without a hyphen is kept whole. The null-conditional chain makes
                    // ATCUD null when the element is missing.
                    doc.ATCUD = respDocCabec.Descendants("ATCUD")?.FirstOrDefault()?.Value.Split('-')[0];
                    doc.QRCode = respDocCabec.Descendants("QRCODE")?.FirstOrDefault()?.Value;
                    doc.IdentificacaoDocumento = respDocCabec.Descendants("IDENTIFICACAODOCUMENTO")?.FirstOrDefault()?.Value;
                }
                // Cancellation fields come from the same header block. IdMotivoAnul becomes 0 when
                // absent.
                if (respDocCabec != null)
                {
                    doc.DataAnul = respDocCabec.Descendants("DATAANUL")?.FirstOrDefault()?.Value;
                    doc.IdMotivoAnul = Shared.Utils.Utilities.Parser.Parse<int>(respDocCabec.Descendants("IDMOTIVOANUL")?.FirstOrDefault()?.Value, 0);
                    doc.ObsMotivoAnul = respDocCabec.Descendants("OBSMOTIVOANUL")?.FirstOrDefault()?.Value;
                }

                // Block DOC_ENTIDADE
                var respDocEntity = respElem.Descendants("DOC_ENTIDADE").FirstOrDefault();
                // Entity fields keep whatever the new object already holds when DOC_ENTIDADE is
                // missing.
                if (respDocEntity != null)
                {
                    doc.Identidade = Shared.Utils.Utilities.Parser.Parse<int>(respDocEntity.Descendants("IDENTIDADE")?.FirstOrDefault()?.Value, 0);
                    doc.IdMorada = Shared.Utils.Utilities.Parser.Parse<int>(respDocEntity.Descendants("IDMORADA")?.FirstOrDefault()?.Value, 0);
                    doc.TpActividade = respDocEntity.Descendants("TPACTIVIDADE")?.FirstOrDefault()?.Value;
                    doc.EntityCountry = respDocEntity.Descendants("CODPAISISO3166")?.FirstOrDefault()?.Value;
                    doc.EntityVatNo = respDocEntity.Descendants("NIF")?.FirstOrDefault()?.Value;
                    doc.EntityName = respDocEntity.Descendants("NOME")?.FirstOrDefault()?.Value;
                }

                // Block DOC_MORADAFACT
                var respMoradaFact = respElem.Descendants("DOC_MORADAFACT").FirstOrDefault();
                if (respMoradaFact != null)
                {
                    doc.EntityAddress = respMoradaFact.Descendants("MORADAFACT")?.FirstOrDefault()?.Value;
                    doc.EntityZipCode = respMoradaFact.Descendants("CODIGOPOSTALFACT")?.FirstOrDefault()?.Value;
                    doc.EntityLocality = respMoradaFact.Descendants("LOCALIDADEFACT")?.FirstOrDefault()?.Value;
                }

                // Block DOC_REFPAG
                var respRefPags = respElem.Descendants("DOC_REFPAG").FirstOrDefault();
                // Unlike the entity fields, every payment reference field is set explicitly to
                // null when DOC_REFPAG is missing.
                doc.EntMB = respRefPags != null ? respRefPags.Descendants("ENTMB")?.FirstOrDefault()?.Value : null;
                doc.RefMB = respRefPags != null ? respRefPags.Descendants("REFMB")?.FirstOrDefault()?.Value : null;
                doc.EntCTT = respRefPags != null ? respRefPags.Descendants("ENTCTT")?.FirstOrDefault()?.Value : null;
                doc.RefOptCTT = respRefPags != null ? respRefPags.Descendants("REFOPTCTT")?.FirstOrDefault()?.Value : null;
                doc.EntBanc = respRefPags != null ? respRefPags.Descendants("ENTBANC")?.FirstOrDefault()?.Value : null;
                doc.RefBanc = respRefPags != null ? respRefPags.Descendants("REFBANC")?.FirstOrDefault()?.Value : null;

                // Block DOC_LINE
                var respDocLines = respElem.Descendants("DOC_LINE").ToList();
                foreach (var respDocLine in respDocLines)
                {
                    doc.Details.Add(this.ParseLine(respDocLine));
                }

                // Block DETALHE_RESUMO
                var respDocResumos = respElem.Descendants("DETALHE_RESUMO").ToList();
                foreach (var respDocResumo in respDocResumos)
                {
                    doc.TaxLines.Add(this.ParseTaxLine(respDocResumo));
                }

                // Block DOC_PAGAMENTO
                var respDocPags = respElem.Descendants("DOC_PAGAMENTOS").FirstOrDefault();
                if (respDocPags != null)
                {
                    // PaymentList is assigned only here or in the PAYMENT branch below. Without
                    // DOC_PAGAMENTOS and outside that branch it is never set by this method.
                    doc.PaymentList = new System.Collections.Generic.List<IReceipt>();
                    var respDocPagsList = respDocPags.Descendants("DOC_PAGAMENTO").ToList();
                    foreach(var rdp in respDocPagsList)
                    {
                        // One receipt per DOC_PAGAMENTO, with the IDDOC of the payment stored as
                        // IdInvoice. A missing VALORPAGO is passed to Parser.Parse with null as
                        // the second argument.
                        IReceipt receipt = new ZendelinDocReceitaPayment
                        {
                            IdReceipt = Shared.Utils.Utilities.Parser.Parse<int>(rdp.Descendants("IDPAGAMENTO")?.FirstOrDefault()?.Value, 0),
                            IdInvoice = Shared.Utils.Utilities.Parser.Parse<int>(rdp.Descendants("IDDOC")?.FirstOrDefault()?.Value, 0),
                            DataPag = rdp.Descendants("DATAPAG")?.FirstOrDefault()?.Value,
                            ValorPago = Shared.Utils.Utilities.Parser.Parse<decimal?>(rdp.Descendants("VALORPAGO")?.FirstOrDefault()?.Value, null),
                            DesigMeioPag = rdp.Descendants("DESIGMEIOPAG")?.FirstOrDefault()?.Value,
                            IdBanco = rdp.Descendants("IDBANCO")?.FirstOrDefault()?.Value,
                            DesigBanco = rdp.Descendants("DESIGBANCO")?.FirstOrDefault()?.Value,
                            NumCheque = rdp.Descendants("NUMCHEQUE")?.FirstOrDefault()?.Value,
                            DtCheque = rdp.Descendants("DTCHEQUE")?.FirstOrDefault()?.Value,
                            AnoGuia = Shared.Utils.Utilities.Parser.Parse<int>(rdp.Descendants("ANOGUIA")?.FirstOrDefault()?.Value, 0),
                            IdGuia = Shared.Utils.Utilities.Parser.Parse<int>(rdp.Descendants("IDGUIA")?.FirstOrDefault()?.Value, 0),
                            ServEmiGuia = rdp.Descendants("SERVEMIGUIA")?.FirstOrDefault()?.Value,
                            NumGuia = Shared.Utils.Utilities.Parser.Parse<int>(rdp.Descendants("NUMGUIA")?.FirstOrDefault()?.Value, 0)
                        };

                        // MEIOPAG holds the ERP's numeric payment-means code. It is looked up in
                        // TypeMaps.PaymentMeans to get the MeioPagamento value stored on the
                        // receipt.
                        var erpMeioPag = Shared.Utils.Utilities.Parser.Parse<int>(rdp.Descendants("MEIOPAG")?.FirstOrDefault()?.Value, 0);
                        TypeMaps.PaymentMeans.TryGetValue(erpMeioPag, out int meioPagCode);
                        // A code that is zero, not parsed or not in TypeMaps.PaymentMeans leaves
                        // meioPagCode at 0. The receipt then falls back to TransferenciaBancaria.
                        receipt.MeioPag = (MeioPagamento)(meioPagCode != 0 ? (short)meioPagCode : (short)MeioPagamento.TransferenciaBancaria);

                        // Block DOC_PAGAMENTO.LINHA_PAG
                        receipt.PaymentLines = new System.Collections.Generic.List<IPaymentLine>();
                        // Payment and penalty line lists are always created for each receipt, so
                        // they are empty rather than null when no LINHA_PAG or PENALIZA_PAG
                        // exists.
                        var respPagLines = rdp.Descendants("LINHA_PAG").ToList();
                        foreach(var line in respPagLines)
                        {
                            receipt.PaymentLines.Add(this.ParsePaymentLine(line));
                        }

                        // Block DOC_PAGAMENTO.PENALIZA_PAG
                        receipt.PenaltyLines = new System.Collections.Generic.List<IPenaltyLine>();
                        var respPenLines = rdp.Descendants("PENALIZA_PAG").ToList();
                        foreach(var line in respPenLines)
                        {
                            receipt.PenaltyLines.Add(this.ParsePenaltyLine(line));
                        }

                        doc.PaymentList.Add(receipt);
                    }
                }

                // The reply to the integral payment request has a flat layout. This branch
                // replaces any PaymentList built above with a new list that holds exactly one
                // receipt.
                if (respElem.Name.LocalName.Equals(PAYMENT))
                {
                    // This a resposta from pagamento integral (doc receita + guia)
                    doc.PaymentList = new System.Collections.Generic.List<IReceipt>();
                    IReceipt receipt = new ZendelinDocReceitaPayment();
                    // Only direct children are read, so elements nested deeper under
                    // DOC_PAGA_INTEGRAL_RET are skipped. If a name repeats, the last occurrence
                    // wins.
                    var respElemPayment = respElem.Elements().ToList();
                    foreach (var respEle in respElemPayment)
                    {
                        switch (respEle.Name.LocalName)
                        {
                            // The payment id fills three fields. A value of 42 sets doc.IdDoc,
                            // IdReceipt and IdInvoice all to 42, overriding any IDDOC read from a
                            // header.
                            case "IDPAGAMENTO":
                                doc.IdDoc = Shared.Utils.Utilities.Parser.Parse<int>(respEle?.Value, 0);
                                receipt.IdReceipt = Shared.Utils.Utilities.Parser.Parse<int>(respEle?.Value, 0);
                                receipt.IdInvoice = Shared.Utils.Utilities.Parser.Parse<int>(respEle?.Value, 0);
                                break;
                            case "DATAPAG":
                                receipt.DataPag = respEle?.Value;
                                break;
                            case "VALOR":
                                // VALOR is stored twice: as text in TotalDoc and as a nullable
                                // decimal in ValorPago.
                                doc.TotalDoc = respEle?.Value;
                                receipt.ValorPago = Shared.Utils.Utilities.Parser.Parse<decimal?>(respEle?.Value, null);
                                break;
                            case "DESIGTPPAG":
                                receipt.DesigMeioPag = respEle?.Value;
                                break;
                            case "IDBANCO":
                                receipt.IdBanco = respEle?.Value;
                                break;
                            case "DESIGBANCO":
                                receipt.DesigBanco = respEle?.Value;
                                break;
                            case "NUMCHEQUE":
                                receipt.NumCheque = respEle?.Value;
                                break;
                            case "DATACHEQUE":
                                receipt.DtCheque = respEle?.Value;
                                break;
                            case "ANOGUIA":
                                // ANOGUIA also overwrites the document year, so AnoDoc holds the
                                // year of the guia in this branch.
                                doc.AnoDoc = Shared.Utils.Utilities.Parser.Parse<int>(respEle?.Value, 0);
                                receipt.AnoGuia = Shared.Utils.Utilities.Parser.Parse<int>(respEle?.Value, 0);
                                break;
                            case "IDGUIA":
                                receipt.IdGuia = Shared.Utils.Utilities.Parser.Parse<int>(respEle?.Value, 0);
                                break;
                            case "NUMGUIA":
                                receipt.NumGuia = Shared.Utils.Utilities.Parser.Parse<int>(respEle?.Value, 0);
                                break;
                            case "MSGERR":
                                // PostPayment checks this field after parsing and throws with its
                                // text when it is non-empty.
                                receipt.MsgErr = respEle?.Value;
                                break;
                            // Child elements with any other name are ignored.
                            default: break;
                        }
                    }
                    // The receipt is added even when no child matched a case, so PaymentList
                    // always holds one entry in this branch.
                    doc.PaymentList.Add(receipt);
                }

                // Block DOC_RELS
                doc.IdDocRels = new List<int>();
                var respRelDocElem = respElem.Descendants("DOC_RELS").FirstOrDefault();
                if (respRelDocElem != null)
                {
                    var respDocRels = respRelDocElem.Descendants("DOC_REL").ToList();

                    foreach (var respDocRel in respDocRels)
                    {
                        doc.IdDocRels.Add(Shared.Utils.Utilities.Parser.Parse<int>(respDocRel.Descendants("IDDOCREL")?.FirstOrDefault()?.Value, 0));
                    }
                }
            }
            return doc;
        }

        /// <summary>
        /// Maps one DETALHE_RESUMO block to a tax line. The three decimal values use 0M as their
        /// second Parser.Parse argument, while the description and exemption code stay null when
        /// absent.
        /// </summary>
        private ZendelinErpDocReceitaTaxLine ParseTaxLine(XElement elem)
        {
            var taxLine = new ZendelinErpDocReceitaTaxLine()
            {
                Description = elem.Descendants("DESCR_IVA")?.FirstOrDefault()?.Value,
                ExcemptionCode = elem.Descendants("CODSAFT_IVA")?.FirstOrDefault()?.Value,
                TaxPercentage = Shared.Utils.Utilities.Parser.Parse(elem.Descendants("TAXA_IVA")?.FirstOrDefault()?.Value, 0M),
                BaseValue = Shared.Utils.Utilities.Parser.Parse(elem.Descendants("BASETRIB_IVA")?.FirstOrDefault()?.Value, 0M),
                TaxValue = Shared.Utils.Utilities.Parser.Parse(elem.Descendants("VALOR_IVA")?.FirstOrDefault()?.Value, 0M)
            };
            return taxLine;
        }

        /// <summary>
        /// Maps one DOC_LINE. Id, order and SOMAVALOR fields are parsed as int with 0 as the second
        /// argument, and amounts as nullable decimals with null. This is the reverse of
        /// CreateDocLine.
        /// </summary>
        private ZendelinErpDocReceitaLine ParseLine(XElement elem)
        {
            var line = new ZendelinErpDocReceitaLine()
            {
                IdLinha = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("IDLINHA")?.FirstOrDefault()?.Value, 0),
                Ordem = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("ORDEM")?.FirstOrDefault()?.Value, 0),
                IdArtigo = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("IDARTIGO")?.FirstOrDefault()?.Value, 0),
                IdProduto = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("IDPRODUTO")?.FirstOrDefault()?.Value, 0),
                Descricao = elem.Descendants("DESCRICAO")?.FirstOrDefault()?.Value,
                Quantidade = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("QUANTIDADE")?.FirstOrDefault()?.Value, null),
                ValUnit = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("VALUNIT")?.FirstOrDefault()?.Value, null),
                IdDesc = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("IDDESC")?.FirstOrDefault()?.Value, 0),
                TaxaDesc = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("TAXADESC")?.FirstOrDefault()?.Value, null),
                QtdDesc = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("QTDDESC")?.FirstOrDefault()?.Value, null),
                ValorDesc = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("VALORDESC")?.FirstOrDefault()?.Value, null),
                SomaValor = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("SOMAVALOR")?.FirstOrDefault()?.Value, 0),
                Total = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("TOTAL")?.FirstOrDefault()?.Value, null)
            };
            return line;
        }

        /// <summary>
        /// Maps one LINHA_PAG into a payment line: line id, origin document id and amount paid.
        /// </summary>
        private IPaymentLine ParsePaymentLine(XElement elem)
        {
            IPaymentLine lp = new ZendelinErpDocReceitaLinePayment();
            lp.IdLinha = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("IDLINHA")?.FirstOrDefault()?.Value, 0);
            lp.IdDocOri = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("IDDOCORI")?.FirstOrDefault()?.Value, 0);
            lp.ValorPago = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("VALORPAGO")?.FirstOrDefault()?.Value, null);
            return lp;
        }

        /// <summary>
        /// Maps one PENALIZA_PAG into a penalty line. Dates and type stay as text, NUMDIAS is an
        /// int, and the rate and amount are nullable decimals.
        /// </summary>
        private IPenaltyLine ParsePenaltyLine(XElement elem)
        {
            IPenaltyLine pen = new ZendelinErpDocReceitaPenalty();
            pen.TpJuros = elem.Descendants("TPJUROS")?.FirstOrDefault()?.Value;
            pen.DtIniJuros = elem.Descendants("DTINIJUROS")?.FirstOrDefault()?.Value;
            pen.DtFimJuros = elem.Descendants("DTFIMJUROS")?.FirstOrDefault()?.Value;
            pen.TaxaDeJuro = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("TAXADEJURO")?.FirstOrDefault()?.Value, null);
            pen.NumDias = Shared.Utils.Utilities.Parser.Parse<int>(elem.Descendants("NUMDIAS")?.FirstOrDefault()?.Value, 0);
            pen.ValorJuros = Shared.Utils.Utilities.Parser.Parse<decimal?>(elem.Descendants("VALORJUROS")?.FirstOrDefault()?.Value, null);
            return pen;
        }

        /// <summary>
        /// Builds the request body from doc.Accao. Accao must not be null, since CreateDocReceita
        /// calls Contains on it. Any Accao containing "R" gets the DOC_PAGA_INTEGRAL root, but only
        /// an exact "R" fills it. Values other than "E", "A" and "R" return just the root with an
        /// empty DOC_MASTER.
        /// </summary>
        public virtual XDocument CreateInputParam(ZendelinErpDocReceita doc, string tokenId)
        {
            var input = ZendelinErpDocReceitaArea.CreateDocReceita(tokenId, doc.Accao);
            switch (doc.Accao)
            {
                // Header, entity, payment references and detail are appended to DOC_MASTER in that
                // order. DOC_MASTER always exists here because non-"R" roots are created with it.
                case "E":
                    XElement hdr = ZendelinErpDocReceitaArea.CreateDocHeader(doc);
                    XElement ent = ZendelinErpDocReceitaArea.CreateDocEntity(doc);
                    XElement rpg = ZendelinErpDocReceitaArea.CreateRefPags(doc);
                    XElement det = ZendelinErpDocReceitaArea.CreateDocDetail(doc.Details);
                    var dm = input.Descendants("DOC_MASTER").FirstOrDefault();
                    dm.Add(hdr);
                    dm.Add(ent);
                    dm.Add(rpg);
                    dm.Add(det);
                    break;
                case "A":
                    // A cancellation sends only a header naming the document, the action and the
                    // cancellation data.
                    XElement cancelDocHeader = this.CreateCancelDocHeader(doc);
                    input.Descendants("DOC_MASTER").FirstOrDefault().Add(cancelDocHeader);
                    break;
                case "R":
                    // Payment requests have no DOC_MASTER. CreateDocPayment appends its fields
                    // straight under DOC_PAGA_INTEGRAL.
                    ZendelinErpDocReceitaArea.CreateDocPayment(doc, input);
                    break;
                default:
                    break;
            }
            return input;
        }

        /// <summary>
        /// The default type of "" yields a DOC_RECEITA root with an empty DOC_MASTER. The tokenid
        /// attribute set here is the one Post and PostPayment mask before logging.
        /// </summary>
        public static XDocument CreateDocReceita(string tokenId, String type = "")
        {
            XDocument docP;
            if (type.Contains("R"))
                docP = new XDocument(new XElement(
                     "DOC_PAGA_INTEGRAL", new XAttribute("tokenid", tokenId)
                ));
            else
                docP = new XDocument(new XElement(
                    "DOC_RECEITA", new XAttribute("tokenid", tokenId), new XElement("DOC_MASTER")
                ));
            return docP;
        }

        /// <summary>
        /// Cria parametros de entrada para pagamento
        /// </summary>
        /// <param name="doc">DOC_MASTER</param>
        /// <param name="inputDoc"></param>
        private static void CreateDocPayment(ZendelinErpDocReceita doc, XDocument inputDoc)
        {
            // Fields are appended in a fixed order under the payment root. The DOC_PAGA_INTEGRAL
            // root must already exist, as CreateDocReceita creates it for an "R" type.
            var masterDoc = inputDoc.Descendants("DOC_PAGA_INTEGRAL").FirstOrDefault();
            XElement iddoc = new XElement("IDDOC", doc.IdDoc);
            masterDoc.Add(iddoc);
            XElement idposto = new XElement("IDPOSTO", doc.Aditional1);
            masterDoc.Add(idposto);
            XElement identrec = new XElement("IDENTREC", doc.Aditional2);
            masterDoc.Add(identrec);
            XElement plataforma = new XElement("PLATAFORMA", "eSport");
            masterDoc.Add(plataforma);
            XElement user = new XElement("USER", doc.Operador);
            masterDoc.Add(user);
            // The payment date and time are taken from the local clock when the request is built,
            // formatted as day/month/year and 24-hour time. They are not taken from the document.
            string dtPag = DateTime.Now.ToString("dd/MM/yyyy");
            XElement datapag = new XElement("DATAPAG", dtPag);
            masterDoc.Add(datapag);
            string hrPag = DateTime.Now.ToString("HH:mm:ss");
            XElement horapag = new XElement("HORAPAG", hrPag);
            masterDoc.Add(horapag);
            XElement idtppag = new XElement("IDTPPAG", doc.IdTPag);
            masterDoc.Add(idtppag);
            XElement pdf = new XElement("PDF", "0");
            masterDoc.Add(pdf);
        }

        private static XElement CreateDocEntity()
        {
            return new XElement("DOC_ENTIDADE");
        }

        /// <summary>
        /// The entity block always writes all three fields. Integer ids are written even when 0,
        /// and a null activity gives an empty element.
        /// </summary>
        public static XElement CreateDocEntity(ZendelinErpDocReceita doc)
        {
            return new XElement("DOC_ENTIDADE",
                    new XElement("IDENTIDADE", doc.Identidade),
                    new XElement("IDMORADA", doc.IdMorada),
                    new XElement("TPACTIVIDADE", doc.TpActividade)
            );
        }

        /// <summary>
        /// Builds the same entity block as CreateDocEntity(doc), from separate values instead of a
        /// document.
        /// </summary>
        public static XElement CreateDocEntityEmission(int identidade, int idmorada, string tpactividade)
        {
            return new XElement("DOC_ENTIDADE",
                    new XElement("IDENTIDADE", identidade),
                    new XElement("IDMORADA", idmorada),
                    new XElement("TPACTIVIDADE", tpactividade)
            );
        }

        /// <summary>
        /// Only the entity fields are sent. Each is included only when non-blank, and with none set
        /// an empty DOC_REFPAG is still returned.
        /// </summary>
        public static XElement CreateRefPags(ZendelinErpDocReceita doc)
        {
            var el = new XElement("DOC_REFPAG");
            if (!String.IsNullOrWhiteSpace(doc.EntMB))
            {
                el.Add(new XElement("ENTMB", doc.EntMB));
            }
            if (!String.IsNullOrWhiteSpace(doc.EntCTT))
            {
                el.Add(new XElement("ENTCTT", doc.EntCTT));
            }
            if (!String.IsNullOrWhiteSpace(doc.EntBanc))
            {
                el.Add(new XElement("ENTBANC", doc.EntBanc));
            }
            return el;
        }

        /// <summary>
        /// Returns an empty DOC_DETAIL element with no lines.
        /// </summary>
        public static XElement CreateDocDetail()
        {
            return new XElement("DOC_DETAIL");
        }

        /// <summary>
        /// Each line is serialized through CreateDocLine and then sorted by the overload below.
        /// </summary>
        public static XElement CreateDocDetail(List<ZendelinErpDocReceitaLine> details)
        {
            List<XElement> lineElemList = new List<XElement>();
            foreach (var line in details)
            {
                XElement lineElem = CreateDocLine(line);
                lineElemList.Add(lineElem);
            }
            return CreateDocDetail(lineElemList);
        }

        public static XElement CreateDocDetail(List<XElement> details)
        {
            // Lines are sorted by the ORDEM text, not its number, so orders 1, 2 and 10 come out
            // as "1", "10", "2". Lines without ORDEM sort first. ToList creates a new list, so the
            // caller's list is not reordered.
            details = details.OrderBy(m => m.Descendants("ORDEM")?.FirstOrDefault()?.Value).ToList();
            var el = new XElement("DOC_DETAIL");
            el.Add(details);
            return el;
        }

        /// <summary>
        /// Builds a description-only line with just ORDEM, DESCRICAO and SOMAVALOR and no amounts.
        /// </summary>
        public static XElement CreateDocLineInfo(int ordem, string descricao, int somavalor)
        {
            var el = new XElement("DOC_LINE"
                    , new XElement("ORDEM", ordem)
                    , new XElement("DESCRICAO", descricao)
                    , new XElement("SOMAVALOR", somavalor)
                    );
            return el;
        }

        /// <summary>
        /// Serializes a document line. ORDEM, DESCRICAO and SOMAVALOR are always written, and
        /// everything else only under the conditions below.
        /// </summary>
        public static XElement CreateDocLine(ZendelinErpDocReceitaLine line)
        {
            var el = new XElement("DOC_LINE"
                    , new XElement("ORDEM", line.Ordem)
                    , new XElement("DESCRICAO", line.Descricao)
                    , new XElement("SOMAVALOR", line.SomaValor)
                    );
            // Ids and amounts are sent only when SomaValor is above 0. With SomaValor 0 the line
            // carries text only, whatever its amounts are.
            if (line.SomaValor > 0)
            {
                if (line.IdArtigo > 0)
                {
                    el.Add(new XElement("IDARTIGO", line.IdArtigo));
                }
                if (line.IdProduto > 0)
                {
                    el.Add(new XElement("IDPRODUTO", line.IdProduto));
                }
                if (line.Quantidade != null)
                {
                    // The "#.##" format keeps at most two decimals, drops trailing zeros and
                    // writes no leading zero, using the current culture's separator. For example,
                    // 3.00 gives "3", 0.4 gives ".4" and 0 gives an empty string.
                    el.Add(new XElement("QUANTIDADE", line.Quantidade.Value.ToString("#.##")));
                }
                if (line.ValUnit != null)
                {
                    el.Add(new XElement("VALUNIT", line.ValUnit.Value.ToString("#.##")));
                }
                if (line.IdDesc > 0)
                {
                    el.Add(new XElement("IDDESC", line.IdDesc));
                }
                if (line.TaxaDesc != null)
                {
                    el.Add(new XElement("TAXADESC", line.TaxaDesc.Value.ToString("#.##")));
                }
                if (line.QtdDesc != null)
                {
                    el.Add(new XElement("QTDDESC", line.QtdDesc.Value.ToString("#.##")));
                }
                if (line.ValorDesc != null)
                {
                    el.Add(new XElement("VALORDESC", line.ValorDesc.Value.ToString("#.##")));
                }
                if (line.Total != null)
                {
                    el.Add(new XElement("TOTAL", line.Total.Value.ToString("#.##")));
                }
            }
            return el;
        }

        /// <summary>
        /// Builds a line like CreateDocLine from separate values. There is no SOMAVALOR gate here,
        /// so ids and amounts are added whenever they are positive or non-null.
        /// </summary>
        public static XElement CreateDocLineValue(
                                            int ordem
                                            , int idartigo
                                            , int idproduto
                                            , string descricao
                                            , decimal? quantidade
                                            , decimal? valunit
                                            , int iddesc
                                            , decimal? taxadesc
                                            , decimal? qtddesc
                                            , decimal? valordesc
                                            , int somavalor
                                            , decimal? total
                                          )
        {
            var el = new XElement("DOC_LINE"
                    , new XElement("ORDEM", ordem)
                    , new XElement("DESCRICAO", descricao)
                    , new XElement("SOMAVALOR", somavalor)
                    );
            if (idartigo > 0)
            {
                el.Add(new XElement("IDARTIGO", idartigo));
            }
            if (idproduto > 0)
            {
                el.Add(new XElement("IDPRODUTO", idproduto));
            }
            if (quantidade != null)
            {
                el.Add(new XElement("QUANTIDADE", quantidade.Value.ToString("#.##")));
            }
            if (valunit != null)
            {
                el.Add(new XElement("VALUNIT", valunit.Value.ToString("#.##")));
            }
            if (iddesc > 0)
            {
                el.Add(new XElement("IDDESC", iddesc));
            }
            if (taxadesc != null)
            {
                el.Add(new XElement("TAXADESC", taxadesc.Value.ToString("#.##")));
            }
            if (qtddesc != null)
            {
                el.Add(new XElement("QTDDESC", qtddesc.Value.ToString("#.##")));
            }
            if (valordesc != null)
            {
                el.Add(new XElement("VALORDESC", valordesc.Value.ToString("#.##")));
            }
            if (total != null)
            {
                el.Add(new XElement("TOTAL", total.Value.ToString("#.##")));
            }

            return el;
        }

        private static XElement CreateDocHeader()
        {
            return new XElement("DOC_CABECALHO");
        }

        /// <summary>
        /// The header always carries the eight base fields in a fixed order, whatever their values.
        /// </summary>
        public static XElement CreateDocHeader(ZendelinErpDocReceita tdoc)
        {
            var el = new XElement("DOC_CABECALHO"
                    , new XElement("ANODOC", tdoc.AnoDoc)
                    , new XElement("TIPOEMISSAO", tdoc.TipoEmissao)
                    , new XElement("ACCAO", tdoc.Accao)
                    , new XElement("IDTPDOC", tdoc.IdTpDoc)
                    , new XElement("SERVICO", tdoc.Servico)
                    , new XElement("DATADOC", tdoc.DataDoc)
                    , new XElement("DATALIMPAG", tdoc.DataLimPag)
                    , new XElement("REGIAOFISCAL", tdoc.RegiaoFiscal)
                    );
            // IDDOCFACT is added only when TipoEmissao is above 1. For example, 1 leaves it out
            // and 2 includes it. OBSERVACOES is added only when non-blank.
            if (tdoc.TipoEmissao > 1)
            {
                el.Add(new XElement("IDDOCFACT", tdoc.IdDocFact));
            }
            if (!String.IsNullOrWhiteSpace(tdoc.Observacoes))
            {
                el.Add(new XElement("OBSERVACOES", tdoc.Observacoes));
            }
            return el;
        }

        /// <summary>
        /// Every cancellation field is written even when null or 0. A null value becomes an empty
        /// element.
        /// </summary>
        private XElement CreateCancelDocHeader(ZendelinErpDocReceita tdoc)
        {
            return new XElement("DOC_CABECALHO"
                    , new XElement("IDDOC", tdoc.IdDoc)
                    , new XElement("ACCAO", tdoc.Accao)
                    , new XElement("DATAANUL", tdoc.DataAnul)
                    , new XElement("IDMOTIVOANUL", tdoc.IdMotivoAnul)
                    , new XElement("OBSMOTIVOANUL", tdoc.ObsMotivoAnul)
                    );
        }

        /// <summary>
        /// Builds the same header as CreateDocHeader(tdoc) from separate values, with the same
        /// IDDOCFACT and OBSERVACOES rules.
        /// </summary>
        public static XElement CreateDocHeaderES(int anodoc, int tipoemissao, string accao, int idtpdoc, string servico, string datadoc, string datalimpag, string regiaofiscal, string observacoes, int iddocfact)
        {
            var el = new XElement("DOC_CABECALHO"
                    , new XElement("ANODOC", anodoc)
                    , new XElement("TIPOEMISSAO", tipoemissao)
                    , new XElement("ACCAO", accao)
                    , new XElement("IDTPDOC", idtpdoc)
                    , new XElement("SERVICO", servico)
                    , new XElement("DATADOC", datadoc)
                    , new XElement("DATALIMPAG", datalimpag)
                    , new XElement("REGIAOFISCAL", regiaofiscal)
                    );
            if (tipoemissao > 1)
            {
                el.Add(new XElement("IDDOCFACT", iddocfact));
            }
            if (!String.IsNullOrWhiteSpace(observacoes))
            {
                el.Add(new XElement("OBSERVACOES", observacoes));
            }
            return el;
        }

    }
}
