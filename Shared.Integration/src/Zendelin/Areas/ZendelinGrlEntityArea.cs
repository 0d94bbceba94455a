/*
 * Queries the ZENDELIN service for GRLENT entity records and maps the reply into ZendelinGrlEntity
 * objects. Get and List follow the same path. Each picks one search criterion and builds a request
 * document with CreateEntityAreaConsult. It wraps that document in a SOAP envelope carrying the
 * session id and sends it through ZendelinWSConnectionAdapter. The reply carries a second XML
 * document as text inside ef_consultaReturn; an ERRO element there becomes an exception, otherwise
 * GRLENT elements are mapped by ParseGrlEntityResult, Get keeping the first and List keeping all.
 * When all three criteria are blank, neither method contacts the service and both return null.
 */
using Shared.Integration.Zendelin.Adapters;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Data;
using Shared.Integration.Zendelin.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Shared.Integration.Zendelin.Areas
{
    /// <summary>
    /// Keeps no instance state between calls; each request builds its own envelope, request
    /// document and adapter, so Get and List calls are independent of each other.
    /// </summary>
    public class ZendelinGrlEntityArea : ZendelinGrlBaseArea
    {
        /// <summary>
        /// Gets an entity data from ZENDELIN
        /// </summary>
        /// <param name="numfEnti"></param>
        /// <param name="numContrib"></param>
        /// <param name="numCc"></param>
        /// <param name="sessionId"></param>
        /// <param name="tokenId"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public ZendelinGrlEntity Get(string numfEnti, string numContrib, string numCc, string sessionId, string tokenId)
        {
            // Stays null when every criterion is blank, and also when the reply holds no GRLENT
            // element.
            ZendelinGrlEntity result = null;

            var oper = string.Empty;

            var soapEnvelopeDoc = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();

            XDocument innerBlockDoc = null;
            // Criteria are checked in a fixed priority: numfEnti, then numContrib, then numCc, and
            // only the first non-blank one filters the query. For example, numfEnti = " " with
            // numContrib = "123" searches by NUMCONTRIB with value 123, and numCc is ignored.
            if (!string.IsNullOrWhiteSpace(numfEnti))
            {
                // The operator text is whatever GrlOperators maps the key Equals to; it is written
                // verbatim into the filter's oper attribute.
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                innerBlockDoc = CreateEntityAreaConsult(EntMarkers.NUMFENTI, oper, numfEnti, tokenId, npag: 1);
            }
            else if (!string.IsNullOrWhiteSpace(numContrib))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                innerBlockDoc = CreateEntityAreaConsult(EntMarkers.NUMCONTRIB, oper, numContrib, tokenId, npag: 1);
            }
            else if (!string.IsNullOrWhiteSpace(numCc))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                innerBlockDoc = CreateEntityAreaConsult(EntMarkers.CCNUMCC, oper, numCc, tokenId, npag: 1);
            }

            // A null block means all three criteria were blank, so nothing is sent and null is
            // returned.
            if (innerBlockDoc != null)
            {
                // The request document is serialized to text and inserted as the consult block.
                // The session id goes to the envelope, while the token id already sits in the
                // block's tokenid attribute.
                ZendelinSoapEnvelopeManager.AddConsultBlock(soapEnvelopeDoc, sessionId, innerBlockDoc.ToString());

                var response = string.Empty;
                // The adapter is disposed as soon as the reply string is read, so the connection
                // is released before any parsing or error handling runs.
                using (var zendelinWSConnectionMngr = new ZendelinWSConnectionAdapter(null))
                {
                    zendelinWSConnectionMngr.InsertSoapEnvelopeIntoWebRequest(soapEnvelopeDoc);
                    response = zendelinWSConnectionMngr.SubmitSoapRequest();
                }

                // The reply is parsed in two stages: first as the SOAP document, then the text
                // value of the first ef_consultaReturn element is parsed again as its own XML
                // document, since the result arrives as escaped XML inside that element.
                var xDoc = XDocument.Parse(response);

                var xResult = xDoc.Descendants("ef_consultaReturn").FirstOrDefault();
                var results = XElement.Parse(xResult.Value);

                // DescendantsAndSelf also matches when the inner document's root element is itself
                // ERRO; only the first ERRO found is reported.
                var errNode = results?.DescendantsAndSelf("ERRO").FirstOrDefault();
                if (errNode != null)
                {
                    // The service's codigo attribute and the element text go both into the message
                    // and into Exception.Data under CODE and MSG, letting callers read the code
                    // without parsing the message.
                    var errorCode = errNode.Attribute("codigo").Value;
                    throw new Exception("Código de erro: " + errorCode + " Mensagem: " + errNode.Value)
                    {
                        Data = { { "CODE", errorCode }, { "MSG", errNode.Value } }
                    };
                }

                // GRLENT blocks are searched at any depth of the inner document; Get maps only the
                // first, so any further matches are dropped.
                var innerBlocksList = results?.Descendants(GrlAreas.GRLENT.ToString()).ToList();
                result = ParseGrlEntityResult(innerBlocksList?.FirstOrDefault());
            }

            return result;
        }

        /// <summary>
        /// Get a list of entities from ZENDELIN
        /// </summary>
        /// <param name="numfEnti"></param>
        /// <param name="numContrib"></param>
        /// <param name="numCc"></param>
        /// <param name="sessionId"></param>
        /// <param name="tokenId"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public IEnumerable<ZendelinGrlEntity> List(string numfEnti, string numContrib, string numCc, string sessionId, string tokenId)
        {
            // Null when no criterion was given; an empty list when the service answered without
            // any GRLENT block.
            List<ZendelinGrlEntity> result = null;

            var oper = string.Empty;

            var soapEnvelopeDoc = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();

            XDocument innerBlockDoc = null;
            // Same criterion priority as Get: numfEnti, then numContrib, then numCc, using the
            // first non-blank one only.
            if (!string.IsNullOrWhiteSpace(numfEnti))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                innerBlockDoc = CreateEntityAreaConsult(EntMarkers.NUMFENTI, oper, numfEnti, tokenId, npag: 1);
            }
            else if (!string.IsNullOrWhiteSpace(numContrib))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                innerBlockDoc = CreateEntityAreaConsult(EntMarkers.NUMCONTRIB, oper, numContrib, tokenId, npag: 1);
            }
            else if (!string.IsNullOrWhiteSpace(numCc))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                innerBlockDoc = CreateEntityAreaConsult(EntMarkers.CCNUMCC, oper, numCc, tokenId, npag: 1);
            }

            if (innerBlockDoc != null)
            {
                // Session id goes to the envelope and token id travels inside the block, exactly
                // as in Get.
                ZendelinSoapEnvelopeManager.AddConsultBlock(soapEnvelopeDoc, sessionId, innerBlockDoc.ToString());

                var response = string.Empty;
                // Disposing the adapter before parsing means a malformed reply or an ERRO
                // exception never leaves the connection open.
                using (var zendelinWSConnectionMngr = new ZendelinWSConnectionAdapter(null))
                {
                    zendelinWSConnectionMngr.InsertSoapEnvelopeIntoWebRequest(soapEnvelopeDoc);
                    response = zendelinWSConnectionMngr.SubmitSoapRequest();
                }

                // Same two-stage unwrap and ERRO check as Get; only the final mapping step
                // differs.
                var xDoc = XDocument.Parse(response);

                var xResult = xDoc.Descendants("ef_consultaReturn").FirstOrDefault();
                var results = XElement.Parse(xResult.Value);

                var errNode = results?.DescendantsAndSelf("ERRO").FirstOrDefault();
                if (errNode != null)
                {
                    var errorCode = errNode.Attribute("codigo").Value;
                    throw new Exception("Código de erro: " + errorCode + " Mensagem: " + errNode.Value)
                    {
                        Data = { { "CODE", errorCode }, { "MSG", errNode.Value } }
                    };
                }

                // Every GRLENT element is kept and mapped, in document order.
                var innerBlocksList = results?.Descendants(GrlAreas.GRLENT.ToString()).ToList();
                result = ParseGrlEntityResults(innerBlocksList);
            }

            return result;
        }

        /// <summary>
        /// Returns a new list for every call, never null: a null or empty input yields an empty
        /// list. Each input element is non-null, so each produces a non-null entity.
        /// </summary>
        private List<ZendelinGrlEntity> ParseGrlEntityResults(List<XElement> innerBlockList)
        {
            var result = new List<ZendelinGrlEntity>();

            if(innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (var innerBlock in innerBlockList)
                {
                    result.Add(ParseGrlEntityResult(innerBlock));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one entity from a GRLENT block by taking, for each field name, the first element
        /// with that name anywhere under the block. Returns null only when the block itself is
        /// null. The 24 names read here are the same 24 that CreateEntityAreaConsult requests.
        /// </summary>
        private ZendelinGrlEntity ParseGrlEntityResult(XElement innerBlock)
        {
            ZendelinGrlEntity result = null;

            if(innerBlock != null)
            {
                result = new ZendelinGrlEntity();

                var grlNumfEnti = innerBlock.Descendants(GrlEntMarkers.GRLNUMFENTI.ToString()).FirstOrDefault();
                if (grlNumfEnti != null)
                {
                    // Numeric fields use int.TryParse and fall back to 0 on text that is not an
                    // integer, so "0042" gives 42 while "", "12A" or an overflowing "9999999999"
                    // all give 0.
                    int intResult = 0;
                    int.TryParse(grlNumfEnti.Value, out intResult);
                    result.GrlNumFEnti = intResult;
                }

                // Fields mapped inside an if block are left untouched when their element is
                // missing, whereas the ?.Value assignments further down set the property to null
                // in that case.
                var grlTipoEnti = innerBlock.Descendants(GrlEntMarkers.GRLTPENTI.ToString()).FirstOrDefault();
                if (grlTipoEnti != null)
                {
                    result.GrlTpEnti = grlTipoEnti.Value;
                }

                var grlNomeFEnti = innerBlock.Descendants(GrlEntMarkers.GRLNOMEFENTI.ToString()).FirstOrDefault();
                if (grlNomeFEnti != null)
                {
                    result.GrlNomeFEnti = grlNomeFEnti.Value;
                }

                var grlDtNasc = innerBlock.Descendants(GrlEntMarkers.GRLDTNASC.ToString()).FirstOrDefault();
                if (grlDtNasc != null)
                {
                    // The date is copied as raw text, with no parsing or format check.
                    result.GrlDtNasc = grlDtNasc.Value;
                }

                var grlSexo = innerBlock.Descendants(GrlEntMarkers.GRLSEXO.ToString()).FirstOrDefault();
                if (grlSexo != null)
                {
                    result.GrlSexo = grlSexo.Value;
                }

                var grlCodCnaci = innerBlock.Descendants(GrlEntMarkers.GRLCODCNACI.ToString()).FirstOrDefault();
                if (grlCodCnaci != null)
                {
                    result.GrlCodCNaci = grlCodCnaci.Value;
                }

                var grlNumContrib = innerBlock.Descendants(GrlEntMarkers.GRLNUMCONTRIB.ToString()).FirstOrDefault();
                // ?.Value yields null for a missing element and an empty string for a present but
                // empty one.
                result.GrlNumContrib = grlNumContrib?.Value;

                var grlTelefone = innerBlock.Descendants(GrlEntMarkers.GRLTELEFONE.ToString()).FirstOrDefault();
                result.GrlTelefone = grlTelefone?.Value;

                var grlEmail = innerBlock.Descendants(GrlEntMarkers.GRLEMAIL.ToString()).FirstOrDefault();
                result.GrlEmail = grlEmail?.Value;

                // GRLNUMMORA, GRLTPMORAD, GRLCODTPIDENT, GRLSONUMERORESID and GRLNUMPOST use the
                // same TryParse rule as GRLNUMFENTI, so a stored 0 cannot be told apart from
                // unparseable text.
                var grlNumMora = innerBlock.Descendants(GrlEntMarkers.GRLNUMMORA.ToString()).FirstOrDefault();
                if (grlNumMora != null)
                {
                    int intResult = 0;
                    int.TryParse(grlNumMora.Value, out intResult);
                    result.GrlNumMora = intResult;
                }

                var grlTpMorad = innerBlock.Descendants(GrlEntMarkers.GRLTPMORAD.ToString()).FirstOrDefault();
                if (grlTpMorad != null)
                {
                    int intResult = 0;
                    int.TryParse(grlTpMorad.Value, out intResult);
                    result.GrlTpMorad = intResult;
                }

                var grlCodTpIdent = innerBlock.Descendants(GrlEntMarkers.GRLCODTPIDENT.ToString()).FirstOrDefault();
                if (grlCodTpIdent != null)
                {
                    int intResult = 0;
                    int.TryParse(grlCodTpIdent.Value, out intResult);
                    result.GrlCodTpIdent = intResult;
                }

                var grlNumIdent = innerBlock.Descendants(GrlEntMarkers.GRLNUMIDENT.ToString()).FirstOrDefault();
                result.GrlNumIdent = grlNumIdent?.Value;

                // The residence address parts (street, postal code and designation, and the FREG
                // and CONC codes and designations) are all kept as strings, so leading zeros in
                // codes survive.
                var grlDesigRuaResid = innerBlock.Descendants(GrlEntMarkers.GRLDESIGRUARESID.ToString()).FirstOrDefault();
                result.GrlDesigRuaResid = grlDesigRuaResid?.Value;

                var grlSoNumeroResid = innerBlock.Descendants(GrlEntMarkers.GRLSONUMERORESID.ToString()).FirstOrDefault();
                if (grlSoNumeroResid != null)
                {
                    int intResult = 0;
                    int.TryParse(grlSoNumeroResid.Value, out intResult);
                    result.GrlSoNumeroResid = intResult;
                }

                var grlNumPost = innerBlock.Descendants(GrlEntMarkers.GRLNUMPOST.ToString()).FirstOrDefault();
                if (grlNumPost != null)
                {
                    int intResult = 0;
                    int.TryParse(grlNumPost.Value, out intResult);
                    result.GrlNumPost = intResult;
                }

                var grlCodPostResid = innerBlock.Descendants(GrlEntMarkers.GRLCODPOSTRESID.ToString()).FirstOrDefault();
                result.GrlCodPostResid = grlCodPostResid?.Value;

                var grlDesigPostResid = innerBlock.Descendants(GrlEntMarkers.GRLDESIGPOSTRESID.ToString()).FirstOrDefault();
                result.GrlDesigPostResid = grlDesigPostResid?.Value;

                var grlCodFregResid = innerBlock.Descendants(GrlEntMarkers.GRLCODFREGRESID.ToString()).FirstOrDefault();
                result.GrlCodFregResid = grlCodFregResid?.Value;

                var grlDesigFregResid = innerBlock.Descendants(GrlEntMarkers.GRLDESIGFREGRESID.ToString()).FirstOrDefault();
                result.GrlDesigFregResid = grlDesigFregResid?.Value;

                var grlCodConcResid = innerBlock.Descendants(GrlEntMarkers.GRLCODCONCRESID.ToString()).FirstOrDefault();
                result.GrlCodConcResid = grlCodConcResid?.Value;

                var grlDesigConcResid = innerBlock.Descendants(GrlEntMarkers.GRLDESIGCONCRESID.ToString()).FirstOrDefault();
                result.GrlDesigConcResid = grlDesigConcResid?.Value;

                var grlSitio = innerBlock.Descendants(GrlEntMarkers.GRLSITIO.ToString()).FirstOrDefault();
                result.GrlSitio = grlSitio?.Value;

                var grlCodPais = innerBlock.Descendants(GrlEntMarkers.GRLCODPAIS.ToString()).FirstOrDefault();
                result.GrlCodPais = grlCodPais?.Value;
            }

            return result;
        }

        /// <summary>
        /// Appends a filter element carrying name and oper attributes, with the value as its text,
        /// to the first fields element found in doc. It does nothing when doc has no fields
        /// element.
        /// </summary>
        private void AddFilter(XDocument doc, EntMarkers marker, string oper, string value)
        {
            var fieldsNode = doc.Descendants("fields").FirstOrDefault();
            if(fieldsNode != null)
            {
                var filterNode = new XElement("filter",
                    new XAttribute("name", marker.ToString()), new XAttribute("oper", oper), value);
                fieldsNode.Add(filterNode);
            }
        }

        /// <summary>
        /// Builds the request document: a requests root with id 1 and the given tokenid, holding a
        /// fields element that names the GRLENT area and the npag value, then the single filter,
        /// then one field element per column to return. Both callers pass npag 1.
        /// </summary>
        private static XDocument CreateEntityAreaConsult(EntMarkers marker, string oper, string value, string tokenId, int npag = 1)
        {
            // The value becomes the filter's text content, so characters such as < or & in it are
            // escaped by LINQ to XML when the document is serialized.
            var filterNode = new XElement("filter", new XAttribute("name", marker.ToString()), new XAttribute("oper", oper), value);

            // Going by the parentheses, the fields element closes right after its two attributes,
            // so the filter and the 24 field elements are direct children of requests placed after
            // fields, not inside it.
            var result = new XDocument(
                new XElement("requests", new XAttribute("id", 1), new XAttribute("tokenid", tokenId),
                    new XElement("fields", new XAttribute("aplic", GrlAreas.GRLENT.ToString()), new XAttribute("npag", npag)),
                        filterNode,
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLCODCNACI.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLCODCONCRESID.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLCODFREGRESID.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLCODPAIS.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLCODPOSTRESID.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLCODTPIDENT.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLDESIGCONCRESID.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLDESIGFREGRESID.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLDESIGPOSTRESID.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLDESIGRUARESID.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLDTNASC.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLEMAIL.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLNOMEFENTI.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLNUMCONTRIB.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLNUMFENTI.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLNUMIDENT.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLNUMMORA.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLNUMPOST.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLSEXO.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLSITIO.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLSONUMERORESID.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLTELEFONE.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLTPENTI.ToString())),
                            new XElement("field", new XAttribute("name", GrlEntMarkers.GRLTPMORAD.ToString()))));

            return result;
        }
    }
}
