/*
 * Fetches one country from the country area by code or partial name and maps the first returned
 * match into an LorririaGrlPais. Get selects the filter, CreatePaisAreaConsult writes the request
 * XML, and the envelope manager adds it with the session id to a SOAP envelope. The web-service
 * adapter then sends it. The reply's of_consultaReturn element carries XML as text, which is
 * parsed again before ParseGrlPaisResult copies the code and name. No state is kept between calls.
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
    /// Looks up one country by code or partial name, turning only the first returned match into an
    /// LorririaGrlPais.
    /// </summary>
    public class LorririaGrlPaisArea
    {

        #region Public methods

        ///<summary>
        /// Returns the Grl Pais details
        ///</summary>
        public LorririaGrlPais Get(string codPais, string desigPais, string sessionId)
        {
            // Null is returned unchanged when both codPais and desigPais are blank.
            LorririaGrlPais result = null;
            string oper = string.Empty;

            XDocument soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();

            XDocument areaConsult = null;
            // The code is checked first: codPais "PT" with desigPais "spa" sends only CODPAIS,
            // Equals, "PT".
            if (!string.IsNullOrWhiteSpace(codPais))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                areaConsult = CreatePaisAreaConsult(PaisMarkers.CODPAIS, oper, codPais, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigPais))
            {
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                // The name is sent upper-cased for a Contains match, so "spa" becomes "SPA".
                areaConsult = CreatePaisAreaConsult(PaisMarkers.DESIGPAIS, oper, desigPais.ToUpper(), 1);
            }
            if (areaConsult != null)
            {
                // The envelope must carry the session-tagged consult block before the adapter
                // copies it into the web request.
                bool addConsult = LorririaSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, areaConsult.ToString());

                var xmlReturn = string.Empty;
                // The adapter is released once the response string is read, before any parsing.
                using (var wsAdapter = new LorririaWSConnectionAdapter(null))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    xmlReturn = wsAdapter.SubmitSoapRequest();
                }
                // The result sits as XML text inside of_consultaReturn, so it needs a second
                // parse.
                var resultInnerblock = XDocument.Parse(xmlReturn).Descendants("of_consultaReturn")?.FirstOrDefault();

                // Parsing that text yields the GRLPAIS elements, one for each returned country.
                var innerBlockList = XElement.Parse(resultInnerblock.Value)?.Descendants(GrlAreas.GRLPAIS.ToString())?.ToList();

                // Only the first country is mapped; with no GRLPAIS element the result is null.
                result = ParseGrlPaisResult(innerBlockList.FirstOrDefault());
            }

            return result;
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Parse all returned results into a list of LorririaGrlPais
        /// </summary>
        /// <param name="innerBlockList">List of returned results ( in Xml format )to be parsed</param>
        /// <returns></returns>
        private List<LorririaGrlPais> ParseGrlPaisResults(List<XElement> innerBlockList)
        {
            var result = new List<LorririaGrlPais>();
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (var innerBlockData in innerBlockList)
                {
                    // Each element becomes one entry in reply order, and null or empty input gives
                    // an empty list.
                    result.Add(ParseGrlPaisResult(innerBlockData));
                }

            }

            return result;
        }

        /// <summary>
        /// Parse a result to a LorririaGrlPais member
        /// </summary>
        /// <param name="innerBlock">Result to be parsed</param>
        /// <returns></returns>
        private LorririaGrlPais ParseGrlPaisResult(XElement innerBlock)
        {
            LorririaGrlPais result = null;
            if (innerBlock != null)
            {
                result = new LorririaGrlPais();

                var grlCodPais = innerBlock.Descendants(GrlPaisMarkers.GRLCODPAIS.ToString())?.FirstOrDefault();
                if (grlCodPais != null)
                {
                    // The country code is copied as text, and a missing element leaves the
                    // property unset.
                    result.GrlCodPais = grlCodPais.Value;
                }

                var grlDesigpais = innerBlock.Descendants(GrlPaisMarkers.GRLDESIGPAIS.ToString())?.FirstOrDefault();
                if (grlDesigpais != null)
                {
                    result.GrlDesigPais = grlDesigpais.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the minimal body for a PaisArea Consult request
        /// </summary>
        /// <param name="value">Inner filter</param>
        /// <param name="npag">Page for results</param>
        /// <returns></returns>
        private static XDocument CreatePaisAreaConsult(PaisMarkers marker, string oper, string value, int npag = 1)
        {
            // The search text is the filter's content, and the field name and operator are
            // attributes.
            var outerFieldsRoot = new XElement("filter", new XAttribute("name", marker.ToString()), new XAttribute("oper", oper), value);
            // Requests page npag of GRLPAIS and asks back only for the code and name fields parsed
            // above.
            return new XDocument(
                new XElement("requests",
                   new XAttribute("id", 1),
                   new XElement("fields",
                       new XAttribute("aplic", GrlAreas.GRLPAIS),
                       new XAttribute("npag", npag)),
                   outerFieldsRoot,
                     // send back the micro fields
                     new XElement("field", new XAttribute("name", GrlPaisMarkers.GRLCODPAIS)),
                     new XElement("field", new XAttribute("name", GrlPaisMarkers.GRLDESIGPAIS))
                   )
                 );
        }

        #endregion
    }
}
