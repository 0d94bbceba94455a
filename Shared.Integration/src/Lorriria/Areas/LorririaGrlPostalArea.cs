/*
 * Looks up one postal record in the Lorriria service by a single search criterion and maps the
 * reply into a LorririaGrlPostal. Get picks the first non-blank of numPost, codPost and desigPost
 * and has CreatePostalAreaConsult build the query XML. It then wraps that query with the session
 * id in a SOAP envelope from LorririaSoapEnvelopeManager and posts it through
 * LorririaWSConnectionAdapter. The reply carries a second XML document as text inside
 * of_consultaReturn, and Get hands the first GRLPOSTAL block of it to ParseGrlPostalResult.
 */
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Constants;
using Shared.Integration.Lorriria.Data;
using Shared.Integration.Lorriria.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// 
/// Shared.Integration Structure Area
/// 
/// </summary>
namespace Shared.Integration.Lorriria.Areas
{
    /// <summary>
    /// 
    /// LORRIRIA GRL POSTAL AREA
    /// 
    /// </summary>
    public class LorririaGrlPostalArea
    {
        /// <summary>
        /// Only one criterion is sent: numPost wins over codPost, which wins over desigPost, so
        /// numPost "12" with desigPost "LIS" queries NUMPOST only. ativoPost is not read. Returns
        /// null when all three are blank, with no request sent, or when the reply holds no
        /// GRLPOSTAL block.
        /// </summary>
        public LorririaGrlPostal Get(string numPost, string codPost, string desigPost, bool? ativoPost, string sessionId)
        {
            LorririaGrlPostal grlPostal = null;
            string op = string.Empty;
            var soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();
            XDocument postalAreaRequest = null;

            if (!string.IsNullOrWhiteSpace(numPost))
            {
                // The operator text comes from the shared Markers.GrlOperators table, and number
                // and code lookups use its Equals entry.
                Markers.GrlOperators.TryGetValue("Equals", out op);
                postalAreaRequest = CreatePostalAreaConsult(PostalMarkers.NUMPOST, op, numPost);
            }
            else if (!string.IsNullOrWhiteSpace(codPost))
            {
                Markers.GrlOperators.TryGetValue("Equals", out op);
                postalAreaRequest = CreatePostalAreaConsult(PostalMarkers.CODFPOST, op, codPost);
            }
            else if (!string.IsNullOrWhiteSpace(desigPost))
            {
                Markers.GrlOperators.TryGetValue("StartWith", out op);
                // Designations are matched by prefix after upper-casing with the current culture,
                // so "lisboa" is sent as "LISBOA" under the StartWith operator.
                postalAreaRequest = CreatePostalAreaConsult(PostalMarkers.DESIGPOST, op, desigPost.ToUpper());
            }

            if (postalAreaRequest != null)
            {
                LorririaSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, postalAreaRequest.ToString());

                string result = string.Empty;
                // The adapter is disposed once the response string is read, and the parsing below
                // needs only that string.
                using (LorririaWSConnectionAdapter adapter = new LorririaWSConnectionAdapter())
                {
                    adapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    result = adapter.SubmitSoapRequest();
                }

                // The SOAP reply holds the query result as XML text, so the Value of the first
                // of_consultaReturn element is parsed again as a document of its own.
                var consultResult = XDocument.Parse(result).Descendants("of_consultaReturn")?.FirstOrDefault();
                List<XElement> innerBlockList = XElement.Parse(consultResult.Value)?.Descendants(GrlAreas.GRLPOSTAL.ToString())?.ToList();
                // Only the first matching block is kept, and further matches in the same reply are
                // dropped.
                grlPostal = ParseGrlPostalResult(innerBlockList?.FirstOrDefault());
            }
            return grlPostal;
        }

        /// <summary>
        /// Maps each block in order with ParseGrlPostalResult. A null or empty list gives an empty
        /// list, not null.
        /// </summary>
        private List<LorririaGrlPostal> ParseGrlPostalResults(List<XElement> innerBlockList)
        {
            var returnList = new List<LorririaGrlPostal>();
            if (innerBlockList != null && innerBlockList.Count() > 0)
            {
                foreach (var item in innerBlockList)
                {
                    returnList.Add(ParseGrlPostalResult(item));
                }
            }
            return returnList;
        }

        /// <summary>
        /// Each column is read from the first descendant with that name. A missing element leaves
        /// its property at the default instead of failing.
        /// </summary>
        private LorririaGrlPostal ParseGrlPostalResult(XElement innerBlock)
        {
            LorririaGrlPostal postal = null;
            if (innerBlock != null)
            {
                postal = new LorririaGrlPostal();

                var grlNumPost = innerBlock.Descendants(GrlPostalMarkers.GRLNUMPOST.ToString()).FirstOrDefault();
                if (grlNumPost != null)
                {
                    int gNum = 0;
                    // Text that does not parse as an int, such as an empty element, leaves
                    // GrlNumPost at 0.
                    int.TryParse(grlNumPost.Value, out gNum);
                    postal.GrlNumPost = gNum;
                }

                var grlCodfPost = innerBlock.Descendants(GrlPostalMarkers.GRLCODFPOST.ToString()).FirstOrDefault();
                if (grlCodfPost != null)
                {
                    postal.GrlCodfPost = grlCodfPost.Value;
                }

                var grlDesigPost = innerBlock.Descendants(GrlPostalMarkers.GRLDESIGPOST.ToString()).FirstOrDefault();
                if (grlDesigPost != null)
                {
                    postal.GrlDesigPost = grlDesigPost.Value;
                }

                var grlativopost = innerBlock.Descendants(GrlPostalMarkers.GRLATIVOPOST.ToString()).FirstOrDefault();
                if (grlativopost != null)
                {
                    // Only the exact text "1" counts as active, so "0", "S" and " 1" all give
                    // false.
                    postal.GrlAtivoPost = grlativopost.Value == "1";
                }
            }
            return postal;
        }

        /// <summary>
        /// Builds a requests element with id "1" that holds a fields element carrying the area and
        /// npag, then the single filter, then one field element per column to return. These are the
        /// four names ParseGrlPostalResult reads back. npag defaults to 1.
        /// </summary>
        private static XDocument CreatePostalAreaConsult(PostalMarkers marker, string oper, string value, int npag = 1)
        {
            var conditionFilter = new XElement("filter",
                                new XAttribute("name", marker.ToString()),
                                new XAttribute("oper", oper),
                                value);

            //Cria o Documento Xml da Consulta Avançada
            XDocument advConsultDocument = new XDocument(
                        new XElement("requests",
                            new XAttribute("id", "1"),
                            new XElement("fields",
                                new XAttribute("aplic", GrlAreas.GRLPOSTAL),
                                new XAttribute("npag", npag)),
                                    conditionFilter,
                                    new XElement("field", new XAttribute("name", GrlPostalMarkers.GRLNUMPOST)),
                                    new XElement("field", new XAttribute("name", GrlPostalMarkers.GRLCODFPOST)),
                                    new XElement("field", new XAttribute("name", GrlPostalMarkers.GRLDESIGPOST)),
                                    new XElement("field", new XAttribute("name", GrlPostalMarkers.GRLATIVOPOST)))
            );

            return advConsultDocument;
        }
    }
}
