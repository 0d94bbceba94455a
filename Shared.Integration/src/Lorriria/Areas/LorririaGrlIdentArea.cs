/*
 * Looks up one GRLIDENT record by type code or partial name. Get builds a single-page request with
 * CreateIdentAreaConsult, adds it with the session id to a SOAP envelope and sends it through the
 * web-service adapter. It then unwraps the reply, whose of_consultaReturn element holds XML as
 * text. Only the first GRLIDENT element becomes an LorririaGrlIdent, filled by
 * ParseGrlIdentResult.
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
    /// Has no fields, so one instance can serve any number of lookups.
    /// </summary>
    public class LorririaGrlIdentArea
    {

        #region Public methods

        ///<summary>
        /// Returns the Grl Ident details
        ///</summary>
        public LorririaGrlIdent Get(string codTpIdent, string desigIdent, string sessionId)
        {
            // Stays null when both codTpIdent and desigIdent are blank, since no request is then
            // sent.
            LorririaGrlIdent result = null;
            string oper = string.Empty;

            XDocument soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();

            XDocument areaConsult = null;
            // The code takes precedence over the name: with codTpIdent "5" and desigIdent "card",
            // the filter is CODTPIDENT, Equals, "5", and the name is ignored.
            if (!string.IsNullOrWhiteSpace(codTpIdent))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                areaConsult = CreateIdentAreaConsult(IdentMarkers.CODTPIDENT, oper, codTpIdent, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigIdent))
            {
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                // Name searches use the Contains operator on the upper-cased text, so "card" is
                // sent as "CARD".
                areaConsult = CreateIdentAreaConsult(IdentMarkers.DESIGIDENT, oper, desigIdent.ToUpper(), 1);
            }
            if (areaConsult != null)
            {
                // The consult block has to be placed in the envelope before the envelope is
                // inserted into the web request below.
                bool addConsult = LorririaSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, areaConsult.ToString());

                var xmlReturn = string.Empty;
                // Disposing the adapter here ends its use once the reply string has been read.
                using (var wsAdapter = new LorririaWSConnectionAdapter(null))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    xmlReturn = wsAdapter.SubmitSoapRequest();
                }
                // The SOAP reply wraps the real result as escaped XML text in of_consultaReturn.
                var resultInnerblock = XDocument.Parse(xmlReturn).Descendants("of_consultaReturn")?.FirstOrDefault();

                // The text is parsed again to reach the GRLIDENT elements.
                var innerBlockList = XElement.Parse(resultInnerblock.Value)?.Descendants(GrlAreas.GRLIDENT.ToString())?.ToList();

                // When no element was returned, FirstOrDefault yields null, and so does the
                // result.
                result = ParseGrlIdentResult(innerBlockList.FirstOrDefault());
            }

            return result;
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Parse all returned results into a list of LorririaGrlIdent
        /// </summary>
        /// <param name="innerBlockList">List of returned results ( in Xml format )to be parsed</param>
        /// <returns></returns>
        private List<LorririaGrlIdent> ParseGrlIdentResults(List<XElement> innerBlockList)
        {
            var result = new List<LorririaGrlIdent>();
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (var innerBlockData in innerBlockList)
                {
                    // Keeps the order of the reply; a null or empty input gives an empty list.
                    result.Add(ParseGrlIdentResult(innerBlockData));
                }

            }

            return result;
        }

        /// <summary>
        /// Parse a result to a LorririaGrlIdent member
        /// </summary>
        /// <param name="innerBlock">Result to be parsed</param>
        /// <returns></returns>
        private LorririaGrlIdent ParseGrlIdentResult(XElement innerBlock)
        {
            LorririaGrlIdent result = null;
            if (innerBlock != null)
            {
                result = new LorririaGrlIdent();

                var grlCodTpIdent = innerBlock.Descendants(GrlIdentMarkers.GRLCODTPIDENT.ToString())?.FirstOrDefault();
                if (grlCodTpIdent != null)
                {
                    int intValue = 0;
                    // The type code is stored as an int: "07" gives 7, and non-numeric text gives
                    // 0.
                    Int32.TryParse(grlCodTpIdent.Value, out intValue);
                    result.GrlCodTpIdent = intValue;
                }

                var grlDesigIdent = innerBlock.Descendants(GrlIdentMarkers.GRLDESIGIDENT.ToString())?.FirstOrDefault();
                if (grlDesigIdent != null)
                {
                    result.GrlDesigIdent = grlDesigIdent.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the minimal body for a IdentArea Consult request
        /// </summary>
        /// <param name="value">Inner filter</param>
        /// <param name="npag">Page for results</param>
        /// <returns></returns>
        private static XDocument CreateIdentAreaConsult(IdentMarkers marker, string oper, string value, int npag = 1)
        {
            // The filter element holds the search text as content, with field name and operator as
            // attributes.
            var outerFieldsRoot = new XElement("filter", new XAttribute("name", marker.ToString()), new XAttribute("oper", oper), value);
            // Requests page npag of GRLIDENT and lists the two fields that ParseGrlIdentResult
            // reads.
            return new XDocument(
                new XElement("requests",
                   new XAttribute("id", 1),
                   new XElement("fields",
                       new XAttribute("aplic", GrlAreas.GRLIDENT),
                       new XAttribute("npag", npag)),
                   outerFieldsRoot,
                     // send back the micro fields
                     new XElement("field", new XAttribute("name", GrlIdentMarkers.GRLCODTPIDENT)),
                     new XElement("field", new XAttribute("name", GrlIdentMarkers.GRLDESIGIDENT))
                   )
                 );
        }

        #endregion
    }
}
