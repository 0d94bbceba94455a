/*
 * Looks up TIPODOC records in the ERP, narrowed by any combination of equality filters, and maps
 * each record to a LorririaErpTipoDoc. Get turns each supplied argument into a filter element that
 * uses the Equals operator from Markers.GrlOperators. It passes the filter list to the inherited
 * CreateBaseAreaConsult and sends the resulting SOAP request. Every TIPODOC element in a valid
 * reply then goes through ParseResponse and ParseTipoDoc.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Lorriria.Constants;
using Shared.Integration.Lorriria.Erp.Data;
using Shared.Integration.Lorriria.Managers;
using Shared.Utils.Utilities;

namespace Shared.Integration.Lorriria.Erp.Areas
{
    /// <summary>
    /// Queries the TIPODOC area with optional equality filters and maps each record to an
    /// LorririaErpTipoDoc.
    /// </summary>
    public class LorririaErpTipoDocArea : LorririaErpBaseArea
    {
        public static readonly string AREA = @"TIPODOC";
        

        /// <summary>
        /// Each parameter has its own skip value. tpdocp and idtpprocp are skipped only when
        /// negative, idtpdocump is skipped at 0 or below, and string parameters are skipped when
        /// null, empty or whitespace. For example, Get(0, null, 0, "", null, -1, t) filters only on
        /// TPDOCP = 0.
        /// </summary>
        public List<LorririaErpTipoDoc> Get(int tpdocp, string codaplicp, int idtpdocump, string idareap, string codservp, int idtpprocp, string tokenId)
        {
            List<LorririaErpTipoDoc> result = null;
            var filter = string.Empty;

            var filters = new List<XElement>(); //empty filter

            //By TpDoc
            if (tpdocp >= 0)
            {
                // "Equals" is present in the operator map, so filter holds "=" for every filter
                // built below.
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("TPDOCP", filter, tpdocp.ToString()));
            }

            //By CodAplic
            if (!string.IsNullOrWhiteSpace(codaplicp))
            {
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("CODAPLICP", filter, codaplicp));
            }

            //By IdTpDocum
            if (idtpdocump > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("IDTPDOCUMP", filter, idtpdocump.ToString()));
            }

            //By IdArea
            if (!string.IsNullOrWhiteSpace(idareap))
            {
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("IDAREAP", filter, idareap));
            }

            if (!string.IsNullOrWhiteSpace(codservp))
            {
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("CODSERVP", filter, codservp));
            }

            if (idtpprocp >= 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("IDTPPROCP", filter, idtpprocp.ToString()));
            }

            //Create soap Envelope
            var soapEnvelopeXml = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();

            XDocument areaDocument = null;

            // When every argument is at its skip value, the filter list is empty and the query
            // returns the whole area.
            areaDocument = CreateBaseAreaConsult(AREA, filters, tokenId);


            if (areaDocument != null)
            {
                LorririaSoapEnvelopeManager.AddErpGetInnerBlock(soapEnvelopeXml, areaDocument.ToString());
                var soapResult = string.Empty;
                using (var wsConnection = new LorririaWSConnectionAdapter(Url))
                {
                    //Insert soap request insert soap envelope into web request
                    wsConnection.InsertSoapEnvelopeIntoWebRequest(soapEnvelopeXml);

                    //get result
                    soapResult = wsConnection.SubmitSoapRequest();
                }
                //Get inner response block
                var resposeBlock = GetResponseInnerBlock(soapResult);

                // An invalid reply leaves result null, while a valid reply with no records gives
                // an empty list, so callers can tell the two cases apart.
                if (IsValidResponse(resposeBlock))
                {
                    // TIPODOC elements are taken from any depth, and each one is treated as a
                    // record.
                    var responseBlock = resposeBlock.Descendants(AREA)?.ToList();
                    result = ParseResponse(responseBlock);
                }
            
            }

            return result;
        }

        private List<LorririaErpTipoDoc> ParseResponse(List<XElement> responseBlock)
        {
            var result = new List<LorririaErpTipoDoc>();
            if (responseBlock != null && responseBlock.Count > 0)
            {
                foreach (var item in responseBlock)
                {
                    var tipoDoc = ParseTipoDoc(item);

                    result.Add(tipoDoc);
                }
            }
            return result;
        }

        private LorririaErpTipoDoc ParseTipoDoc(XElement elem)
        {

            // IDTPDOCUM, TPDOC and IDAREA are read as ints through Parser.Parse with 0 passed as
            // the default. Text fields stay null when their child element is missing, and only the
            // first match for each name is used.
            return new LorririaErpTipoDoc
            {
                IdTpDocum = Parser.Parse<int>(elem.Descendants(XName.Get("IDTPDOCUM"))?.FirstOrDefault()?.Value, 0),
                TpDocum = elem.Descendants(XName.Get("TPDOCUM"))?.FirstOrDefault()?.Value,
                TpDoc = Parser.Parse<int>(elem.Descendants(XName.Get("TPDOC"))?.FirstOrDefault()?.Value, 0),
                IdArea = Parser.Parse<int>(elem.Descendants(XName.Get("IDAREA"))?.FirstOrDefault()?.Value, 0),
                Area = elem.Descendants(XName.Get("AREA"))?.FirstOrDefault()?.Value,
                CodAplic = elem.Descendants(XName.Get("CODAPLIC"))?.FirstOrDefault()?.Value,
                CodServico = elem.Descendants(XName.Get("CODSERVICO"))?.FirstOrDefault()?.Value,
                Servico = elem.Descendants(XName.Get("SERVICO"))?.FirstOrDefault()?.Value

            };
        }
    }
}
