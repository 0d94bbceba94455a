/*
 * Looks up one postal record from the remote SOAP service. Get picks a single search field from
 * its arguments, and CreatePostalAreaConsult builds the XML request that names the GRLPOSTAL area,
 * the filter and the four columns to return. The request is then wrapped in a SOAP envelope for
 * the caller's session and sent through ZendelinWSConnectionAdapter. The reply carries XML as text
 * inside ef_consultaReturn; that text is parsed a second time and its first GRLPOSTAL row is
 * mapped by ParseGrlPostalResult. Null comes back when no search argument is given or no row is
 * returned.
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
    public class ZendelinGrlPostalArea
    {
        /// <summary>
        /// Only the first non-blank argument is used, checked in the order numPost, codPost,
        /// desigPost. For example, numPost "12" with codPost "4000" filters only on NUMPOST. When
        /// all three are null or whitespace, no request is sent and null is returned. sessionId is
        /// handed unchanged to AddConsultBlock.
        /// </summary>
        public ZendelinGrlPostal Get(string numPost, string codPost, string desigPost, bool? ativoPost, string sessionId)
        {
            ZendelinGrlPostal result = null;

            string oper = string.Empty;
            XDocument soapEnvelope = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();
            XDocument consulta = null;
            if (!string.IsNullOrWhiteSpace(numPost) == true)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consulta = CreatePostalAreaConsult(PostalMarkers.NUMPOST, oper, numPost, 1);
            }
            else if (!string.IsNullOrWhiteSpace(codPost) == true)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consulta = CreatePostalAreaConsult(PostalMarkers.CODFPOST, oper, codPost, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigPost) == true)
            {
                Markers.GrlOperators.TryGetValue("StartWith", out oper);
                // The designation is upper-cased and uses the operator found under the StartWith
                // key, so "lis" is sent as "LIS".
                consulta = CreatePostalAreaConsult(PostalMarkers.DESIGPOST, oper, desigPost.ToUpper(), 1);
            }

            if (consulta != null)
            {
                // The consult document is serialized with ToString and passed to the envelope
                // manager as a string, so the envelope must already exist before this call.
                ZendelinSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, consulta.ToString());
                string response = string.Empty;
                // The adapter is disposed as soon as the response string is read, before any
                // parsing happens.
                using (var ac = new ZendelinWSConnectionAdapter())
                {
                    ac.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    response = ac.SubmitSoapRequest();
                }
                // The response is parsed twice: first the SOAP XML, then the text of the first
                // ef_consultaReturn element, which itself holds the result rows as XML.
                var xdoc = XDocument.Parse(response);
                //Get the first child element that is returned from filter
                IEnumerable<XElement> innerBlock = xdoc.Descendants("ef_consultaReturn");
                var innerStrAsXML = XElement.Parse(innerBlock.FirstOrDefault().Value);
                var innerBlockList = innerStrAsXML.Descendants(GrlAreas.GRLPOSTAL.ToString()).ToList();
                // Only the first GRLPOSTAL row is mapped and any further rows are dropped; an
                // empty list gives null through ParseGrlPostalResult.
                result = ParseGrlPostalResult(innerBlockList.FirstOrDefault());
            }
            return result;
        }

        /// <summary>
        /// Maps each row element in order. A null or empty input gives an empty list rather than
        /// null.
        /// </summary>
        private List<ZendelinGrlPostal> ParseGrlPostalResults(List<XElement> innerBlockList)
        {
            List<ZendelinGrlPostal> result = new List<ZendelinGrlPostal>();
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (var item in innerBlockList)
                {
                    result.Add(ParseGrlPostalResult(item));
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a record from one row element, finding each column by its GrlPostalMarkers name
        /// anywhere below the row. A missing column leaves that property at its default, and only a
        /// null row gives a null result.
        /// </summary>
        private ZendelinGrlPostal ParseGrlPostalResult(XElement innerBlock)
        {
            ZendelinGrlPostal result = null;
            if (innerBlock != null)
            {
                result = new ZendelinGrlPostal();
                var grlNumPost = innerBlock.Descendants(GrlPostalMarkers.GRLNUMPOST.ToString()).FirstOrDefault();
                if (grlNumPost != null)
                {
                    int intValue = 0;
                    // The boolean result of TryParse is not checked, so empty or non-numeric text
                    // leaves intValue at 0. For example, "" or "12a" gives GrlNumPost 0.
                    int.TryParse(grlNumPost.Value, out intValue);
                    result.GrlNumPost = intValue;
                }
                var grlCodFPost = innerBlock.Descendants(GrlPostalMarkers.GRLCODFPOST.ToString()).FirstOrDefault();
                if (grlCodFPost != null)
                {
                    result.GrlCodfPost = grlCodFPost.Value;
                }
                var grlDesigPost = innerBlock.Descendants(GrlPostalMarkers.GRLDESIGPOST.ToString()).FirstOrDefault();
                if (grlDesigPost != null)
                {
                    result.GrlDesigPost = grlDesigPost.Value;
                }
                var grlAtivoPost = innerBlock.Descendants(GrlPostalMarkers.GRLATIVOPOST.ToString()).FirstOrDefault();
                if (grlAtivoPost != null)
                {
                    // Only the exact text "1" counts as active; "0", "true" or " 1" all give
                    // false.
                    result.GrlAtivoPost = grlAtivoPost.Value == "1" ? true : false;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a requests element with id 1 that contains, in order: a fields element naming the
        /// GRLPOSTAL area and page npag; one filter element holding the marker name and operator as
        /// attributes and the value as text; then one field element per column to return. Get
        /// always passes 1, so only the first page is requested.
        /// </summary>
        private static XDocument CreatePostalAreaConsult(PostalMarkers marker, string oper, string value,
            int npag = 1)
        {
            XElement filter = new XElement("filter",
                    new XAttribute("name", marker.ToString()),
                    new XAttribute("oper", oper),
                    value);

            XDocument doc = new XDocument(
                    new XElement("requests",
                        new XAttribute("id", 1),
                        new XElement("fields",
                            new XAttribute("aplic", GrlAreas.GRLPOSTAL.ToString()),
                            new XAttribute("npag", npag)
                        ),                        
                        filter,
                        new XElement("field",
                                new XAttribute("name", GrlPostalMarkers.GRLNUMPOST.ToString())
                        ),
                        new XElement("field",
                                new XAttribute("name", GrlPostalMarkers.GRLCODFPOST.ToString())
                        ),
                        new XElement("field",
                                new XAttribute("name", GrlPostalMarkers.GRLDESIGPOST.ToString())
                        ),
                        new XElement("field",
                                new XAttribute("name", GrlPostalMarkers.GRLATIVOPOST.ToString())
                        )
                        )
            );
            return doc;
        }
    }
}
