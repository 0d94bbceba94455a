/*
 * Looks up entity records through a SOAP consult service and maps the XML reply into
 * LorririaGrlEntity objects. Get and List follow the same path. They pick the first non-blank
 * search key, build an inner request with CreateEntityAreaConsult, and wrap it in an envelope with
 * the session id. They then submit it through a connection adapter and unpack the reply. The reply
 * carries a second XML document as text, which is parsed again. An ERRO element there becomes an
 * exception; otherwise GRLENT blocks go to ParseGrlEntityResult, and Get keeps only the first
 * while List maps them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Constants;
using Shared.Integration.Lorriria.Data;
using Shared.Integration.Lorriria.Managers;

namespace Shared.Integration.Lorriria.Areas
{
    public class LorririaGrlEntityArea: LorririaGrlBaseArea
    {
        /// <summary>
        /// Returns one entity or null. The keys are checked in the order numfEnti, numContrib,
        /// numCc, and only the first non-blank one becomes the filter. For example, numfEnti "12"
        /// with numContrib "999" searches by 12 alone. If all three are null, empty or whitespace,
        /// no request is sent and null is returned.
        /// </summary>
        public LorririaGrlEntity Get(string numfEnti, string numContrib, string numCc, string sessionId)
        {
            LorririaGrlEntity entity = null;
            // When "Equals" is missing from GrlOperators, TryGetValue overwrites this with null.
            // The XAttribute constructor then throws ArgumentNullException for the oper attribute,
            // so that entry must exist before any search runs.
            string strOperator = string.Empty;
            // The envelope is built before any key is checked. On the no-key path it is simply
            // discarded.
            XDocument doc = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();
            XDocument innerDoc = null;
            if (!string.IsNullOrWhiteSpace(numfEnti))
            {
                Markers.GrlOperators.TryGetValue("Equals", out strOperator);
                innerDoc = CreateEntityAreaConsult(EntMarkers.NUMFENTI, strOperator, numfEnti);
            }
            else if (!string.IsNullOrWhiteSpace(numContrib))
            {
                Markers.GrlOperators.TryGetValue("Equals", out strOperator);
                innerDoc = CreateEntityAreaConsult(EntMarkers.NUMCONTRIB, strOperator, numContrib);
            }
            else if (!string.IsNullOrWhiteSpace(numCc))
            {
                Markers.GrlOperators.TryGetValue("Equals", out strOperator);
                innerDoc = CreateEntityAreaConsult(EntMarkers.CCNUMCC, strOperator, numCc);
            }

            // innerDoc stays null only when every key was blank, and that case skips the network
            // call entirely.
            if (innerDoc != null)
            {
                // The inner request is serialized to a string and inserted with the session id. It
                // must be added before the envelope is handed to the adapter below.
                LorririaSoapEnvelopeManager.AddConsultBlock(doc, sessionId, innerDoc.ToString());

                string resultInfo = string.Empty;
                // The adapter is disposed as soon as the raw reply string is read. The envelope
                // has to be inserted into the web request before SubmitSoapRequest is called.
                using (LorririaWSConnectionAdapter conn = new LorririaWSConnectionAdapter(null))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(doc);
                    resultInfo = conn.SubmitSoapRequest();
                }

                // Only the first of_consultaReturn element is used. Its text content is itself a
                // complete XML document, so its Value is parsed a second time on the next line.
                XElement requestValue = XDocument.Parse(resultInfo).Descendants("of_consultaReturn").FirstOrDefault();

                XElement innerBlock = XElement.Parse(requestValue.Value);
                // DescendantsAndSelf matches ERRO whether it is the root of the inner reply or
                // nested inside it. Only the first ERRO found is reported.
                XElement error = innerBlock?.DescendantsAndSelf("ERRO").FirstOrDefault();
                if (error != null)
                {
                    var code = error.Attribute("codigo").Value;
                    // The message text keeps the service's code and message. Both are also put in
                    // Data under "CODE" and "MSG", so callers can read them without parsing the
                    // message string.
                    Exception ex = new Exception("Código de erro: " + code + " Mensagem: " + error.Value);
                    ex.Data.Add("CODE", code);
                    ex.Data.Add("MSG", error.Value);

                    throw ex;
                }

                // The enum name GRLENT is used as the element name. Matching blocks are collected
                // at any depth, in document order.
                var blockList = innerBlock?.Descendants(GrlAreas.GRLENT.ToString()).ToList();

                // When the reply has no GRLENT block, FirstOrDefault gives null and the parser
                // returns null. So Get returns null both for "no key given" and for "no match".
                entity = ParseGrlEntityResult(blockList?.FirstOrDefault());
            }
            return entity;
        }

        /// <summary>
        /// Builds and sends the same request as Get, but maps every returned block. It returns null
        /// when no key is given, and an empty list when the reply contains no GRLENT blocks.
        /// </summary>
        public IEnumerable<LorririaGrlEntity> List(string numfEnti, string numContrib, string numCc, string sessionId)
        {
            List<LorririaGrlEntity> entities = null;
            string strOperator = string.Empty;
            XDocument doc = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();
            XDocument innerDoc = null;
            if (!string.IsNullOrWhiteSpace(numfEnti))
            {
                Markers.GrlOperators.TryGetValue("Equals", out strOperator);
                innerDoc = CreateEntityAreaConsult(EntMarkers.NUMFENTI, strOperator, numfEnti);
            }
            else if (!string.IsNullOrWhiteSpace(numContrib))
            {
                Markers.GrlOperators.TryGetValue("Equals", out strOperator);
                innerDoc = CreateEntityAreaConsult(EntMarkers.NUMCONTRIB, strOperator, numContrib);
            }
            else if (!string.IsNullOrWhiteSpace(numCc))
            {
                Markers.GrlOperators.TryGetValue("Equals", out strOperator);
                innerDoc = CreateEntityAreaConsult(EntMarkers.CCNUMCC, strOperator, numCc);
            }

            if (innerDoc != null)
            {
                LorririaSoapEnvelopeManager.AddConsultBlock(doc, sessionId, innerDoc.ToString());

                string resultInfo = string.Empty;
                using (LorririaWSConnectionAdapter conn = new LorririaWSConnectionAdapter(null))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(doc);
                    resultInfo = conn.SubmitSoapRequest();
                }

                XElement requestValue = XDocument.Parse(resultInfo).Descendants("of_consultaReturn").FirstOrDefault();

                // As in Get, the text of of_consultaReturn is an embedded XML document that needs
                // its own parse.
                XElement innerBlock = XElement.Parse(requestValue.Value);
                
                XElement error = innerBlock?.DescendantsAndSelf("ERRO").FirstOrDefault();
                if (error != null)
                {
                    var code = error.Attribute("codigo").Value;
                    Exception ex = new Exception("Código de erro: " + code + " Mensagem: " + error.Value);
                    ex.Data.Add("CODE", code);
                    ex.Data.Add("MSG", error.Value);

                    throw ex;
                }

                var blockList = innerBlock?.Descendants(GrlAreas.GRLENT.ToString()).ToList();

                // Each GRLENT block becomes one entity, in the order the blocks appear in the
                // reply.
                entities = ParseGrlEntityResults(blockList);
            }
            return entities;
        }

        /// <summary>
        /// Never returns null: a null or empty input yields an empty list. Every element passed in
        /// is non-null, so every entry in the result is a populated entity.
        /// </summary>
        private List<LorririaGrlEntity> ParseGrlEntityResults(List<XElement> innerBlockList)
        {
            List<LorririaGrlEntity> entities = new List<LorririaGrlEntity>();
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (XElement element in innerBlockList)
                {
                    entities.Add(ParseGrlEntityResult(element));
                }
            }
            return entities;
        }

        /// <summary>
        /// Returns null for a null block; otherwise it returns a new entity filled field by field.
        /// Each value is the first element of that name found at any depth under the block. The
        /// markers read here are the same 24 that CreateEntityAreaConsult asks for.
        /// </summary>
        private LorririaGrlEntity ParseGrlEntityResult(XElement innerBlock)
        {
            LorririaGrlEntity entity = null;
            if (innerBlock != null)
            {
                entity = new LorririaGrlEntity();

                XElement grlNumFEnti = innerBlock.Descendants(GrlEntMarkers.GRLNUMFENTI.ToString()).FirstOrDefault();
                if (grlNumFEnti != null)
                {
                    // int.TryParse leaves 0 when parsing fails. For example, "12a", "" or
                    // "3000000000" (which overflows Int32) all become 0, and a caller cannot tell
                    // that from a real 0. A missing element leaves the property unassigned
                    // instead.
                    int grlNumFEntiVal = 0;
                    int.TryParse(grlNumFEnti.Value, out grlNumFEntiVal);
                    entity.GrlNumFEnti = grlNumFEntiVal;
                }

                XElement grlTpEnti = innerBlock.Descendants(GrlEntMarkers.GRLTPENTI.ToString()).FirstOrDefault();
                if (grlTpEnti != null)
                {
                    // For the string fields guarded by an if, a missing element leaves the
                    // property untouched rather than setting it to null.
                    entity.GrlTpEnti = grlTpEnti.Value;
                }

                XElement grlNomeFEnti = innerBlock.Descendants(GrlEntMarkers.GRLNOMEFENTI.ToString()).FirstOrDefault();
                if (grlNomeFEnti != null)
                {
                    entity.GrlNomeFEnti = grlNomeFEnti.Value;
                }

                XElement grlDtNasc = innerBlock.Descendants(GrlEntMarkers.GRLDTNASC.ToString()).FirstOrDefault();
                if (grlDtNasc != null)
                {
                    entity.GrlDtNasc = grlDtNasc.Value;
                }

                XElement grlSexo = innerBlock.Descendants(GrlEntMarkers.GRLSEXO.ToString()).FirstOrDefault();
                if (grlSexo != null)
                {
                    entity.GrlSexo = grlSexo.Value;
                }

                XElement grlCodCNaci = innerBlock.Descendants(GrlEntMarkers.GRLCODCNACI.ToString()).FirstOrDefault();
                if (grlCodCNaci != null)
                {
                    entity.GrlCodCNaci = grlCodCNaci.Value;
                }

                XElement grlNumContrib = innerBlock.Descendants(GrlEntMarkers.GRLNUMCONTRIB.ToString()).FirstOrDefault();
                // From here, most string fields use ?. instead, so a missing element assigns null
                // explicitly. An empty element assigns an empty string.
                entity.GrlNumContrib = grlNumContrib?.Value;

                XElement grlTelefone = innerBlock.Descendants(GrlEntMarkers.GRLTELEFONE.ToString()).FirstOrDefault();
                entity.GrlTelefone = grlTelefone?.Value;

                XElement grlEmail = innerBlock.Descendants(GrlEntMarkers.GRLEMAIL.ToString()).FirstOrDefault();
                entity.GrlEmail = grlEmail?.Value;

                // These integer fields follow the same pattern as GRLNUMFENTI: a missing element
                // is skipped, and unparsable text becomes 0.
                XElement grlNumMora = innerBlock.Descendants(GrlEntMarkers.GRLNUMMORA.ToString()).FirstOrDefault();
                if (grlNumMora != null)
                {
                    int grlNumMoraVal = 0;
                    int.TryParse(grlNumMora.Value, out grlNumMoraVal);
                    entity.GrlNumMora = grlNumMoraVal;
                }

                XElement grlTpMorad = innerBlock.Descendants(GrlEntMarkers.GRLTPMORAD.ToString()).FirstOrDefault();
                if (grlTpMorad != null)
                {
                    int grlTpMoradVal = 0;
                    int.TryParse(grlTpMorad.Value, out grlTpMoradVal);
                    entity.GrlTpMorad = grlTpMoradVal;
                }

                XElement grlCodTpIdent = innerBlock.Descendants(GrlEntMarkers.GRLCODTPIDENT.ToString()).FirstOrDefault();
                if (grlCodTpIdent != null)
                {
                    int grlCodTpIdentVal = 0;
                    int.TryParse(grlCodTpIdent.Value, out grlCodTpIdentVal);
                    entity.GrlCodTpIdent = grlCodTpIdentVal;
                }

                // Identification and address text fields are copied as raw strings, with no
                // trimming or validation.
                XElement grlNumIdent = innerBlock.Descendants(GrlEntMarkers.GRLNUMIDENT.ToString()).FirstOrDefault();
                entity.GrlNumIdent = grlNumIdent?.Value;

                XElement grlDesigRuaResid = innerBlock.Descendants(GrlEntMarkers.GRLDESIGRUARESID.ToString()).FirstOrDefault();
                entity.GrlDesigRuaResid = grlDesigRuaResid?.Value;

                // House and postal numbers are parsed as integers, so any non-digit content turns
                // them into 0 rather than keeping the text.
                XElement grlSoNumeroResid = innerBlock.Descendants(GrlEntMarkers.GRLSONUMERORESID.ToString()).FirstOrDefault();
                if (grlSoNumeroResid != null)
                {
                    int grlSoNumeroResidVal = 0;
                    int.TryParse(grlSoNumeroResid.Value, out grlSoNumeroResidVal);
                    entity.GrlSoNumeroResid = grlSoNumeroResidVal;
                }
                XElement grlNumPost = innerBlock.Descendants(GrlEntMarkers.GRLNUMPOST.ToString()).FirstOrDefault();
                if (grlNumPost != null)
                {
                    int grlNumPostVal = 0;
                    int.TryParse(grlNumPost.Value, out grlNumPostVal);
                    entity.GrlNumPost = grlNumPostVal;
                }
                // The postal code is kept as a string, unlike GrlNumPost above, so its exact text
                // survives.
                XElement grlCodPostResid = innerBlock.Descendants(GrlEntMarkers.GRLCODPOSTRESID.ToString()).FirstOrDefault();
                entity.GrlCodPostResid = grlCodPostResid?.Value;

                XElement grlDesigPostResid = innerBlock.Descendants(GrlEntMarkers.GRLDESIGPOSTRESID.ToString()).FirstOrDefault();
                entity.GrlDesigPostResid = grlDesigPostResid?.Value;
                // The parish, municipality, site and country fields that follow all assign null
                // when their element is missing.
                XElement grlCodFregResid = innerBlock.Descendants(GrlEntMarkers.GRLCODFREGRESID.ToString()).FirstOrDefault();
                entity.GrlCodFregResid = grlCodFregResid?.Value;
                XElement grlDesigFregResid = innerBlock.Descendants(GrlEntMarkers.GRLDESIGFREGRESID.ToString()).FirstOrDefault();
                entity.GrlDesigFregResid = grlDesigFregResid?.Value;
                XElement grlCodConcResid = innerBlock.Descendants(GrlEntMarkers.GRLCODCONCRESID.ToString()).FirstOrDefault();
                entity.GrlCodConcResid = grlCodConcResid?.Value;
                XElement grlDesigConcResid = innerBlock.Descendants(GrlEntMarkers.GRLDESIGCONCRESID.ToString()).FirstOrDefault();
                entity.GrlDesigConcResid = grlDesigConcResid?.Value;
                XElement grlSitio = innerBlock.Descendants(GrlEntMarkers.GRLSITIO.ToString()).FirstOrDefault();
                entity.GrlSitio = grlSitio?.Value;
                XElement grlCodPais = innerBlock.Descendants(GrlEntMarkers.GRLCODPAIS.ToString()).FirstOrDefault();
                entity.GrlCodPais = grlCodPais?.Value;
            }
            return entity;
        }

        /// <summary>
        /// Appends a filter as a child of the first "fields" element and does nothing when there is
        /// none. CreateEntityAreaConsult, by contrast, places its filter as a sibling after
        /// "fields" under "requests".
        /// </summary>
        private void AddFilter(XDocument doc, EntMarkers marker, string oper, string value)
        {
            XElement fields = doc.Descendants("fields").FirstOrDefault();
            if (fields != null)
            {
                XElement filter = new XElement("filter",
                                                new XAttribute("name", marker.ToString()),
                                                new XAttribute("oper", oper),
                                                value);
                fields.Add(filter);
            }
        }


        /// <summary>
        /// Builds a "requests" root with id 1. It holds a "fields" element carrying aplic=GRLENT
        /// and the page number npag, then a single filter, then one "field" element per requested
        /// marker. Get and List never pass npag, so they always request page 1. For example, marker
        /// NUMFENTI with value "12" produces a filter element with name="NUMFENTI", the given oper,
        /// and text 12.
        /// </summary>
        private static XDocument CreateEntityAreaConsult(EntMarkers marker, string oper, string value, int npag = 1)
        {
            XElement filter = new XElement("filter",
                                                new XAttribute("name", marker.ToString()),
                                                new XAttribute("oper", oper),
                                                value);
            // The field names listed here must match the markers read in ParseGrlEntityResult. To
            // add a property to the entity, add both a field element here and a lookup in the
            // parser, or the value will never be requested or never be read.
            return new XDocument( 
                                new XElement("requests", new XAttribute("id", 1),
                                   new XElement("fields",
                                                new XAttribute("aplic", GrlAreas.GRLENT.ToString()),
                                                new XAttribute("npag", npag)),
                                   filter,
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
                                   new XElement("field", new XAttribute("name", GrlEntMarkers.GRLTPMORAD.ToString()))
                                   )
                );
        }
    }
}
