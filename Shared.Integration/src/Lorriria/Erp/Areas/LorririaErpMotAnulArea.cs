/*
 * Fetches every MOTANUL record from the ERP web service and turns each one into a
 * LorririaErpMotAnul. Get builds an unfiltered area query through the inherited
 * CreateBaseAreaConsult, wraps it in a SOAP envelope and posts it through a
 * LorririaWSConnectionAdapter to Url. It then pulls out the inner response block with the
 * inherited GetResponseInnerBlock and hands the top-level records to ParseResponse, which maps
 * each one through ParseMotAnul.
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
    /// Queries the MOTANUL area of the ERP and maps each returned record to an LorririaErpMotAnul.
    /// </summary>
    public class LorririaErpMotAnulArea : LorririaErpBaseArea
    {
        public static readonly string AREA = @"MOTANUL";

        public List<LorririaErpMotAnul> Get(string tokenId)
        {
            List<LorririaErpMotAnul> result = null;
            var filter = string.Empty;

            var filtersAux = new List<XElement>(); //empty filter

            //Create soap Envelope
            var soapEnvelopeXml = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();

            XDocument areaDocument = null;

            // No filters are sent, so the request covers the whole area. If this returns null, no
            // request is made and Get returns null instead of a list.
            areaDocument = CreateBaseAreaConsult(AREA, filtersAux, tokenId);

            if (areaDocument != null)
            {
                LorririaSoapEnvelopeManager.AddErpGetInnerBlock(soapEnvelopeXml, areaDocument.ToString());
                var soapResult = string.Empty;
                // The connection is disposed once the reply string has been read, before any
                // parsing starts.
                using (var wsConnection = new LorririaWSConnectionAdapter(Url))
                {
                    //Insert soap envelope into web request
                    wsConnection.InsertSoapEnvelopeIntoWebRequest(soapEnvelopeXml);

                    //get result
                    soapResult = wsConnection.SubmitSoapRequest();
                }

                //Get inner response block
                var resposeBlock = GetResponseInnerBlock(soapResult);

                IsValidResponse(resposeBlock);

                // Every MOTANUL element at any depth, except a field nested in a record, becomes one result item.
                var responseBlock = resposeBlock.Descendants(AREA)?.Where(e => !e.Ancestors(AREA).Any()).ToList();
              
                result = ParseResponse(responseBlock);
            }

            return result;
        }

        private List<LorririaErpMotAnul> ParseResponse(List<XElement> responseBlock)
        {
            var result = new List<LorririaErpMotAnul>();
            // A null or empty record list gives an empty list rather than null.
            if (responseBlock != null && responseBlock.Count > 0)
            {
                foreach (var item in responseBlock)
                {
                    var motAnul = ParseMotAnul(item);

                    result.Add(motAnul);
                }
            }
            return result;
        }

        private LorririaErpMotAnul ParseMotAnul(XElement elem)
        {
           
            // The record element is itself named MOTANUL, but Descendants skips the element it is
            // called on, so the MOTANUL lookup here finds the nested field. IDMOTANUL is read as
            // an int through Parser.Parse with 0 passed as the default.
            return new LorririaErpMotAnul
            {
                IdMotAnul = Parser.Parse<int>(elem.Descendants(XName.Get("IDMOTANUL"))?.FirstOrDefault()?.Value, 0),
                MotAnul = elem.Descendants(XName.Get("MOTANUL"))?.FirstOrDefault()?.Value,

            };
        }
    }
}
