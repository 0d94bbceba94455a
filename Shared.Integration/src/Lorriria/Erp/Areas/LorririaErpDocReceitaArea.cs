/*
 * Builds XML requests for the ERP's revenue-document service, sends them inside SOAP envelopes and
 * maps the XML replies onto LorririaErpDocReceita objects. The query methods turn their arguments
 * into a filter list and pass it, with an area name and the token, to CreateBaseAreaConsult. The
 * result is embedded in an envelope from LorririaSoapEnvelopeManager and submitted through a
 * LorririaWSConnectionAdapter that lives for that one call. Post and PostPayment go the other way:
 * CreateInputParam picks the request layout from the document's Accao, and the reply is checked
 * for an embedded exception element before it is parsed. Every parsed reply, single or list, goes
 * through ParseResponse, which fills header, entity, address, payment reference, line, payment and
 * related-document data from whichever elements are present.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Constants;
using static Shared.Integration.Lorriria.Data.TypeMaps;
using Shared.Integration.Lorriria.Erp.Data;
using Shared.Integration.Lorriria.Managers;
using Shared.Integration.Enums;
using Shared.Integration.Interfaces;
using Shared.Utils.Extensions;
using Shared.Utils.Interfaces;
using Shared.Utils.Utilities;

#endregion

namespace Shared.Integration.Lorriria.Erp.Areas
{
    /// <summary>
    /// Holds no instance fields, so each call builds its own envelope, filter list and connection
    /// adapter, and calls share nothing but the constant element names below.
    /// </summary>
    public class LorririaErpDocReceitaArea : LorririaErpBaseArea
    {
        #region Fields

        /// <summary>
        /// These names serve both as the consulted area and as the elements searched for in
        /// replies: AREA is the root of a revenue document, MASTER each document block inside it in
        /// list replies, and PAYMENT the root of a full-payment reply read by PostPayment and
        /// ParseResponse.
        /// </summary>
        public static readonly string AREA = "DOC_RECEITA";
        public static readonly string MASTER = "DOC_MASTER";
        public static readonly string PAYMENT = "DOC_PAGA_INTEGRAL_RET";

        #endregion

        #region Publics

        /// <summary>
        /// Fetches one document by id. Both arguments are validated before anything is sent, detail
        /// first, so the filter list always holds DETALHESP then IDDOCP. Returns null when no
        /// consult document is produced, when IsValidResponse returns false, or when the reply has
        /// no DOC_RECEITA element.
        /// </summary>
        public LorririaErpDocReceita Get(int iddoc, int detail, string tokenId)
        {
            LorririaErpDocReceita response = null;
            var GrlOperator = string.Empty;
            var docFilterColl = new List<XElement>();
            var soapEnvelop = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();
            XDocument consultDoc = null;

            // Accepted detail levels are 0 to 3 inclusive; for example 4 or -1 throws before any
            // filter is built or any request is made.
            if (detail >= 0 && detail <= 3)
            {
                // If Markers.GrlOperators has no Equals key, TryGetValue sets GrlOperator to null,
                // replacing the empty-string initial value, and the filter is built with that null
                // operator.
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("DETALHESP", GrlOperator, detail.ToString()));
            }
            else
                throw new Exception("Nível de detalhe de resposta inválido (0-3): " + detail);

            // Zero and negative ids throw, so this overload never sends a request without a
            // document id.
            if (iddoc > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("IDDOCP", GrlOperator, iddoc.ToString()));
            }
            else
                throw new Exception("IDDOC inválido: " + iddoc);

            // The request is only built and sent when CreateBaseAreaConsult returns a document;
            // otherwise the method returns null without contacting the service.
            consultDoc = CreateBaseAreaConsult(AREA, docFilterColl, tokenId);

            if (consultDoc != null)
            {
                // The consult XML is embedded as text into the get block of the envelope created
                // at the top of the method.
                LorririaSoapEnvelopeManager.AddErpGetInnerBlock(soapEnvelop, consultDoc.ToString());
                #region Webservice Request
                string responseContent;
                // The adapter is scoped to this single request and disposed at the end of the
                // block; only the response text is kept.
                using (var wsAdapter = new LorririaWSConnectionAdapter(Url))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelop);
                    responseContent = wsAdapter.SubmitSoapRequest();
                }
                #endregion

                XElement respElem = GetResponseInnerBlock(responseContent);

                if (IsValidResponse(respElem))
                {
                    // DescendantsAndSelf matches DOC_RECEITA whether the element returned by
                    // GetResponseInnerBlock is DOC_RECEITA itself or contains it.
                    XElement respAreaElem = respElem.DescendantsAndSelf(AREA)?.FirstOrDefault();
                    response = ParseResponse(respAreaElem);
                }
            }

            return response;
        }

        /// <summary>
        /// Searches documents by optional criteria. Only detail is mandatory; every other argument
        /// becomes a filter when it passes its own check and is silently left out otherwise, so a
        /// call with anodoc 0, iddocp null, idtpdocum 0 and blank strings sends just the DETALHESP
        /// filter.
        /// </summary>
        public List<LorririaErpDocReceita> Get(int detail, int anodoc, int? iddocp, int idtpdocum, string nif, string codserv, string datadoc, string datalimpag, string tokenId)
        {
            List<LorririaErpDocReceita> response = null;
            var GrlOperator = string.Empty;
            var docFilterColl = new List<XElement>();
            var soapEnvelop = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();
            XDocument consultDoc = null;

            if (detail >= 0 && detail <= 3)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("DETALHESP", GrlOperator, detail.ToString()));
            }
            else
                throw new Exception("Nível de detalhe de resposta inválido (0-3): " + detail);

            // Years outside 2010 to 2099 are ignored rather than rejected; anodoc 2009 or 0 simply
            // means no year filter.
            if (anodoc >= 2010 && anodoc <= 2099)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("ANODOCP", GrlOperator, anodoc.ToString()));
            }

            // Any value, including 0 or a negative number, is sent once iddocp has a value; only
            // null leaves this filter out.
            if (iddocp.HasValue)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("IDDOCP", GrlOperator, iddocp.ToString()));
            }

            // A type id of 0 or less drops the filter here, while DocPagos throws for the same
            // input.
            if (idtpdocum > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("IDTPDOCUMP", GrlOperator, idtpdocum.ToString()));
            }

            // Only the length is checked: a nine-character value is sent as given, and any other
            // length drops the filter without an error.
            if (!string.IsNullOrWhiteSpace(nif) && nif.Length == 9)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("NIFP", GrlOperator, nif.ToString()));
            }

            // The service code follows the same rule and must be exactly two characters.
            if (!string.IsNullOrWhiteSpace(codserv) && codserv.Length == 2)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("CODSERVP", GrlOperator, codserv.ToString()));
            }

            // The two dates form a range: datadoc is a lower bound on DATADOCP and datalimpag an
            // upper bound on DATALIMPAGP. Both are sent as the caller's text unchanged, so their
            // format must already match what the service accepts.
            if (!string.IsNullOrWhiteSpace(datadoc))
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out GrlOperator);
                docFilterColl.Add(CreateFilter("DATADOCP", GrlOperator, datadoc.ToString()));
            }

            if (!string.IsNullOrWhiteSpace(datalimpag))
            {
                Markers.GrlOperators.TryGetValue("LessOrEquals", out GrlOperator);
                docFilterColl.Add(CreateFilter("DATALIMPAGP", GrlOperator, datalimpag.ToString()));
            }

            consultDoc = CreateBaseAreaConsult(AREA, docFilterColl, tokenId);

            if (consultDoc != null)
            {
                LorririaSoapEnvelopeManager.AddErpGetInnerBlock(soapEnvelop, consultDoc.ToString());
                #region Webservice Request
                string responseContent;
                using (var wsAdapter = new LorririaWSConnectionAdapter(Url))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelop);
                    responseContent = wsAdapter.SubmitSoapRequest();
                }
                #endregion

                XElement respElem = GetResponseInnerBlock(responseContent);
                // The boolean returned by IsValidResponse is not used here; parsing depends only
                // on whether a DOC_RECEITA element is found.
                IsValidResponse(respElem);
                var respAreaElem = respElem.DescendantsAndSelf(AREA)?.FirstOrDefault();

                // Null is returned when no DOC_RECEITA element exists, but an empty list when it
                // exists with no DOC_MASTER blocks, so callers see both outcomes.
                if (respAreaElem != null)
                {
                    // Descendants searches the whole reply, so every DOC_MASTER block becomes one
                    // parsed document, in document order.
                    var innerBlockList = respElem.Descendants(MASTER);
                    response = ParseResponseList(innerBlockList);
                }
            }

            return response;
        }

        /// <summary>
        /// Lists paid documents through the DOC_PAGOS consult. Compared with the list Get, the
        /// document type is mandatory and the caller must give either a payment date or a
        /// non-negative payment id, otherwise it throws before sending.
        /// </summary>
        public List<LorririaErpDocReceita> DocPagos(int detail, int anodoc, int? iddocp, int idtpdocum, string codserv, string datapag, int idpagamentop, string tokenId)
        {
            var consultArea = "DOC_PAGOS";
            List<LorririaErpDocReceita> response = null;
            var GrlOperator = string.Empty;
            var docFilterColl = new List<XElement>();
            var soapEnvelop = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();
            XDocument consultDoc = null;

            if (detail >= 0 && detail <= 3)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("DETALHESP", GrlOperator, detail.ToString()));
            }
            else
                throw new Exception("Nível de detalhe de resposta inválido (0-3): " + detail);

            if (anodoc >= 2010 && anodoc <= 2099)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("ANODOCP", GrlOperator, anodoc.ToString()));
            }

            if (iddocp.HasValue)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("IDDOCP", GrlOperator, iddocp.ToString()));
            }

            if (idtpdocum > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("IDTPDOCUMP", GrlOperator, idtpdocum.ToString()));
            }
            else
                throw new Exception("ID do Tipo de Documento inválido: " + idtpdocum);

            if (!string.IsNullOrWhiteSpace(codserv) && codserv.Length == 2)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("CODSERVP", GrlOperator, codserv.ToString()));
            }

            // With datapag blank and idpagamentop -1 the call throws; with datapag blank and
            // idpagamentop 0 it continues and the id filter below is added; with both given, both
            // filters are sent.
            if (!string.IsNullOrWhiteSpace(datapag))
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out GrlOperator);
                docFilterColl.Add(CreateFilter("DATAPAGP", GrlOperator, datapag.ToString()));
            }
            else
                if (idpagamentop < 0)
                    throw new Exception("ID do pagamento (recibo) inválido: " + idpagamentop);

            // The payment id filter uses GreaterOrEquals rather than Equals, so idpagamentop 5
            // asks for ids from 5 upward, 5 included.
            if (idpagamentop >= 0)
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out GrlOperator);
                docFilterColl.Add(CreateFilter("IDPAGAMENTOP", GrlOperator, idpagamentop.ToString()));
            }

            // The consulted area is DOC_PAGOS, yet the reply is still searched for DOC_RECEITA and
            // DOC_MASTER elements below, and the parsed documents come from those blocks.
            consultDoc = CreateBaseAreaConsult(consultArea, docFilterColl, tokenId);

            if (consultDoc != null)
            {
                LorririaSoapEnvelopeManager.AddErpGetInnerBlock(soapEnvelop, consultDoc.ToString());
                #region Webservice Request
                string responseContent;
                using (var wsAdapter = new LorririaWSConnectionAdapter(Url))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelop);
                    responseContent = wsAdapter.SubmitSoapRequest();
                }
                #endregion

                XElement respElem = GetResponseInnerBlock(responseContent);

                // Unlike the list Get, this method parses only when IsValidResponse returns true;
                // otherwise null is returned.
                if (IsValidResponse(respElem))
                {
                    var respAreaElem = respElem.DescendantsAndSelf(AREA)?.FirstOrDefault();

                    if (respAreaElem != null)
                    {
                        var innerBlockList = respElem.Descendants(MASTER);
                        response = ParseResponseList(innerBlockList);
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Queries the SINC_PAGOS area. There is no detail level and nothing is mandatory: each
        /// argument either passes its check and becomes a filter or is dropped, and if all are
        /// dropped an empty filter list is handed to CreateBaseAreaConsult.
        /// </summary>
        public List<LorririaErpDocReceita> SyncPag(int anodoc, int idtpdocum, string nif, string codserv, string datapag, int idpagamentop, string tokenId)
        {
            var consultArea = "SINC_PAGOS";
            List<LorririaErpDocReceita> response = null;
            var GrlOperator = string.Empty;
            var docFilterColl = new List<XElement>();
            var soapEnvelop = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();
            XDocument consultDoc = null;

            if (anodoc >= 2010 && anodoc <= 2099)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("ANODOCP", GrlOperator, anodoc.ToString()));
            }

            if (idtpdocum > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("IDTPDOCUMP", GrlOperator, idtpdocum.ToString()));
            }

            if (!string.IsNullOrWhiteSpace(nif) && nif.Length == 9)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("NIFP", GrlOperator, nif.ToString()));
            }

            if (!string.IsNullOrWhiteSpace(codserv) && codserv.Length == 2)
            {
                Markers.GrlOperators.TryGetValue("Equals", out GrlOperator);
                docFilterColl.Add(CreateFilter("CODSERVP", GrlOperator, codserv.ToString()));
            }

            if (!string.IsNullOrWhiteSpace(datapag))
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out GrlOperator);
                docFilterColl.Add(CreateFilter("DATAPAGP", GrlOperator, datapag.ToString()));
            }

            // Negative ids drop the filter; 0 and above become a GreaterOrEquals lower bound that
            // includes the given id itself.
            if (idpagamentop >= 0)
            {
                Markers.GrlOperators.TryGetValue("GreaterOrEquals", out GrlOperator);
                docFilterColl.Add(CreateFilter("IDPAGAMENTOP", GrlOperator, idpagamentop.ToString()));
            }

            consultDoc = CreateBaseAreaConsult(consultArea, docFilterColl, tokenId);

            if (consultDoc != null)
            {
                LorririaSoapEnvelopeManager.AddErpGetInnerBlock(soapEnvelop, consultDoc.ToString());
                #region Webservice Request
                string responseContent;
                using (var wsAdapter = new LorririaWSConnectionAdapter(Url))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelop);
                    responseContent = wsAdapter.SubmitSoapRequest();
                }
                #endregion

                XElement respElem = GetResponseInnerBlock(responseContent);

                // Parsing follows the same rules as DocPagos: a valid reply with a DOC_RECEITA
                // element gives a list of its DOC_MASTER blocks, anything else gives null.
                if (IsValidResponse(respElem))
                {
                    var respAreaElem = respElem.DescendantsAndSelf(AREA)?.FirstOrDefault();

                    if (respAreaElem != null)
                    {
                        var innerBlockList = respElem.Descendants(MASTER);
                        response = ParseResponseList(innerBlockList);
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Sends a document built by CreateInputParam through the set operation and returns the
        /// document parsed from the reply. A reply carrying an exception element becomes an
        /// Exception with the code, message and, when it adds something, the detail; nothing is
        /// returned in that case.
        /// </summary>
        public LorririaErpDocReceita Post(LorririaErpDocReceita doc, string tokenId, ILogger logger = null)
        {
            LorririaErpDocReceita response = null;

            var responseContent = string.Empty;
            var soapEnvelop = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();
            var inputDoc = CreateInputParam(doc, tokenId);

            // ToLogEntry logs a copy without the tokenid attribute; any exception from building or
            // writing the entry is swallowed, so logging cannot stop the request.
            try {
                logger?.LogEntry(ToLogEntry(inputDoc));
            } catch {
            }

            if (inputDoc != null)
            {
                // Post uses the set block of the envelope, while PostPayment uses the payment
                // block and reads a different reply element.
                LorririaSoapEnvelopeManager.AddErpSetInnerBlock(soapEnvelop, inputDoc.ToString());
                #region Webservice Request
                using (var wsAdapter = new LorririaWSConnectionAdapter(Url))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelop);
                    responseContent = wsAdapter.SubmitSoapRequest();
                }
                #endregion

                // The ef_setReturn element holds the service's answer as XML text, so its Value is
                // parsed a second time to reach the actual elements.
                var docResult = XDocument.Parse(responseContent);
                var result = XElement
                       .Parse(docResult.Descendants("ef_setReturn").FirstOrDefault().Value)
                       .DescendantsAndSelf("exception")?.FirstOrDefault();

                if (result != null)
                {
                    var errorCode = result.Descendants("codigo")?.FirstOrDefault()?.Value;
                    var errorMsg = result.Descendants("erro")?.FirstOrDefault()?.Value;
                    var errorDetail = result.Descendants("detalhe")?.FirstOrDefault()?.Value;

                    var error = $"Código de erro: {errorCode} Mensagem: {errorMsg}";

                    // Example: codigo 12, erro Falha and detalhe Falha give "Código de erro: 12
                    // Mensagem: Falha"; a different, non-blank detalhe is appended after "
                    // Detalhes: ".
                    if (!string.IsNullOrWhiteSpace(errorDetail) && !errorDetail.Equals(errorMsg))
                        error += $" Detalhes: {errorDetail}";

                    throw new Exception(error);
                }

                // The return text is parsed again to get the root element; its DOC_RECEITA element
                // feeds ParseResponse, which returns null when that element is absent.
                var respElem = XElement
                        .Parse(docResult.Descendants("ef_setReturn").FirstOrDefault().Value);

                var respAreaElem = respElem
                        .DescendantsAndSelf(AREA)?.FirstOrDefault();

                response = ParseResponse(respAreaElem);
            }

            return response;
        }

        /// <summary>
        /// Registers a full payment for an existing document. The DOC_PAGA_INTEGRAL request layout
        /// comes from CreateInputParam when doc.Accao is "R"; the reply is read from
        /// ef_paga_integralReturn and its DOC_PAGA_INTEGRAL_RET element. Errors surface as
        /// exceptions either from an exception element in the reply or from a MsgErr on the parsed
        /// receipt.
        /// </summary>
        public LorririaErpDocReceita PostPayment(LorririaErpDocReceita doc, string tokenId, ILogger logger = null)
        {
            LorririaErpDocReceita response = null;

            var responseContent = string.Empty;
            var soapEnvelop = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();
            var inputDoc = CreateInputParam(doc, tokenId);

            if (inputDoc != null) {
                try {
                    logger?.LogEntry(ToLogEntry(inputDoc));
                } catch {
                }

                LorririaSoapEnvelopeManager.AddErpPaymentInnerBlock(soapEnvelop, inputDoc.ToString());

                #region Webservice Request
                using (var wsAdapter = new LorririaWSConnectionAdapter(Url))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelop);
                    responseContent = wsAdapter.SubmitSoapRequest();
                }
                #endregion

                // Same double parse as in Post: the return element's text is itself XML and is
                // checked for an exception element first.
                var docResult = XDocument.Parse(responseContent);
                var result = XElement
                       .Parse(docResult.Descendants("ef_paga_integralReturn").FirstOrDefault().Value)
                       .DescendantsAndSelf("exception")?.FirstOrDefault();

                if (result != null)
                {
                    var errorCode = result.Descendants("codigo")?.FirstOrDefault()?.Value;
                    var errorMsg = result.Descendants("erro")?.FirstOrDefault()?.Value;
                    var errorDetail = result.Descendants("detalhe")?.FirstOrDefault()?.Value;

                    var error = $"Código de erro: {errorCode} Mensagem: {errorMsg}";

                    if (!string.IsNullOrWhiteSpace(errorDetail) && !errorDetail.Equals(errorMsg))
                        error += $" Detalhes: {errorDetail}";

                    throw new Exception(error);
                }

                var respElem = XElement
                        .Parse(docResult.Descendants("ef_paga_integralReturn").FirstOrDefault().Value);

                // The payment reply root is DOC_PAGA_INTEGRAL_RET, which sends ParseResponse into
                // its PAYMENT branch and builds a single receipt from the root's direct child
                // elements.
                var respAreaElem = respElem
                        .DescendantsAndSelf(PAYMENT)?.FirstOrDefault();

                response = ParseResponse(respAreaElem);

                // This inspects the payment list of the parsed response and throws the MsgErr of
                // the first entry that carried an error.
                if (response?.PaymentList is not null) {
                    // Only null and empty count as no error, so a MsgErr made of spaces still
                    // throws; since the PAYMENT branch leaves exactly one receipt in the list, at
                    // most that one message is raised.
                    if (response.PaymentList.Any(p => p.MsgErr != "" && p.MsgErr is not null)) {
                        throw new Exception(response.PaymentList.First(p => p.MsgErr != "" && p.MsgErr is not null).MsgErr);
                    }
                }
            }

            return response;
        }

        #region Adicionais

        /// <summary>
        /// Chooses the request layout from doc.Accao: "E" fills DOC_MASTER with header, entity,
        /// payment references and lines; "A" adds only the cancellation header; "R" builds the
        /// full-payment block. Any other action returns the bare DOC_RECEITA skeleton with an empty
        /// DOC_MASTER. Being virtual, a derived class can replace the layout that Post and
        /// PostPayment send.
        /// </summary>
        public virtual XDocument CreateInputParam(LorririaErpDocReceita doc, string tokenId)
        {
            // CreateDocReceita receives the action, so "R" gets the DOC_PAGA_INTEGRAL root, while
            // "E" and "A" get the DOC_RECEITA root whose DOC_MASTER the cases below fill.
            var inputDoc = CreateDocReceita(tokenId, doc.Accao);

            switch (doc.Accao)
            {
                case "E": // Emissão de Fatura
                    #region Input Document
                    var docHeader = CreateDocHeader(doc);
                    var docEntity = CreateDocEntity(doc);
                    var docRefPags = CreateRefPags(doc);
                    var docDetail = CreateDocDetail(doc.Details);

                    var docMaster = inputDoc.Descendants("DOC_MASTER")?.FirstOrDefault();
                    // The order of these Add calls is the order of the blocks inside DOC_MASTER in
                    // the request.
                    docMaster.Add(docHeader);
                    docMaster.Add(docEntity);
                    docMaster.Add(docRefPags);
                    docMaster.Add(docDetail);
                    #endregion
                    break;

                case "A":
                    #region Input Document
                    var docHeaderCancel = CreateCancelDocHeader(doc);
                    var docMasterCancel = inputDoc.Descendants("DOC_MASTER")?.FirstOrDefault();
                    docMasterCancel.Add(docHeaderCancel);
                    #endregion
                    break;

                case "R":
                    #region Input Document
                    // CreateDocPayment appends its fields straight onto the DOC_PAGA_INTEGRAL root
                    // created by CreateDocReceita.
                    CreateDocPayment(doc, inputDoc);
                    #endregion
                    break;
            }

            return inputDoc;
        }

        /// <summary>
        /// Creates the root request document carrying the session token as the tokenid attribute.
        /// Any type containing "R" gives a DOC_PAGA_INTEGRAL root with no children; every other
        /// type, including the default empty string, gives DOC_RECEITA with one empty DOC_MASTER
        /// child.
        /// </summary>
        public static XDocument CreateDocReceita(string tokenId, string type = "")
        {
            if(type.Contains("R")) {
                var newDoc = new XDocument(
                        new XElement("DOC_PAGA_INTEGRAL", new XAttribute("tokenid", tokenId))
                );

                return newDoc;
            } else {
                var newDoc = new XDocument(
                        new XElement("DOC_RECEITA", new XAttribute("tokenid", tokenId),
                                new XElement("DOC_MASTER")
                        )
                );

                return newDoc;
            }
        }

        /// <summary>
        /// Appends the full-payment fields to the DOC_PAGA_INTEGRAL element, so it needs a document
        /// created by CreateDocReceita with an "R" type; the element order in the request follows
        /// the Add calls.
        /// </summary>
        private static void CreateDocPayment(LorririaErpDocReceita doc, XDocument inputDoc) {
            #region Input Document

            var newDoc = inputDoc.Descendants("DOC_PAGA_INTEGRAL")?.FirstOrDefault();

            var element_iddoc = new XElement("IDDOC", doc.IdDoc);
            newDoc.Add(element_iddoc);

            // IDPOSTO and IDENTREC are taken from Aditional1 and Aditional2 of the document.
            var element_idposto = new XElement("IDPOSTO", doc.Aditional1);
            newDoc.Add(element_idposto);

            var element_idEntRec = new XElement("IDENTREC", doc.Aditional2);
            newDoc.Add(element_idEntRec);

            // PLATAFORMA and PDF are fixed values, not taken from doc.
            var element_platform = new XElement("PLATAFORMA", "eSport");
            newDoc.Add(element_platform);

            var element_user = new XElement("USER", doc.Operador);
            newDoc.Add(element_user);

            // Payment date and time come from the local clock when the request is built, written
            // with the dd/MM/yyyy and HH:mm:ss patterns.
            var element_datapag = new XElement("DATAPAG", DateTime.Now.ToString("dd/MM/yyyy"));
            newDoc.Add(element_datapag);

            var element_horapag = new XElement("HORAPAG", DateTime.Now.ToString("HH:mm:ss"));
            newDoc.Add(element_horapag);

            var element_idtppag = new XElement("IDTPPAG", doc.IdTPag);
            newDoc.Add(element_idtppag);

            var element_pdf = new XElement("PDF", "0");
            newDoc.Add(element_pdf);
            #endregion
        }

        private static XElement CreateDocEntity()
        {
            return new XElement("DOC_ENTIDADE");
        }

        /// <summary>
        /// All three entity elements are always written; a null TpActividade gives an empty
        /// TPACTIVIDADE element, since XElement ignores null content.
        /// </summary>
        public static XElement CreateDocEntity(LorririaErpDocReceita doc)
        {
            var docEntity = new XElement("DOC_ENTIDADE",
                                          new XElement("IDENTIDADE", doc.Identidade),
                                          new XElement("IDMORADA", doc.IdMorada),
                                          new XElement("TPACTIVIDADE", doc.TpActividade));

            return docEntity;
        }

        /// <summary>
        /// Builds the same entity block from separate values instead of a LorririaErpDocReceita.
        /// </summary>
        public static XElement CreateDocEntityEmission(int identidade, int idmorada, string tpactividade)
        {
            var docEntity = new XElement("DOC_ENTIDADE",
                                          new XElement("IDENTIDADE", identidade),
                                          new XElement("IDMORADA", idmorada),
                                          new XElement("TPACTIVIDADE", tpactividade));

            return docEntity;
        }

        /// <summary>
        /// Each payment reference entity is added only when its value is non-blank; with none set,
        /// an empty DOC_REFPAG element is still returned and still added to the request by
        /// CreateInputParam.
        /// </summary>
        public static XElement CreateRefPags(LorririaErpDocReceita doc)
        {
            var docRefPag = new XElement("DOC_REFPAG");

            if (!string.IsNullOrWhiteSpace(doc.EntMB))
            {
                docRefPag.Add(new XElement("ENTMB", doc.EntMB));
            }

            if (!string.IsNullOrWhiteSpace(doc.EntCTT))
            {
                docRefPag.Add(new XElement("ENTCTT", doc.EntCTT));
            }

            if (!string.IsNullOrWhiteSpace(doc.EntBanc))
            {
                docRefPag.Add(new XElement("ENTBANC", doc.EntBanc));
            }

            return docRefPag;
        }

        /// <summary>
        /// Returns an empty DOC_DETAIL element; the overloads below return the same element filled
        /// with sorted lines.
        /// </summary>
        public static XElement CreateDocDetail()
        {
            return new XElement("DOC_DETAIL");
        }

        /// <summary>
        /// Converts each line with CreateDocLine and hands the result to the XElement overload,
        /// which sorts them.
        /// </summary>
        public static XElement CreateDocDetail(List<LorririaErpDocReceitaLine> details)
        {
            var lines = new List<XElement>();
            foreach (var line in details)
            {
                var newLine = CreateDocLine(line);
                lines.Add(newLine);
            }

            return CreateDocDetail(lines);
        }

        public static XElement CreateDocDetail(List<XElement> details)
        {
            // Sorting compares ORDEM values as strings, not numbers, so orders 1, 2 and 10 come
            // out as 1, 10, 2; a line without ORDEM has a null key and sorts first, and OrderBy is
            // stable, so equal keys keep their input order.
            details = details.OrderBy(m => m.Descendants("ORDEM")?.FirstOrDefault()?.Value).ToList();
            var docDetail = new XElement("DOC_DETAIL");

            docDetail.Add(details);
            return docDetail;
        }

        /// <summary>
        /// Builds a line with only ORDEM, DESCRICAO and SOMAVALOR, the same shape CreateDocLine
        /// produces when SomaValor is 0 or less.
        /// </summary>
        public static XElement CreateDocLineInfo(int ordem, string descricao, int somavalor)
        {
            var docLine = new XElement("DOC_LINE",
                                        new XElement("ORDEM", ordem),
                                        new XElement("DESCRICAO", descricao),
                                        new XElement("SOMAVALOR", somavalor));

            return docLine;
        }

        /// <summary>
        /// ORDEM, DESCRICAO and SOMAVALOR are always written. The other elements are written only
        /// when SomaValor is above 0, and each one only when set, meaning ids above 0 and non-null
        /// decimals; for example SomaValor 1, IdArtigo 0 and Quantidade 2 gives QUANTIDADE but no
        /// IDARTIGO.
        /// </summary>
        public static XElement CreateDocLine(LorririaErpDocReceitaLine line)
        {
            var docLine = new XElement("DOC_LINE",
                          new XElement("ORDEM", line.Ordem),
                          new XElement("DESCRICAO", line.Descricao),
                          new XElement("SOMAVALOR", line.SomaValor));

            if (line.SomaValor > 0)
            {
                if (line.IdArtigo > 0)
                {
                    docLine.Add(new XElement("IDARTIGO", line.IdArtigo));
                }

                if (line.IdProduto > 0)
                {
                    docLine.Add(new XElement("IDPRODUTO", line.IdProduto));
                }

                if (line.Quantidade != null)
                {
                    // The "#.##" format keeps at most two decimals, drops trailing zeros and uses
                    // the current culture's separator: 2.50 gives "2.5", 0.5 gives ".5" and 0
                    // gives an empty string.
                    docLine.Add(new XElement("QUANTIDADE", line.Quantidade.Value.ToString("#.##")));
                }

                if (line.ValUnit != null)
                {
                    docLine.Add(new XElement("VALUNIT", line.ValUnit.Value.ToString("#.##")));
                }

                if (line.IdDesc > 0)
                {
                    docLine.Add(new XElement("IDDESC", line.IdDesc));
                }

                if (line.TaxaDesc != null)
                {
                    docLine.Add(new XElement("TAXADESC", line.TaxaDesc.Value.ToString("#.##")));
                }

                if (line.QtdDesc != null)
                {
                    docLine.Add(new XElement("QTDDESC", line.QtdDesc.Value.ToString("#.##")));
                }

                if (line.ValorDesc != null)
                {
                    docLine.Add(new XElement("VALORDESC", line.ValorDesc.Value.ToString("#.##")));
                }

                if (line.Total != null)
                {
                    docLine.Add(new XElement("TOTAL", line.Total.Value.ToString("#.##")));
                }
            }

            return docLine;
        }

        /// <summary>
        /// Same element rules as CreateDocLine, except that the optional elements are not gated on
        /// somavalor: each is added whenever its id is above 0 or its decimal is non-null.
        /// </summary>
        public static XElement CreateDocLineValue(int ordem, int idartigo, int idproduto, string descricao,
                                                  decimal? quantidade, decimal? valunit, int iddesc, decimal? taxadesc,
                                                  decimal? qtddesc, decimal? valordesc, int somavalor, decimal? total)
        {
            var docLine = new XElement("DOC_LINE",
                                        new XElement("ORDEM", ordem),
                                        new XElement("DESCRICAO", descricao),
                                        new XElement("SOMAVALOR", somavalor));

            if (idartigo > 0)
            {
                docLine.Add(new XElement("IDARTIGO", idartigo));
            }

            if (idproduto > 0)
            {
                docLine.Add(new XElement("IDPRODUTO", idproduto));
            }

            if (quantidade != null)
            {
                docLine.Add(new XElement("QUANTIDADE", quantidade.Value.ToString("#.##")));
            }

            if (valunit != null)
            {
                docLine.Add(new XElement("VALUNIT", valunit.Value.ToString("#.##")));
            }

            if (iddesc > 0)
            {
                docLine.Add(new XElement("IDDESC", iddesc));
            }

            if (taxadesc != null)
            {
                docLine.Add(new XElement("TAXADESC", taxadesc.Value.ToString("#.##")));
            }

            if (qtddesc != null)
            {
                docLine.Add(new XElement("QTDDESC", qtddesc.Value.ToString("#.##")));
            }

            if (valordesc != null)
            {
                docLine.Add(new XElement("VALORDESC", valordesc.Value.ToString("#.##")));
            }

            if (total != null)
            {
                docLine.Add(new XElement("TOTAL", total.Value.ToString("#.##")));
            }

            return docLine;
        }

        private static XElement CreateDocHeader()
        {
            return new XElement("DOC_CABECALHO");
        }

        /// <summary>
        /// The eight base header fields are always written, in this order. IDDOCFACT is added only
        /// when TipoEmissao is above 1, so TipoEmissao 1 omits it and 2 includes it; OBSERVACOES
        /// only when non-blank.
        /// </summary>
        public static XElement CreateDocHeader(LorririaErpDocReceita doc)
        {
            var docHeader = new XElement("DOC_CABECALHO",
                                          new XElement("ANODOC", doc.AnoDoc),
                                          new XElement("TIPOEMISSAO", doc.TipoEmissao),
                                          new XElement("ACCAO", doc.Accao),
                                          new XElement("IDTPDOC", doc.IdTpDoc),
                                          new XElement("SERVICO", doc.Servico),
                                          new XElement("DATADOC", doc.DataDoc),
                                          new XElement("DATALIMPAG", doc.DataLimPag),
                                          new XElement("REGIAOFISCAL", doc.RegiaoFiscal));

            if (doc.TipoEmissao > 1)
            {
                docHeader.Add(new XElement("IDDOCFACT", doc.IdDocFact));
            }

            if (!string.IsNullOrWhiteSpace(doc.Observacoes))
            {
                docHeader.Add(new XElement("OBSERVACOES", doc.Observacoes));
            }

            return docHeader;
        }

        /// <summary>
        /// Identifies the existing document by IdDoc and carries the cancellation date, reason id
        /// and reason text; all five elements are always written, whatever their values.
        /// </summary>
        private XElement CreateCancelDocHeader(LorririaErpDocReceita doc)
        {
            var docHeader = new XElement("DOC_CABECALHO",
                                          new XElement("IDDOC", doc.IdDoc),
                                          new XElement("ACCAO", doc.Accao),
                                          new XElement("DATAANUL", doc.DataAnul),
                                          new XElement("IDMOTIVOANUL", doc.IdMotivoAnul),
                                          new XElement("OBSMOTIVOANUL", doc.ObsMotivoAnul));

            return docHeader;
        }

        /// <summary>
        /// Builds the same header as CreateDocHeader from separate values, with the same rules for
        /// IDDOCFACT and OBSERVACOES.
        /// </summary>
        public static XElement
                CreateDocHeaderES(int anodoc, int tipoemissao, string accao, int idtpdoc, string servico, string datadoc, string datalimpag,
                                 string regiaofiscal, string observacoes, int iddocfact)
        {
            var docHeader = new XElement("DOC_CABECALHO",
                                          new XElement("ANODOC", anodoc),
                                          new XElement("TIPOEMISSAO", tipoemissao),
                                          new XElement("ACCAO", accao),
                                          new XElement("IDTPDOC", idtpdoc),
                                          new XElement("SERVICO", servico),
                                          new XElement("DATADOC", datadoc),
                                          new XElement("DATALIMPAG", datalimpag),
                                          new XElement("REGIAOFISCAL", regiaofiscal)
                                          );

            if (tipoemissao > 1)
            {
                docHeader.Add(new XElement("IDDOCFACT", iddocfact));
            }

            if (!string.IsNullOrWhiteSpace(observacoes))
            {
                docHeader.Add(new XElement("OBSERVACOES", observacoes));
            }

            return docHeader;
        }
        #endregion

        #endregion

        #region Privates

        /// <summary>
        /// Copies the document before removing the tokenid attribute from the root, so the document
        /// that is sent keeps its token; a root without the attribute is left as it is.
        /// </summary>
        private static string ToLogEntry(XDocument inputDoc)
        {
            var logDoc = new XDocument(inputDoc);
            logDoc.Root?.Attribute("tokenid")?.Remove();
            return logDoc.ToString();
        }

        /// <summary>
        /// Parses each block independently, giving one entry per block in the order given; an empty
        /// sequence gives an empty list, and since every block is non-null no entry is null.
        /// </summary>
        private List<LorririaErpDocReceita> ParseResponseList(IEnumerable<XElement> blocks)
        {
            var responseList = new List<LorririaErpDocReceita>();

            foreach (var item in blocks)
                responseList.Add(ParseResponse(item));

            return responseList;
        }

        /// <summary>
        /// Maps one reply element onto a new LorririaErpDocReceita, or returns null for a null
        /// element. Every section is optional, while Details and IdDocRels are always non-null
        /// lists. All lookups use Descendants over the whole subtree, so for an element holding
        /// several DOC_MASTER blocks the header, entity and reference data come from the first
        /// block while Details collects the DOC_LINE elements of all of them.
        /// </summary>
        private LorririaErpDocReceita ParseResponse(XElement respElem)
        {
            LorririaErpDocReceita response = null;

            if (respElem != null)
            {
                response = new LorririaErpDocReceita
                {
                    Details = new List<LorririaErpDocReceitaLine>()
                };

                var respHeaderElem = respElem.Descendants("DOC_CABECALHO")?.FirstOrDefault();

                if (respHeaderElem != null)
                {
                    response.IdDoc = Parser.Parse<int>(respHeaderElem.Descendants("IDDOC")?.FirstOrDefault()?.Value);

                    response.SerieDoc = Parser.Parse<int>(respHeaderElem.Descendants("SERIEDOC")?.FirstOrDefault()?.Value);

                    response.NumeroDoc = Parser.Parse<int>(respHeaderElem.Descendants("NUMERODOC")?.FirstOrDefault()?.Value);

                    response.AnoDoc = Parser.Parse<int>(respHeaderElem.Descendants("ANODOC")?.FirstOrDefault()?.Value);

                    response.TipoEmissao = Parser.Parse<int>(respHeaderElem.Descendants("TIPOEMISSAO")?.FirstOrDefault()?.Value);

                    response.Accao = respHeaderElem.Descendants("ACCAO")?.FirstOrDefault()?.Value;

                    response.IdTpDoc = Parser.Parse<int>(respHeaderElem.Descendants("IDTPDOC")?.FirstOrDefault()?.Value);

                    response.Servico = respHeaderElem.Descendants("SERVICO")?.FirstOrDefault()?.Value;

                    response.DataDoc = respHeaderElem.Descendants("DATADOC")?.FirstOrDefault()?.Value;

                    response.DataPag = respHeaderElem.Descendants("DATAPAG")?.FirstOrDefault()?.Value;

                    response.DataLimPag = respHeaderElem.Descendants("DATALIMPAG")?.FirstOrDefault()?.Value;

                    response.RegiaoFiscal = respHeaderElem.Descendants("REGIAOFISCAL")?.FirstOrDefault()?.Value;

                    response.TotalDoc = respHeaderElem.Descendants("TOTALDOC")?.FirstOrDefault()?.Value;

                    response.Observacoes = respHeaderElem.Descendants("OBSERVACOES")?.FirstOrDefault()?.Value;

                    response.Situacao = respHeaderElem.Descendants("SITUACAO")?.FirstOrDefault()?.Value;

                    response.Hash = respHeaderElem.Descendants("HASH")?.FirstOrDefault()?.Value;

                    response.Certificado = respHeaderElem.Descendants("CERTIFICADO")?.FirstOrDefault()?.Value;

                    // The null-conditional chain gives null when ATCUD is missing; otherwise only
                    // the text before the first hyphen is kept, so "X-Y" becomes "X" and a value
                    // without a hyphen is kept whole.
                    response.ATCUD = respHeaderElem.Descendants("ATCUD")?.FirstOrDefault()?.Value.Split('-')[0]
;

                    response.QRCode = respHeaderElem.Descendants("QRCODE")?.FirstOrDefault()?.Value;

                    response.IdentificacaoDocumento = respHeaderElem.Descendants("IDENTIFICACAODOCUMENTO")?.FirstOrDefault()?.Value;

                    // TryParse is used here instead of Parser.Parse, so VersaoChavePrivada is set
                    // only when the text is a valid integer and otherwise keeps its previous
                    // value.
                    if (int.TryParse(respHeaderElem.Descendants("VERSAOCHAVEPRIVADA")?.FirstOrDefault()?.Value, out var numero))
                        response.VersaoChavePrivada = numero;
                }

                // Cancelamento
                if (respHeaderElem != null)
                {
                    // Cancellation fields come from the same header element, so they are filled
                    // only when DOC_CABECALHO exists.
                    response.DataAnul = respHeaderElem.Descendants("DATAANUL")?.FirstOrDefault()?.Value;

                    response.IdMotivoAnul = Parser.Parse<int>(respHeaderElem.Descendants("IDMOTIVOANUL")?.FirstOrDefault()?.Value);

                    response.ObsMotivoAnul = respHeaderElem.Descendants("OBSMOTIVOANUL")?.FirstOrDefault()?.Value;
                }

                // Entidade
                var respEntityElem = respElem.Descendants("DOC_ENTIDADE")?.FirstOrDefault();

                if (respEntityElem != null)
                {
                    // Country, VAT number and name are read only from replies; the entity block
                    // written by CreateDocEntity does not include them.
                    response.Identidade = Parser.Parse<int>(respEntityElem.Descendants("IDENTIDADE")?.FirstOrDefault()?.Value);
                    response.IdMorada = Parser.Parse<int>(respEntityElem.Descendants("IDMORADA")?.FirstOrDefault()?.Value);
                    response.TpActividade = respEntityElem.Descendants("TPACTIVIDADE")?.FirstOrDefault()?.Value;
                    response.EntityCountry = respEntityElem.Descendants("CODPAISISO3166")?.FirstOrDefault()?.Value;
                    response.EntityVatNo = respEntityElem.Descendants("NIF")?.FirstOrDefault()?.Value;
                    response.EntityName = respEntityElem.Descendants("NOME")?.FirstOrDefault()?.Value;
                }

                // The billing address is read from its own DOC_MORADAFACT block, outside
                // DOC_ENTIDADE.
                var respEntityMoradaElem = respElem.Descendants("DOC_MORADAFACT")?.FirstOrDefault();

                if (respEntityMoradaElem != null)
                {
                    response.EntityAddress = respEntityMoradaElem.Descendants("MORADAFACT")?.FirstOrDefault()?.Value;
                    response.EntityZipCode = respEntityMoradaElem.Descendants("CODIGOPOSTALFACT")?.FirstOrDefault()?.Value;
                    response.EntityLocality = respEntityMoradaElem.Descendants("LOCALIDADEFACT")?.FirstOrDefault()?.Value;
                }

                // Referências Multibanco, CTT ou outras
                var respRefPagElem = respElem.Descendants("DOC_REFPAG")?.FirstOrDefault();

                // The null-conditional chain means a reply without DOC_REFPAG leaves all six
                // reference properties null instead of failing.
                response.EntMB = respRefPagElem?.Descendants("ENTMB")?.FirstOrDefault()?.Value;
                response.RefMB = respRefPagElem?.Descendants("REFMB")?.FirstOrDefault()?.Value;
                response.EntCTT = respRefPagElem?.Descendants("ENTCTT")?.FirstOrDefault()?.Value;
                response.RefOptCTT = respRefPagElem?.Descendants("REFOPTCTT")?.FirstOrDefault()?.Value;
                response.EntBanc = respRefPagElem?.Descendants("ENTBANC")?.FirstOrDefault()?.Value;
                response.RefBanc = respRefPagElem?.Descendants("REFBANC")?.FirstOrDefault()?.Value;

                // Linhas
                foreach (var item in respElem.Descendants("DOC_LINE").ToList())
                    response.Details.Add(ParseLine(item));

                // Pagamentos
                var respPaymentsElem = respElem.Descendants("DOC_PAGAMENTOS")?.FirstOrDefault();

                // PaymentList stays null when the reply has no DOC_PAGAMENTOS and is not a payment
                // reply; PostPayment checks for that null before looking at MsgErr.
                if (respPaymentsElem != null)
                {
                    response.PaymentList = new List<IReceipt>();

                    foreach (var item in respPaymentsElem.Descendants("DOC_PAGAMENTO").ToList())
                    {
                        IReceipt newPayment = new LorririaDocReceitaPayment
                        {
                            IdReceipt = Parser.Parse<int>(item.Descendants("IDPAGAMENTO")?.FirstOrDefault()?.Value),
                            IdInvoice = Parser.Parse<int>(item.Descendants("IDDOC")?.FirstOrDefault()?.Value),
                            DataPag = item.Descendants("DATAPAG")?.FirstOrDefault()?.Value,
                            ValorPago = Parser.Parse<decimal?>(item.Descendants("VALORPAGO")?.FirstOrDefault()?.Value),

                            DesigMeioPag = item.Descendants("DESIGMEIOPAG")?.FirstOrDefault()?.Value,
                            IdBanco = item.Descendants("IDBANCO")?.FirstOrDefault()?.Value,
                            DesigBanco = item.Descendants("DESIGBANCO")?.FirstOrDefault()?.Value,
                            NumCheque = item.Descendants("NUMCHEQUE")?.FirstOrDefault()?.Value,
                            DtCheque = item.Descendants("DTCHEQUE")?.FirstOrDefault()?.Value,

                            AnoGuia = Parser.Parse<int>(item.Descendants("ANOGUIA")?.FirstOrDefault()?.Value),
                            IdGuia = Parser.Parse<int>(item.Descendants("IDGUIA")?.FirstOrDefault()?.Value),
                            ServEmiGuia = item.Descendants("SERVEMIGUIA")?.FirstOrDefault()?.Value,
                            NumGuia = Parser.Parse<int>(item.Descendants("NUMGUIA")?.FirstOrDefault()?.Value),
                        };

                        // If MEIOPAG is not a key in PaymentMeans, TryGetValue leaves meioPagCode
                        // at zero and the payment falls back to MeioPagamento.Outro; a key that
                        // maps to zero falls back the same way.
                        var erpMeioPag = Parser.Parse<int>(item.Descendants("MEIOPAG")?.FirstOrDefault()?.Value);
                        PaymentMeans.TryGetValue(erpMeioPag, out var meioPagCode);

                        newPayment.MeioPag = meioPagCode != 0 ? (MeioPagamento)(short)meioPagCode : MeioPagamento.Outro;

                        // Payment and penalty lines are searched among all descendants of this
                        // DOC_PAGAMENTO, and each receipt gets its own non-null lists even when it
                        // has none.
                        newPayment.PaymentLines = new List<IPaymentLine>();
                        foreach (var payline in item.Descendants("LINHA_PAG").ToList())
                            newPayment.PaymentLines.Add(ParsePaymentLine(payline));

                        newPayment.PenaltyLines = new List<IPenaltyLine>();
                        foreach (var penaltyline in item.Descendants("PENALIZA_PAG").ToList())
                            newPayment.PenaltyLines.Add(ParsePenaltyLine(penaltyline));

                        response.PaymentList.Add(newPayment);
                    }
                }

                // A full-payment reply has its fields directly under the DOC_PAGA_INTEGRAL_RET
                // root. This branch replaces any PaymentList built above with a list holding one
                // receipt built from those direct children; unknown child names are ignored, and a
                // repeated name keeps the last value.
                if (respElem.Name.LocalName.Equals(PAYMENT)) {
                    response.PaymentList = new List<IReceipt>();
                    IReceipt newPayment = new LorririaDocReceitaPayment();
                    foreach (var elem in respElem.Elements()) {
                        switch (elem.Name.LocalName) {
                            // The payment id is copied into three places: the document id, the
                            // receipt id and the invoice id all get the same value.
                            case "IDPAGAMENTO":
                                response.IdDoc = Parser.Parse<int>(elem?.Value);
                                newPayment.IdReceipt = Parser.Parse<int>(elem?.Value);
                                newPayment.IdInvoice = Parser.Parse<int>(elem?.Value);
                                break;

                            case "DATAPAG":
                                newPayment.DataPag = elem?.Value;
                                break;

                            // VALOR is kept as text in TotalDoc and parsed as a decimal into
                            // ValorPago.
                            case "VALOR":
                                response.TotalDoc = elem?.Value;
                                newPayment.ValorPago = Parser.Parse<decimal?>(elem?.Value);
                                break;

                            case "DESIGTPPAG":
                                newPayment.DesigMeioPag = elem?.Value;
                                break;

                            case "IDBANCO":
                                newPayment.IdBanco = elem?.Value;
                                break;

                            case "DESIGBANCO":
                                newPayment.DesigBanco = elem?.Value;
                                break;

                            case "NUMCHEQUE":
                                newPayment.NumCheque = elem?.Value;
                                break;

                            case "DATACHEQUE":
                                newPayment.DtCheque = elem?.Value;
                                break;

                            // ANOGUIA also becomes the document year of the response.
                            case "ANOGUIA":
                                response.AnoDoc = Parser.Parse<int>(elem?.Value);

                                newPayment.AnoGuia = Parser.Parse<int>(elem?.Value);
                                break;

                            case "IDGUIA":
                                newPayment.IdGuia = Parser.Parse<int>(elem?.Value);
                                break;

                            case "NUMGUIA":
                                newPayment.NumGuia = Parser.Parse<int>(elem?.Value);
                                break;

                            // PostPayment checks MsgErr on this parsed receipt after parsing.
                            case "MSGERR":
                                newPayment.MsgErr = elem?.Value;
                                break;
                        }
                    }

                    response.PaymentList.Add(newPayment);
                }

                // IdDocRels is always a list, empty when the reply has no DOC_RELS block.
                response.IdDocRels = new List<int>();
                var respRelDocElem = respElem.Descendants("DOC_RELS")?.FirstOrDefault();

                if (respRelDocElem != null)
                {
                    foreach (var item in respRelDocElem.Descendants("DOC_REL").ToList())
                        response.IdDocRels.Add(Parser.Parse<int>(item.Descendants("IDDOCREL")?.FirstOrDefault()?.Value));
                }
            }

            return response;
        }

        /// <summary>
        /// Reads one DOC_LINE back into a line object, using the same element names CreateDocLine
        /// writes plus IDLINHA, which CreateDocLine does not write.
        /// </summary>
        private LorririaErpDocReceitaLine ParseLine(XElement elem)
        {
            var line = new LorririaErpDocReceitaLine
            {
                IdLinha = Parser.Parse<int>(elem.Descendants("IDLINHA")?.FirstOrDefault()?.Value),

                Ordem = Parser.Parse<int>(elem.Descendants("ORDEM")?.FirstOrDefault()?.Value),

                IdArtigo = Parser.Parse<int>(elem.Descendants("IDARTIGO")?.FirstOrDefault()?.Value),
                IdProduto = Parser.Parse<int>(elem.Descendants("IDPRODUTO")?.FirstOrDefault()?.Value),

                Descricao = elem.Descendants("DESCRICAO")?.FirstOrDefault()?.Value,

                Quantidade = Parser.Parse<decimal?>(elem.Descendants("QUANTIDADE")?.FirstOrDefault()?.Value),
                ValUnit = Parser.Parse<decimal?>(elem.Descendants("VALUNIT")?.FirstOrDefault()?.Value),

                IdDesc = Parser.Parse<int>(elem.Descendants("IDDESC")?.FirstOrDefault()?.Value),
                TaxaDesc = Parser.Parse<decimal?>(elem.Descendants("TAXADESC")?.FirstOrDefault()?.Value),
                QtdDesc = Parser.Parse<decimal?>(elem.Descendants("QTDDESC")?.FirstOrDefault()?.Value),
                ValorDesc = Parser.Parse<decimal?>(elem.Descendants("VALORDESC")?.FirstOrDefault()?.Value),

                SomaValor = Parser.Parse<int>(elem.Descendants("SOMAVALOR")?.FirstOrDefault()?.Value),

                Total = Parser.Parse<decimal?>(elem.Descendants("TOTAL")?.FirstOrDefault()?.Value)
            };

            return line;
        }

        /// <summary>
        /// Reads the line id, the originating document id and the amount paid from one LINHA_PAG
        /// element.
        /// </summary>
        private IPaymentLine ParsePaymentLine(XElement elem)
        {
            IPaymentLine line = new LorririaErpDocReceitaLinePayment();

            line.IdLinha = Parser.Parse<int>(elem.Descendants("IDLINHA")?.FirstOrDefault()?.Value);

            line.IdDocOri = Parser.Parse<int>(elem.Descendants("IDDOCORI")?.FirstOrDefault()?.Value);

            line.ValorPago = Parser.Parse<decimal?>(elem.Descendants("VALORPAGO")?.FirstOrDefault()?.Value);

            return line;
        }

        /// <summary>
        /// Reads one PENALIZA_PAG element: interest type, start and end dates kept as text, then
        /// the rate, number of days and interest amount.
        /// </summary>
        private IPenaltyLine ParsePenaltyLine(XElement elem)
        {
            IPenaltyLine line = new LorririaErpDocReceitaPenalty();

            line.TpJuros = elem.Descendants("TPJUROS")?.FirstOrDefault()?.Value;

            line.DtIniJuros = elem.Descendants("DTINIJUROS")?.FirstOrDefault()?.Value;

            line.DtFimJuros = elem.Descendants("DTFIMJUROS")?.FirstOrDefault()?.Value;

            line.TaxaDeJuro = Parser.Parse<decimal?>(elem.Descendants("TAXADEJURO")?.FirstOrDefault()?.Value);

            line.NumDias = Parser.Parse<int>(elem.Descendants("NUMDIAS")?.FirstOrDefault()?.Value);

            line.ValorJuros = Parser.Parse<decimal?>(elem.Descendants("VALORJUROS")?.FirstOrDefault()?.Value);

            return line;
        }

        #endregion
    }
}
