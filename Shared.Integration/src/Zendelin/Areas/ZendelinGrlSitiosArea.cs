/*
 * Looks up one ZendelinGrlSitios record from the remote SOAP service, searching by the freg, sitio
 * or desigSitio argument. Get builds the consult XML with CreateSitiosAreaConsult, and with freg
 * it may add a second filter through AddFilter. It then places the consult in a session-bound SOAP
 * envelope and sends it through ZendelinWSConnectionAdapter. The reply holds XML as text inside
 * ef_consultaReturn; that text is parsed again, and its first GRLSITIOS row is mapped by
 * ParseGrlSitioResult. Null is returned when no search argument is given or no row comes back.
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
    public class ZendelinGrlSitiosArea
    {
        /// <summary>
        /// Arguments are checked in the order freg, sitio, desigSitio, and only freg can be
        /// combined with another argument. For example, sitio "S1" with desigSitio "praia" filters
        /// only on SITIO equals "S1". If all three are blank, nothing is sent and null is returned.
        /// </summary>
        public ZendelinGrlSitios Get(string freg, string sitio, string desigSitio, string sessionId)
        {
            ZendelinGrlSitios result = null;

            string oper = string.Empty;
            XDocument soapEnvelope = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();
            XDocument consulta = null;

            if (!string.IsNullOrWhiteSpace(freg) == true)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consulta = CreateSitiosAreaConsult(SitiosMarkers.FREGUESIA, oper, freg, 1);
                // With a parish, the name is matched exactly on the DESIGSITIO field and not by
                // Contains. For example, freg "0101" with desigSitio "centro"
                // filters FREGUESIA = "0101" and DESIGSITIO = "CENTRO".
                if (!string.IsNullOrWhiteSpace(desigSitio) == true)
                {
                    // This second filter goes inside the fields element as its last child, while
                    // the first filter is a sibling placed after fields. Both use the operator
                    // found under Equals.
                    AddFilter(consulta, SitiosMarkers.DESIGSITIO, oper, desigSitio.ToUpper());
                }
            }
            else if (!string.IsNullOrWhiteSpace(sitio) == true)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consulta = CreateSitiosAreaConsult(SitiosMarkers.SITIO, oper, sitio, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigSitio) == true)
            {
                // A name given on its own uses the operator found under the Contains key and is
                // upper-cased, so "praia" is sent as "PRAIA".
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                consulta = CreateSitiosAreaConsult(SitiosMarkers.DESIGSITIO, oper, desigSitio.ToUpper(), 1);
            }

            if (consulta != null)
            {
                // The consult document is serialized to a string and added to the envelope for
                // sessionId before the request is built.
                ZendelinSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, consulta.ToString());

                string response = string.Empty;
                // The adapter is disposed once the response string is read, so it is no longer
                // held when parsing starts.
                using (var ac = new ZendelinWSConnectionAdapter())
                {
                    ac.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    response = ac.SubmitSoapRequest();
                }
                var xdoc = XDocument.Parse(response);
                //Get the first child element that is returned from filter
                IEnumerable<XElement> innerBlock = xdoc.Descendants("ef_consultaReturn");
                // The SOAP reply wraps the real result as text, so the first ef_consultaReturn
                // value is parsed again as its own XML element.
                var innerStrAsXML = XElement.Parse(innerBlock.FirstOrDefault().Value);
                var innerBlockList = innerStrAsXML.Descendants(GrlAreas.GRLSITIOS.ToString()).ToList();
                // Only the first GRLSITIOS row is mapped; if the list is empty,
                // ParseGrlSitioResult receives null and returns null.
                result = ParseGrlSitioResult(innerBlockList.FirstOrDefault());
            }
            return result;
        }

        /// <summary>
        /// Maps each row element in order. A null or empty list gives an empty list rather than
        /// null.
        /// </summary>
        private List<ZendelinGrlSitios> ParseGrlSitiosResults(List<XElement> innerBlockList)
        {
            List<ZendelinGrlSitios> result = new List<ZendelinGrlSitios>();
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (var item in innerBlockList)
                {
                    result.Add(ParseGrlSitioResult(item));
                }
            }
            return result;
        }

        /// <summary>
        /// Fills a record from one row, finding each of the five columns by its GrlSitiosMarkers
        /// name anywhere below the row. All values are kept as strings, so text such as leading
        /// zeros in GrlCodIneSitio stays as received. A missing column leaves its property unset,
        /// and a null row gives null.
        /// </summary>
        private ZendelinGrlSitios ParseGrlSitioResult(XElement innerBlock)
        {
            ZendelinGrlSitios result = null;
            if (innerBlock != null)
            {
                result = new ZendelinGrlSitios();
                var grlFreguesia = innerBlock.Descendants(GrlSitiosMarkers.GRLFREGUESIA.ToString()).FirstOrDefault();
                if (grlFreguesia != null)
                {
                    result.GrlFreguesia = grlFreguesia.Value;
                }
                var grlSitio = innerBlock.Descendants(GrlSitiosMarkers.GRLSITIO.ToString()).FirstOrDefault();
                if (grlSitio != null)
                {
                    result.GrlSitio = grlSitio.Value;
                }
                var grlDesigSitio = innerBlock.Descendants(GrlSitiosMarkers.GRLDESIGSITIO.ToString()).FirstOrDefault();
                if (grlDesigSitio != null)
                {
                    result.GrlDesigSitio = grlDesigSitio.Value;
                }
                var grlInformSitio = innerBlock.Descendants(GrlSitiosMarkers.GRLINFORMSITIO.ToString()).FirstOrDefault();
                if (grlInformSitio != null)
                {
                    result.GrlInformSitio = grlInformSitio.Value;
                }
                var grlCodIneSitio = innerBlock.Descendants(GrlSitiosMarkers.GRLCODINESITIO.ToString()).FirstOrDefault();
                if (grlCodIneSitio != null)
                {
                    result.GrlCodIneSitio = grlCodIneSitio.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Finds the first fields element anywhere in doc and appends a filter with the same shape
        /// CreateSitiosAreaConsult uses: name and oper attributes, with the value as text. If the
        /// document has no fields element, it does nothing.
        /// </summary>
        private void AddFilter(XDocument doc, SitiosMarkers marker, string oper, string value)
        {
            var fields = doc.Descendants("fields").FirstOrDefault();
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
        /// Builds a requests element with id 1 that contains a fields element naming the GRLSITIOS
        /// area and page npag, one filter element, then one field element for each of the five
        /// columns to return. Get always asks for page 1.
        /// </summary>
        private static XDocument CreateSitiosAreaConsult(SitiosMarkers marker, string oper, string value,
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
                            new XAttribute("aplic", GrlAreas.GRLSITIOS.ToString()),
                            new XAttribute("npag", npag)
                        ),
                        filter,
                        new XElement("field",
                                new XAttribute("name", GrlSitiosMarkers.GRLFREGUESIA.ToString())
                        ),
                        new XElement("field",
                                new XAttribute("name", GrlSitiosMarkers.GRLSITIO.ToString())
                        ),
                        new XElement("field",
                                new XAttribute("name", GrlSitiosMarkers.GRLDESIGSITIO.ToString())
                        ),
                        new XElement("field",
                                new XAttribute("name", GrlSitiosMarkers.GRLINFORMSITIO.ToString())
                        ),
                        new XElement("field",
                                new XAttribute("name", GrlSitiosMarkers.GRLCODINESITIO.ToString())
                        )
                        )
            );
            return doc;
        }
    }
}
