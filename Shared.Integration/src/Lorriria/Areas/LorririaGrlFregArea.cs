/*
 * Builds a single consult request for the parish area, wraps it with the caller's session in a
 * SOAP envelope, sends it through the web-service adapter and maps the first record of the reply
 * into an LorririaGrlFreg. Get picks one filter from its arguments, CreateFregAreaConsult shapes
 * the request XML, and ParseGrlFregResult reads the four returned fields. The reply is parsed
 * twice: first the SOAP body, then the XML text held inside of_consultaReturn. Only page 1 is
 * requested, and the class keeps no state between calls.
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
    /// Looks up one parish record by code, partial name or level through a single consult request,
    /// turning only the first returned match into an LorririaGrlFreg.
    /// </summary>
    public class LorririaGrlFregArea
    {

        #region Public methods

        ///<summary>
        /// Returns the Grl Freg details
        ///</summary>
        public LorririaGrlFreg Get(string freg, string desigFreg, string nivelFreg, string sessionId)
        {
            // Stays null when every search argument is null, empty or whitespace, because no
            // request is then sent.
            LorririaGrlFreg result = null;
            string oper = string.Empty;

            XDocument soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();

            XDocument areaConsult = null;
            // Arguments are tried in a fixed order (code, then name, then level), and only the
            // first non-blank one becomes the filter; for freg "" and desigFreg "lisboa" the
            // filter is DESIGFREG with the Contains operator and the value "LISBOA".
            if (!string.IsNullOrWhiteSpace(freg))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                areaConsult = CreateFregAreaConsult(FregMarkers.FREGUESIA, oper, freg, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigFreg))
            {
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                // The name is upper-cased with the current culture before the Contains match is
                // sent.
                areaConsult = CreateFregAreaConsult(FregMarkers.DESIGFREG, oper, desigFreg.ToUpper(), 1);
            }
            else if (!string.IsNullOrWhiteSpace(nivelFreg))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                areaConsult = CreateFregAreaConsult(FregMarkers.NIVELFREG, oper, nivelFreg, 1);
            }
            if (areaConsult != null)
            {
                // The consult block, tagged with the session id, has to be in the envelope before
                // the envelope is handed to the adapter below.
                bool addConsult = LorririaSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, areaConsult.ToString());

                var xmlReturn = string.Empty;
                // The adapter is disposed as soon as the reply text is read, so the parsing below
                // works only on the returned string.
                using (var wsAdapter = new LorririaWSConnectionAdapter(null))
                {
                    wsAdapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    xmlReturn = wsAdapter.SubmitSoapRequest();
                }
                // The reply carries the result as XML text inside the of_consultaReturn element,
                // not as child nodes.
                var resultInnerblock = XDocument.Parse(xmlReturn).Descendants("of_consultaReturn")?.FirstOrDefault();

                // That inner text is parsed as a document of its own, and every GRLFFREG element
                // in it is collected.
                var innerBlockList = XElement.Parse(resultInnerblock.Value)?.Descendants(GrlAreas.GRLFFREG.ToString())?.ToList();

                // When the reply has no GRLFFREG element, FirstOrDefault gives null and
                // ParseGrlFregResult returns null.
                result = ParseGrlFregResult(innerBlockList.FirstOrDefault());
            }

            return result;
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Parse all returned results into a list of LorririaGrlFreg
        /// </summary>
        /// <param name="innerBlockList">List of returned results ( in Xml format )to be parsed</param>
        /// <returns></returns>
        private List<LorririaGrlFreg> ParseGrlFregResults(List<XElement> innerBlockList)
        {
            var result = new List<LorririaGrlFreg>();
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (var innerBlockData in innerBlockList)
                {
                    // Each element becomes one entry in reply order, so n elements give n entries;
                    // a null or empty list gives an empty list rather than null.
                    result.Add(ParseGrlFregResult(innerBlockData));
                }

            }

            return result;
        }

        /// <summary>
        /// Parse a result to a LorririaGrlFreg member
        /// </summary>
        /// <param name="innerBlock">Result to be parsed</param>
        /// <returns></returns>
        private LorririaGrlFreg ParseGrlFregResult(XElement innerBlock)
        {
            LorririaGrlFreg result = null;
            if (innerBlock != null)
            {
                result = new LorririaGrlFreg();

                var grlFreguesia = innerBlock.Descendants(GrlFregMarkers.GRLFREGUESIA.ToString())?.FirstOrDefault();
                if (grlFreguesia != null)
                {
                    result.GrlFreguesia = grlFreguesia.Value;
                }

                var grlDesigFreg = innerBlock.Descendants(GrlFregMarkers.GRLDESIGFREG.ToString())?.FirstOrDefault();
                if (grlDesigFreg != null)
                {
                    result.GrlDesigFreg = grlDesigFreg.Value;
                }

                var grlNivelFreg = innerBlock.Descendants(GrlFregMarkers.GRLNIVELFREG.ToString())?.FirstOrDefault();
                if (grlNivelFreg != null)
                {
                    int intValue = 0;
                    // A level that is not a whole number, such as "x", leaves 0; "3" gives 3.
                    Int32.TryParse(grlNivelFreg.Value, out intValue);
                    result.GrlNivelFreg = intValue;
                }

                var grlDesigConcFrg = innerBlock.Descendants(GrlFregMarkers.GRLDESIGCONCFRG.ToString())?.FirstOrDefault();
                if (grlDesigConcFrg != null)
                {
                    result.GrlDesigConcFrg = grlDesigConcFrg.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Creates the minimal body for a FregArea Consult request
        /// </summary>
        /// <param name="value">Inner filter</param>
        /// <param name="npag">Page for results</param>
        /// <returns></returns>
        private static XDocument CreateFregAreaConsult(FregMarkers marker, string oper, string value, int npag = 1)
        {
            // The filter element names the searched field, carries the operator as an attribute
            // and holds the search text as its content.
            var outerFieldsRoot = new XElement("filter", new XAttribute("name", marker.ToString()), new XAttribute("oper", oper), value);
            // Asks for one page of the GRLFFREG area, with the filter followed by one field
            // element for each value that ParseGrlFregResult reads back.
            return new XDocument(
                new XElement("requests",
                   new XAttribute("id", 1),
                   new XElement("fields",
                       new XAttribute("aplic", GrlAreas.GRLFFREG),
                       new XAttribute("npag", npag)),
                   outerFieldsRoot,
                     // send back the micro fields
                     new XElement("field", new XAttribute("name", GrlFregMarkers.GRLFREGUESIA)),
                     new XElement("field", new XAttribute("name", GrlFregMarkers.GRLDESIGFREG)),
                     new XElement("field", new XAttribute("name", GrlFregMarkers.GRLNIVELFREG)),
                     new XElement("field", new XAttribute("name", GrlFregMarkers.GRLDESIGCONCFRG))
                   )
                 );
        }

        #endregion
    }
}
