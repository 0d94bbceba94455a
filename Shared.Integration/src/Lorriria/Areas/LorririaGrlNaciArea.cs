/*
 * Searches the nationality area for one record by code or by partial name and returns its first
 * match as an LorririaGrlNaci. Get chooses the filter, CreateNaciAreaConsult builds the request
 * XML, the SOAP envelope manager attaches it with the session id, and the web-service adapter
 * sends it. The reply's of_consultaReturn text is parsed as a second XML document before
 * ParseGrlNaciResult reads the code and name. Each call is independent, since no state is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Integration.Lorriria.Adapters;
using System.Xml.Linq;
using Shared.Integration.Lorriria.Managers;
using Shared.Integration.Lorriria.Constants;
using Shared.Integration.Lorriria.Data;

namespace Shared.Integration.Lorriria.Areas
{
    /// <summary>
    /// Looks up one nationality by code or partial name, turning only the first returned match into
    /// an LorririaGrlNaci.
    /// </summary>
    public class LorririaGrlNaciArea
    {

        #region Public methods

        ///<summary>
        /// Returns the Grl Naci details
        ///</summary>
        public LorririaGrlNaci Get(string codNaci, string desigNaci, string sessionId)
        {
            // Remains null if neither codNaci nor desigNaci has non-whitespace text.
            LorririaGrlNaci result = null;
            string oper = string.Empty;

            XDocument soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();

            XDocument areaConsult = null;
            // Only one filter is ever sent, and the code wins: with codNaci "PT" and desigNaci
            // "port", the filter is CODCNACI, Equals, "PT".
            if (!string.IsNullOrWhiteSpace(codNaci))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                areaConsult = CreateNaciAreaConsult(NaciMarkers.CODCNACI, oper, codNaci, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigNaci))
            {
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                // The partial name goes out upper-cased for the Contains match, so "port" becomes
                // "PORT".
                areaConsult = CreateNaciAreaConsult(NaciMarkers.DESIGNACI, oper, desigNaci.ToUpper(), 1);
            }
            if (areaConsult != null)
            {
                // The consult block is added before the envelope reaches the adapter, which sends
                // the envelope as it stands.
                bool addConsult = LorririaSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, areaConsult.ToString());

                var xmlReturn = string.Empty;
                // The adapter lives only for the send and receive, and parsing starts after it is
                // disposed.
                using (var wsAdapter = new LorririaWSConnectionAdapter(null))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    xmlReturn = wsAdapter.SubmitSoapRequest();
                }
                // of_consultaReturn holds the result as XML text rather than as child elements.
                var resultInnerblock = XDocument.Parse(xmlReturn).Descendants("of_consultaReturn")?.FirstOrDefault();

                // Parsing that text exposes the GRLNACI elements, each one a returned record.
                var innerBlockList = XElement.Parse(resultInnerblock.Value)?.Descendants(GrlAreas.GRLNACI.ToString())?.ToList();

                // Only the first record is mapped, and an empty reply yields null.
                result = ParseGrlNaciResult(innerBlockList.FirstOrDefault());
            }

            return result;
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Parse all returned results into a list of LorririaGrlNaci
        /// </summary>
        /// <param name="innerBlockList">List of returned results ( in Xml format )to be parsed</param>
        /// <returns></returns>
        private List<LorririaGrlNaci> ParseGrlNaciResults(List<XElement> innerBlockList)
        {
            var result = new List<LorririaGrlNaci>();
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (var innerBlockData in innerBlockList)
                {
                    // One entry per element in reply order; null or empty input returns an empty
                    // list.
                    result.Add(ParseGrlNaciResult(innerBlockData));
                }

            }

            return result;
        }

        /// <summary>
        /// Parse a result to a LorririaGrlNaci member
        /// </summary>
        /// <param name="innerBlock">Result to be parsed</param>
        /// <returns></returns>
        private LorririaGrlNaci ParseGrlNaciResult(XElement innerBlock)
        {
            LorririaGrlNaci result = null;
            if (innerBlock != null)
            {
                result = new LorririaGrlNaci();

                var grlCodNaci = innerBlock.Descendants(GrlNaciMarkers.GRLCODCNACI.ToString())?.FirstOrDefault();
                if (grlCodNaci != null)
                {
                    // Unlike the numeric fields in other areas, the nationality code is kept as
                    // returned text with no conversion.
                    result.GrlCodNaci = grlCodNaci.Value;
                }

                var grlDesigNaci = innerBlock.Descendants(GrlNaciMarkers.GRLDESIGNACI.ToString())?.FirstOrDefault();
                if (grlDesigNaci != null)
                {
                    result.GrlDesigNaci = grlDesigNaci.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the minimal body for a NaciArea Consult request
        /// </summary>
        /// <param name="value">Inner filter</param>
        /// <param name="npag">Page for results</param>
        /// <returns></returns>
        private static XDocument CreateNaciAreaConsult(NaciMarkers marker, string oper, string value, int npag = 1)
        {
            // The filter element names the searched field and operator in attributes and carries
            // the search text as content.
            var outerFieldsRoot = new XElement("filter", new XAttribute("name", marker.ToString()), new XAttribute("oper", oper), value);
            // Builds a request for page npag of GRLNACI that asks back only for the code and name
            // fields that ParseGrlNaciResult reads.
            return new XDocument(
                new XElement("requests",
                   new XAttribute("id", 1),
                   new XElement("fields",
                       new XAttribute("aplic", GrlAreas.GRLNACI),
                       new XAttribute("npag", npag)),
                   outerFieldsRoot,
                     // send back the micro fields
                     new XElement("field", new XAttribute("name", GrlNaciMarkers.GRLCODCNACI)),
                     new XElement("field", new XAttribute("name", GrlNaciMarkers.GRLDESIGNACI))
                   )
                 );
        }

        #endregion
    }
}
