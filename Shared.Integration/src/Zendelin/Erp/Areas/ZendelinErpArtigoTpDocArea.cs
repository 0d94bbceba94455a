/*
 * Queries the ERP's ARTIGOTPDOC view over SOAP and turns each returned record into a
 * ZendelinErpArtigoTpDoc. Get builds optional equality filters and gets a request document from
 * the base class. It wraps that document in a SOAP envelope, sends it to the base class Url
 * through a connection adapter, and lets the base class pull out the inner reply and reject error
 * replies. ParseResponse then walks the matched elements, and ParseArtigoTpDoc reads each field by
 * tag name, using fallback values for numeric fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Zendelin.Managers;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Areas
{
    public class ZendelinErpArtigoTpDocArea : ZendelinErpBaseArea
    {
        /// <summary>
        /// Constante da designação da área
        /// </summary>
        public static readonly string AREA = "ARTIGOTPDOC";

        public List<ZendelinErpArtigoTpDoc> Get(int idtpdocump, int idtpprocp, string tokenId)
        {
            // Stays null unless a request document is built and the reply passes validation. The
            // base IsValidResponse either returns true or throws, so an error reply reaches the
            // caller as an exception, not as null.
            List<ZendelinErpArtigoTpDoc> GetData = null;
            string getOper = string.Empty;
            List<XElement> filters = new List<XElement>();
            XDocument gdoc = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();
            XDocument rdoc = null;

            // A value of zero or below adds no filter, so Get(0, 0, token) asks for the whole view
            // without filters.
            if (idtpdocump > 0)
            {
                // The operator text comes from the shared Markers table under the key "Equals".
                Markers.GrlOperators.TryGetValue("Equals", out getOper);
                filters.Add(CreateFilter("IDTPDOCUMP", getOper, idtpdocump.ToString()));
            }

            if (idtpprocp > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out getOper);
                filters.Add(CreateFilter("IDTPPROCP", getOper, idtpprocp.ToString()));
            }

            rdoc = CreateBaseAreaConsult(AREA, filters, tokenId);

            if (rdoc != null)
            {
                string soapResult = string.Empty;

                // The request document is serialized to a string before it goes into the
                // envelope's inner block.
                ZendelinSoapEnvelopeManager.AddErpGetInnerBlock(gdoc, rdoc.ToString());

                // The envelope must be inserted before submitting. The adapter is disposed once
                // the reply string has been read.
                using (var conn = new Adapters.ZendelinWSConnectionAdapter(Url))
                {
                    conn.InsertSoapEnvelopeIntoWebRequest(gdoc);
                    soapResult = conn.SubmitSoapRequest();
                }
               
                // The inner block is the XML carried as text inside ef_getReturn.
                XElement responseBlock = GetResponseInnerBlock(soapResult);
                if (IsValidResponse(responseBlock))
                {
                    // Every ARTIGOTPDOC element at any depth of the reply becomes one record.
                    var responseData = responseBlock.Descendants(AREA)?.ToList();
                    GetData = ParseResponse(responseData);
                }
            }
            return GetData;
        }

        /// <summary>
        /// Returns an empty list, never null, when the input is null or has no elements.
        /// </summary>
        private List<ZendelinErpArtigoTpDoc> ParseResponse(List<XElement> responseBlock)
        {
            //  Instantiate the result data class
            List<ZendelinErpArtigoTpDoc> GetData = new List<ZendelinErpArtigoTpDoc>();

            //  Check if the response block has values
            if (responseBlock != null && responseBlock.Count > 0)
            {
                foreach (var elem in responseBlock)
                {
                    //  Parses each item of the Xml Response and adds it to the list
                    ZendelinErpArtigoTpDoc artigoTpDoc = ParseArtigoTpDoc(elem);
                    GetData.Add(artigoTpDoc);
                }
            }
            return GetData;
        }

        private ZendelinErpArtigoTpDoc ParseArtigoTpDoc(XElement elem)
        {
            // Each field takes the first matching descendant. A missing tag gives null for text
            // fields and the fallback 0 or 0.00m for parsed numeric fields. IVAIncArtigo and
            // IVAInvArtigo are true only when the parsed value equals 1, so "0" or a missing tag
            // gives false.
            return new ZendelinErpArtigoTpDoc
            {
                IdTpDocum = Parser.Parse(elem.Descendants("IDTPDOCUM").FirstOrDefault()?.Value, 0),
                IdArtigo = Parser.Parse(elem.Descendants("IDARTIGO").FirstOrDefault()?.Value, 0),
                CodArtigo = elem.Descendants("CODARTIGO").FirstOrDefault()?.Value,
                DesigArtigo = elem.Descendants("DESIGARTIGO").FirstOrDefault()?.Value,
                CodTpArtigo = Parser.Parse(elem.Descendants("CODTPARTIGO").FirstOrDefault()?.Value, 0),
                TpArtigo = elem.Descendants("TPARTIGO").FirstOrDefault()?.Value,
                BaseLegArtigo = elem.Descendants("BASELEGARTIGO").FirstOrDefault()?.Value,
                CodTpIVAArtigo = Parser.Parse(elem.Descendants("CODTPIVAARTIGO").FirstOrDefault()?.Value, 0),
                TpIVAArtigo = elem.Descendants("TPIVAARTIGO").FirstOrDefault()?.Value,
                IdIVAArtigo = Parser.Parse(elem.Descendants("IDIVAARTIGO").FirstOrDefault()?.Value, 0),
                IVAArtigo = elem.Descendants("IVAARTIGO").FirstOrDefault()?.Value,
                TaxaIVAartigo = elem.Descendants("TAXAIVAARTIGO").FirstOrDefault()?.Value,
                IVAIncArtigo = Parser.Parse(elem.Descendants("IVAINCARTIGO").FirstOrDefault()?.Value, 0) == 1,
                IVAInvArtigo = Parser.Parse(elem.Descendants("IVAINVARTIGO").FirstOrDefault()?.Value, 0) == 1,
                BaseIVAArtigo = elem.Descendants("BASEIVAARTIGO").FirstOrDefault()?.Value,
                TpSAFT = elem.Descendants("TPSAFT").FirstOrDefault()?.Value,
                TipoSAFT = elem.Descendants("TIPOSAFT").FirstOrDefault()?.Value,
                CodTpIsArtigo = Parser.Parse(elem.Descendants("CODTPISARTIGO").FirstOrDefault()?.Value, 0),
                TpIsArtigo = elem.Descendants("TPISARTIGO").FirstOrDefault()?.Value,
                IdIsArtigo = Parser.Parse(elem.Descendants("IDISARTIGO").FirstOrDefault()?.Value, 0),
                IsArtigo = elem.Descendants("ISARTIGO").FirstOrDefault()?.Value,
                CodTpValArtigo = elem.Descendants("CODTPVALARTIGO").FirstOrDefault()?.Value,
                TpValArtigo = elem.Descendants("TPVALARTIGO").FirstOrDefault()?.Value,
                ValArtigo = Parser.Parse(elem.Descendants("VALARTIGO").FirstOrDefault()?.Value, 0.00m),
            };
        }
    }
}
