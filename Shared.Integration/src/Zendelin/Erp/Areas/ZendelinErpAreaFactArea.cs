/*
 * Queries the ERP web service over SOAP for billing area records and maps each returned AREAFACT
 * element into a ZendelinErpAreaFact. Get builds an optional application-code filter and wraps it
 * with the token through the inherited CreateBaseAreaConsult. It inserts the result into a fresh
 * envelope and submits it through a connection adapter. The reply's ef_getReturn text is then
 * parsed as a second XML document. An exception element in that payload becomes a thrown
 * Exception; otherwise ParseResponse hands each record to ParseAreaFact.
 */
using Shared.Integration.Zendelin.Adapters;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Zendelin.Managers;
using Shared.Utils.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Shared.Integration.Zendelin.Erp.Areas
{
    /// <summary>
    /// Gestão de Áreas de facturação
    /// </summary>
    public class ZendelinErpAreaFactArea : ZendelinErpBaseArea
    {
        /// <summary>
        /// Tabela: AREASFACT
        /// </summary>
        public static readonly string AREA = "AREAFACT";

        /// <summary>
        /// Returns null when CreateBaseAreaConsult yields null, since no request is sent then, and
        /// an empty list when the reply holds no AREAFACT elements.
        /// </summary>
        public List<ZendelinErpAreaFact> Get(string codaplicp, string tokenId)
        {
            List<ZendelinErpAreaFact> erplist = null;

            var envelopeCont = string.Empty;
            var innerParams = new List<XElement>();
            var xmlInnerBlock = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();

            //CODAPLIC
            if ( !string.IsNullOrWhiteSpace(codaplicp) )
            {
                // The filter is added only for a non-blank code, so a blank or null codaplicp
                // sends the query with no filters.
                Markers.GrlOperators.TryGetValue("Equals", out envelopeCont);
                innerParams.Add(CreateFilter("CODAPLICP", envelopeCont, codaplicp));
            }

            var filtro = CreateBaseAreaConsult(AREA, innerParams, tokenId);

            if (filtro != null)
            {
                ZendelinSoapEnvelopeManager.AddErpGetInnerBlock(xmlInnerBlock, filtro.ToString());
                string response  = string.Empty;
                // The adapter is disposed as soon as the response string has been read, before any
                // parsing starts.
                using (var connAdapter = new ZendelinWSConnectionAdapter(Url))
                {
                    connAdapter.InsertSoapEnvelopeIntoWebRequest(xmlInnerBlock);
                    response = connAdapter.SubmitSoapRequest();
                }

                var xmlResp = XDocument.Parse(response).Descendants("ef_getReturn").FirstOrDefault();

                // The ef_getReturn element carries its result as text, so that text is parsed
                // again to reach the exception and record elements.
                var elem = XElement.Parse(xmlResp.Value);
                var excep = elem?.DescendantsAndSelf("exception").FirstOrDefault();

                if (excep != null)
                {
                    var errorCode = (excep.Descendants("codigo").FirstOrDefault()?.Value);
                    var errorMessage = excep.Descendants("erro").FirstOrDefault()?.Value;
                    var erroDetail = excep.Descendants("detalhe").FirstOrDefault()?.Value;

                    // For example, codigo 12, erro "X" and detalhe "Y" give "Código de erro: 12
                    // Mensagem: X Detalhes: Y"; the detail is appended only when non-blank and
                    // different from the message.
                    string errorMensage = string.Format("Código de erro: {0} Mensagem: {1}", errorCode, errorMessage);
                    if ( !string.IsNullOrWhiteSpace(erroDetail) && !erroDetail.Equals(errorMessage))
                    {
                        errorMensage += string.Format(" Detalhes: {0}", erroDetail);
                    }
                    throw new Exception(errorMensage);
                }
                
                // Descendants matches AREAFACT elements at any depth.
                var resultContent = elem.Descendants(AREA)?.ToList();
                erplist = ParseResponse(resultContent);
        
            }
            return erplist;
        }

        /// <summary>
        /// Null or empty input yields an empty list, and records keep the order of the reply.
        /// </summary>
        private List<ZendelinErpAreaFact> ParseResponse(List<XElement> responseBlock)
        {
            var erpList = new List<ZendelinErpAreaFact>();

            if (responseBlock != null && responseBlock.Count > 0)
            {
                foreach (var elem in responseBlock)
                {
                    var areaFact = ParseAreaFact(elem);
                    erpList.Add(areaFact);
                }
            }

            return erpList;
        }

        /// <summary>
        /// Each field takes the first matching descendant; absent string fields stay null, and
        /// IDAREA goes through Parser.Parse&lt;int&gt; with 0 as its second argument.
        /// </summary>
        private ZendelinErpAreaFact ParseAreaFact(XElement elem)
        {
            return new ZendelinErpAreaFact
            {
                IdArea = Parser.Parse<int>(elem.Descendants("IDAREA").FirstOrDefault()?.Value, 0),
                Area = elem.Descendants("AREA").FirstOrDefault()?.Value,
                CodAplic = elem.Descendants("CODAPLIC").FirstOrDefault()?.Value,
                CodPerPag = elem.Descendants("CODPERPAG").FirstOrDefault()?.Value,
                PerPag = elem.Descendants("PERPAG").FirstOrDefault()?.Value                
            };
        }
    }
}
