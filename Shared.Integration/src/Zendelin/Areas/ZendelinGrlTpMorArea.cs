/*
 * Looks up one ZendelinGrlTpMor record by code or by designation through the remote SOAP service.
 * Get chooses a filter, and CreateTpMorAreaConsult turns it into a GRLTPMOR request that asks for
 * two columns. The request is embedded in a session-bound SOAP envelope and sent through
 * ZendelinWSConnectionAdapter. The text inside ef_consultaReturn is parsed as XML, and its first
 * GRLTPMOR row is mapped by ParseGrlTpMorResult. Null is returned when both search arguments are
 * blank or no row comes back.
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
    public class ZendelinGrlTpMorArea
    {
        /// <summary>
        /// codTpIdent takes precedence over desigIdent. For example, codTpIdent "3" with desigIdent
        /// "rua" filters only on TPMORADA equals "3". When both are null or whitespace, no request
        /// is made.
        /// </summary>
        public ZendelinGrlTpMor Get(string codTpIdent, string desigIdent, string sessionId)
        {
            ZendelinGrlTpMor result = null;

            string oper = string.Empty;
            XDocument soapEnvelope = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();
            XDocument consulta = null;
            if (!string.IsNullOrWhiteSpace(codTpIdent) == true)
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consulta = CreateTpMorAreaConsult(TpMorMarkers.TPMORADA, oper, codTpIdent, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigIdent) == true)
            {
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                // The designation is upper-cased and uses the operator found under the Contains
                // key, so "rua" is sent as "RUA".
                consulta = CreateTpMorAreaConsult(TpMorMarkers.TPMORDESIG, oper, desigIdent.ToUpper(), 1);
            }

            if (consulta != null)
            {
                ZendelinSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, consulta.ToString());

                string response = string.Empty;
                // The adapter is disposed right after the response string is read, before the
                // reply is parsed.
                using (var ac = new ZendelinWSConnectionAdapter())
                {
                    ac.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    response = ac.SubmitSoapRequest();
                }
                var xdoc = XDocument.Parse(response);
                //Get the first child element that is returned from filter
                IEnumerable<XElement> innerBlock = xdoc.Descendants("ef_consultaReturn");
                // The result rows arrive as XML text inside the first ef_consultaReturn element,
                // so that text is parsed a second time.
                var innerStrAsXML = XElement.Parse(innerBlock.FirstOrDefault().Value);
                var innerBlockList = innerStrAsXML.Descendants(GrlAreas.GRLTPMOR.ToString()).ToList();
                // Only the first GRLTPMOR row is mapped; with no rows, null is passed on and null
                // is returned.
                result = ParseGrlTpMorResult(innerBlockList.FirstOrDefault());
            }
            return result;
        }

        /// <summary>
        /// Maps each row element in order. A null or empty input gives an empty list rather than
        /// null.
        /// </summary>
        private List<ZendelinGrlTpMor> ParseGrlTpMorResults(List<XElement> innerBlockList)
        {
            List<ZendelinGrlTpMor> result = new List<ZendelinGrlTpMor>();
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                foreach (var item in innerBlockList)
                {
                    result.Add(ParseGrlTpMorResult(item));
                }
            }
            return result;
        }

        /// <summary>
        /// Fills a record from one row, finding each column by its GrlTpMorMarkers name anywhere
        /// below the row. A missing column leaves its property at its default, and a null row gives
        /// null.
        /// </summary>
        private ZendelinGrlTpMor ParseGrlTpMorResult(XElement innerBlock)
        {
            ZendelinGrlTpMor result = null;
            if (innerBlock != null)
            {
                result = new ZendelinGrlTpMor();
                var grlTpMorada = innerBlock.Descendants(GrlTpMorMarkers.GRLTPMORADA.ToString()).FirstOrDefault();
                if (grlTpMorada != null)
                {
                    int intValue = 0;
                    // The boolean result of TryParse is not checked, so empty or non-numeric text
                    // leaves intValue at 0. For example, "A" gives GrlTpMorada 0.
                    int.TryParse(grlTpMorada.Value, out intValue);
                    result.GrlTpMorada = intValue;
                }
                var grlTpMorDesig = innerBlock.Descendants(GrlTpMorMarkers.GRLTPMORDESIG.ToString()).FirstOrDefault();
                if (grlTpMorDesig != null)
                {
                    result.GrlTpMorDesig = grlTpMorDesig.Value;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a requests element with id 1 that contains a fields element naming the GRLTPMOR
        /// area and page npag, the single filter element, and field elements for GRLTPMORADA and
        /// GRLTPMORDESIG. Get always requests page 1.
        /// </summary>
        private static XDocument CreateTpMorAreaConsult(TpMorMarkers marker, string oper, string value,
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
                            new XAttribute("aplic", GrlAreas.GRLTPMOR.ToString()),
                            new XAttribute("npag", npag)
                        ),                        
                        filter,
                        new XElement("field",
                                new XAttribute("name", GrlTpMorMarkers.GRLTPMORADA.ToString())
                        ),
                        new XElement("field",
                                new XAttribute("name", GrlTpMorMarkers.GRLTPMORDESIG.ToString())
                        )
                        )
            );
            return doc;
        }
    }
}
