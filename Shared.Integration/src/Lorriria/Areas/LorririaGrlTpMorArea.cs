/*
 * Looks up one GRLTPMOR record in the Lorriria service and maps it to a LorririaGrlTpMor. Get
 * builds a single-filter query with CreateTpMorAreaConsult and sends it with the session id in a
 * SOAP envelope through LorririaWSConnectionAdapter. It then parses the nested XML carried in
 * of_consultaReturn and hands the first GRLTPMOR block to ParseGrlTpMorResult.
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
    /// LORRIRIA GRL TpMor AREA
    /// 
    /// </summary>
    public class LorririaGrlTpMorArea
    {
        /// <summary>
        /// codTpIdent is tried first and matched exactly against TPMORADA. desigIdent is used only
        /// when codTpIdent is blank. Returns null when both are blank, with no request sent, or
        /// when no block comes back.
        /// </summary>
        public LorririaGrlTpMor Get(string codTpIdent, string desigIdent, string sessionId)
        {
            LorririaGrlTpMor grlTpMor = null;
            string op = string.Empty;
            var soapEnvelope = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();
            XDocument grlTpMorAreaRequest = null;

            if (!string.IsNullOrWhiteSpace(codTpIdent))
            {
                // The operator text is looked up in the shared Markers.GrlOperators table rather
                // than written here.
                Markers.GrlOperators.TryGetValue("Equals", out op);
                grlTpMorAreaRequest = CreateTpMorAreaConsult(TpMorMarkers.TPMORADA, op, codTpIdent);
            }
            else if (!string.IsNullOrWhiteSpace(desigIdent))
            {
                Markers.GrlOperators.TryGetValue("Contains", out op);
                // Designations are upper-cased with the current culture and matched by Contains,
                // so "rua" is sent as "RUA" and matches any designation that includes that text.
                grlTpMorAreaRequest = CreateTpMorAreaConsult(TpMorMarkers.TPMORDESIG, op, desigIdent.ToUpper());
            }

            if (grlTpMorAreaRequest != null)
            {
                LorririaSoapEnvelopeManager.AddConsultBlock(soapEnvelope, sessionId, grlTpMorAreaRequest.ToString());

                string result = string.Empty;
                // Disposing the adapter right after the response string is read is fine, because
                // the parsing below needs nothing else from it.
                using (LorririaWSConnectionAdapter adapter = new LorririaWSConnectionAdapter())
                {
                    adapter.InsertSoapEnvelopeIntoWebRequest(soapEnvelope);
                    result = adapter.SubmitSoapRequest();
                }

                // The result arrives as XML text inside the SOAP reply, so the Value of the first
                // of_consultaReturn element is parsed again as a separate document.
                var consultResult = XDocument.Parse(result).Descendants("of_consultaReturn")?.FirstOrDefault();
                List<XElement> innerBlockList = XElement.Parse(consultResult.Value)?.Descendants(GrlAreas.GRLTPMOR.ToString())?.ToList();
                // Only the first block is mapped, and any additional matches in the reply are
                // ignored.
                grlTpMor = ParseGrlTpMorResult(innerBlockList?.FirstOrDefault());
            }
            return grlTpMor;
        }

        /// <summary>
        /// Maps the blocks in order through ParseGrlTpMorResult. A null or empty input gives an
        /// empty list, not null.
        /// </summary>
        private List<LorririaGrlTpMor> ParseGrlTpMorResults(List<XElement> innerBlockList)
        {
            var returnList = new List<LorririaGrlTpMor>();
            if (innerBlockList != null && innerBlockList.Count() > 0)
            {
                foreach (var item in innerBlockList)
                {
                    returnList.Add(ParseGrlTpMorResult(item));
                }
            }
            return returnList;
        }

        private LorririaGrlTpMor ParseGrlTpMorResult(XElement innerBlock)
        {
            LorririaGrlTpMor tpMor = null;
            if (innerBlock != null)
            {
                tpMor = new LorririaGrlTpMor();

                // Each column comes from the first descendant with that name, and a missing
                // element leaves the property at its default.
                var grlTpMorada = innerBlock.Descendants(GrlTpMorMarkers.GRLTPMORADA.ToString()).FirstOrDefault();
                if (grlTpMorada != null)
                {
                    int gCod = 0;
                    // "12" gives 12, while an empty or non-numeric value fails TryParse and leaves
                    // GrlTpMorada at 0.
                    int.TryParse(grlTpMorada.Value, out gCod);
                    tpMor.GrlTpMorada = gCod;
                }

                var grlTpMorDesig = innerBlock.Descendants(GrlTpMorMarkers.GRLTPMORDESIG.ToString()).FirstOrDefault();
                if (grlTpMorDesig != null)
                {
                    tpMor.GrlTpMorDesig = grlTpMorDesig.Value;
                }
            }
            return tpMor;
        }


        /// <summary>
        /// Builds a requests element with id "1" that holds a fields element with the area and
        /// npag, then the filter, then field elements for the two columns ParseGrlTpMorResult reads
        /// back. npag defaults to 1.
        /// </summary>
        private static XDocument CreateTpMorAreaConsult(TpMorMarkers marker, string oper, string value, int npag = 1)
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
                                new XAttribute("aplic", GrlAreas.GRLTPMOR),
                                new XAttribute("npag", npag)),
                                    conditionFilter,
                                    new XElement("field", new XAttribute("name", GrlTpMorMarkers.GRLTPMORADA)),
                                    new XElement("field", new XAttribute("name", GrlTpMorMarkers.GRLTPMORDESIG)))
            );

            return advConsultDocument;
        }
    }
}
