/*
 * Looks up one GRLSITIOS record in the Lorriria service and maps it to a LorririaGrlSitios. Get
 * builds a query with CreateSitiosAreaConsult from the first usable criterion and, for a freg
 * search, can add a second filter with AddFilter. It then sends the query with the session id
 * inside a SOAP envelope through LorririaWSConnectionAdapter. The of_consultaReturn text of the
 * reply is parsed as a nested XML document, and its first GRLSITIOS block is passed to
 * ParseGrlSitioResult.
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
    /// LORRIRIA GRL SITIOS AREA
    /// 
    /// </summary>
    public class LorririaGrlSitiosArea
    {
        /// <summary>
        /// freg takes precedence, then sitio, then desigSitio. When freg is set, sitio is ignored
        /// and desigSitio only narrows the freg query. Returns null when all three are blank, with
        /// no request sent, or when nothing matches.
        /// </summary>
        public LorririaGrlSitios Get(string freg, string sitio, string desigSitio, string sessionId)
        {
            LorririaGrlSitios grlSitios = null;
            string op = string.Empty;
            var soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();
            XDocument sitiosAreaRequest = null;

            if (!string.IsNullOrWhiteSpace(freg))
            {
                // The operator text comes from Markers.GrlOperators. The same Equals value in op
                // also serves the optional second filter added just below.
                Markers.GrlOperators.TryGetValue("Equals", out op);
                sitiosAreaRequest = CreateSitiosAreaConsult(SitiosMarkers.FREGUESIA, op, freg);
                if (!string.IsNullOrWhiteSpace(desigSitio))
                {
                    // With a parish, desigSitio is matched exactly against the DESIGSITIO column in
                    // upper case, not by Contains as in the branch below.
                    AddFilter(sitiosAreaRequest, SitiosMarkers.DESIGSITIO, op, desigSitio.ToUpper());
                }
            }
            else if (!string.IsNullOrWhiteSpace(sitio))
            {
                Markers.GrlOperators.TryGetValue("Equals", out op);
                sitiosAreaRequest = CreateSitiosAreaConsult(SitiosMarkers.SITIO, op, sitio);
            }
            else if (!string.IsNullOrWhiteSpace(desigSitio))
            {
                // Without freg, a designation is a substring match: "praia" is sent as "PRAIA"
                // under the Contains operator, so any designation containing that text qualifies.
                Markers.GrlOperators.TryGetValue("Contains", out op);
                sitiosAreaRequest = CreateSitiosAreaConsult(SitiosMarkers.DESIGSITIO, op, desigSitio.ToUpper());
            }

            if (sitiosAreaRequest != null)
            {
                LorririaSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, sitiosAreaRequest.ToString());

                string result = string.Empty;
                // The adapter is disposed once the response string is read, and everything after
                // this uses only that string.
                using (LorririaWSConnectionAdapter adapter = new LorririaWSConnectionAdapter())
                {
                    adapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    result = adapter.SubmitSoapRequest();
                }

                // The reply carries the query result as XML text, so the Value of the first
                // of_consultaReturn element is parsed a second time as its own document.
                var consultResult = XDocument.Parse(result).Descendants("of_consultaReturn")?.FirstOrDefault();
                List<XElement> innerBlockList = XElement.Parse(consultResult.Value)?.Descendants(GrlAreas.GRLSITIOS.ToString())?.ToList();
                // Only the first GRLSITIOS block is mapped, and any further matches are discarded.
                grlSitios = ParseGrlSitioResult(innerBlockList?.FirstOrDefault());
            }
            return grlSitios;
        }


        /// <summary>
        /// Maps each block in order with ParseGrlSitioResult. A null or empty input yields an empty
        /// list, not null.
        /// </summary>
        private List<LorririaGrlSitios> ParseGrlSitiosResults(List<XElement> innerBlockList)
        {
            var returnList = new List<LorririaGrlSitios>();
            if (innerBlockList != null && innerBlockList.Count() > 0)
            {
                foreach (var item in innerBlockList)
                {
                    returnList.Add(ParseGrlSitioResult(item));
                }
            }
            return returnList;
        }

        /// <summary>
        /// Each of the five columns is copied as raw text from the first descendant with that name,
        /// with no trimming or number conversion. A missing element leaves that property at its
        /// default.
        /// </summary>
        private LorririaGrlSitios ParseGrlSitioResult(XElement innerBlock)
        {
            LorririaGrlSitios sitio = null;
            if (innerBlock != null)
            {
                sitio = new LorririaGrlSitios();

                var grlFreguesia = innerBlock.Descendants(GrlSitiosMarkers.GRLFREGUESIA.ToString()).FirstOrDefault();
                if (grlFreguesia != null)
                {
                    sitio.GrlFreguesia = grlFreguesia.Value;
                }

                var grlSitio = innerBlock.Descendants(GrlSitiosMarkers.GRLSITIO.ToString()).FirstOrDefault();
                if (grlSitio != null)
                {
                    sitio.GrlSitio = grlSitio.Value;
                }

                var grlDesigSitio = innerBlock.Descendants(GrlSitiosMarkers.GRLDESIGSITIO.ToString()).FirstOrDefault();
                if (grlDesigSitio != null)
                {
                    sitio.GrlDesigSitio = grlDesigSitio.Value;
                }

                var grlInformSitio = innerBlock.Descendants(GrlSitiosMarkers.GRLINFORMSITIO.ToString()).FirstOrDefault();
                if (grlInformSitio != null)
                {
                    sitio.GrlInformSitio = grlInformSitio.Value;
                }

                var grlCodIneSitio = innerBlock.Descendants(GrlSitiosMarkers.GRLCODINESITIO.ToString()).FirstOrDefault();
                if (grlCodIneSitio != null)
                {
                    sitio.GrlCodIneSitio = grlCodIneSitio.Value;
                }
            }
            return sitio;
        }

        /// <summary>
        /// Appends the extra filter as a child of the fields element, while CreateSitiosAreaConsult
        /// places its first filter beside fields under requests. If the document has no fields
        /// element, nothing is added.
        /// </summary>
        private void AddFilter(XDocument doc, SitiosMarkers marker, string oper, string value)
        {
            var fieldsElement = doc.Descendants("fields")?.FirstOrDefault();
            if (fieldsElement != null)
            {
                var conditionFilter = new XElement("filter",
                                    new XAttribute("name", marker.ToString()),
                                    new XAttribute("oper", oper),
                                    value);

                fieldsElement.Add(conditionFilter);
            }
        }


        /// <summary>
        /// Builds a requests element with id "1" that contains a fields element naming the area
        /// with npag, then the filter, then one field element for each of the five columns
        /// ParseGrlSitioResult reads. npag defaults to 1.
        /// </summary>
        private static XDocument CreateSitiosAreaConsult(SitiosMarkers marker, string oper, string value, int npag = 1)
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
                                new XAttribute("aplic", GrlAreas.GRLSITIOS),
                                new XAttribute("npag", npag)),
                                    conditionFilter,
                                    new XElement("field", new XAttribute("name", GrlSitiosMarkers.GRLFREGUESIA)),
                                    new XElement("field", new XAttribute("name", GrlSitiosMarkers.GRLSITIO)),
                                    new XElement("field", new XAttribute("name", GrlSitiosMarkers.GRLDESIGSITIO)),
                                    new XElement("field", new XAttribute("name", GrlSitiosMarkers.GRLINFORMSITIO)),
                                    new XElement("field", new XAttribute("name", GrlSitiosMarkers.GRLCODINESITIO)))
            );

            return advConsultDocument;
        }
    }
}
