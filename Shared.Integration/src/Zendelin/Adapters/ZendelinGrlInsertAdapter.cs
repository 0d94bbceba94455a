/*
 * Customer reads go to ZendelinGrlConsultAdapter, and writes go through SubmitEntity. Both use the
 * session ID and token currently held in ZendelinAuthenticationAdapter's static properties. A
 * write wraps the GRLENT record in a "requests" element, embeds it as CDATA in the ACE SOAP
 * envelope's insert block and posts it. The reply's inner XML is then checked for an ERRO element
 * first, and only then for the new entity number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Lorriria.Adapters;
using Shared.Integration.Zendelin.Data;
using Shared.Integration.Zendelin.Managers;

namespace Shared.Integration.Zendelin.Adapters
{
    /// <summary>
    /// Reads customers by taxpayer number and writes GRLENT records through the ACE service
    /// (ef_insercao); a write returns the entity number the service gives back.
    /// </summary>
    public class ZendelinGrlInsertAdapter
    {
        public ZendelinGrlEntity GetEntityByNif(string nif)
        {
            // Null is passed for the first and third lookup arguments, so only the taxpayer number
            // filters; this overload yields one entity, while GetEntitiesListByNif yields every
            // match.
            return new ZendelinGrlConsultAdapter().GrlEntArea(null, nif, null, ZendelinAuthenticationAdapter.SessionID, ZendelinAuthenticationAdapter.SessionTokenID);
        }

        public IEnumerable<ZendelinGrlEntity> GetEntitiesListByNif(string nif)
        {
            return new ZendelinGrlConsultAdapter().GrlEntAreaList(null, nif, null, ZendelinAuthenticationAdapter.SessionID, ZendelinAuthenticationAdapter.SessionTokenID);
        }

        public string GrlInsertEntity(ZendelinGrlEntity entity)
        {
            return SubmitEntity(entity, "I");
        }

        public string GrlUpdatetEntity(ZendelinGrlEntity entity)
        {
            return SubmitEntity(entity, "A");
        }

        /// <summary>
        /// oper "I" inserts, "A" updates the record keyed by GRLNUMFENTI.
        /// </summary>
        private static string SubmitEntity(ZendelinGrlEntity entity, string oper)
        {
            // The tokenid attribute falls back to an empty string when no session token is held,
            // so it is always written; the entity body comes from the Lorriria adapter's GRLENT
            // serializer.
            var innerDoc = new XDocument(new XElement("requests", new XAttribute("id", 1), new XAttribute("tokenid", ZendelinAuthenticationAdapter.SessionTokenID ?? string.Empty),
                new XAttribute("oper", oper), LorririaGrlInsertAdapter.ToGrlEntRecord(entity)));

            var doc = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();
            // The inner request travels as CDATA text, so its markup is carried as a string inside
            // the envelope rather than as child elements.
            ZendelinSoapEnvelopeManager.AddInsertBlock(doc, ZendelinAuthenticationAdapter.SessionID, new XCData(innerDoc.ToString()));

            string response;
            using (var conn = new ZendelinWSConnectionAdapter(null))
            {
                conn.InsertSoapEnvelopeIntoWebRequest(doc);
                response = conn.SubmitSoapRequest();
            }

            // The ef_insercaoReturn text is itself XML, hence the second parse; First throws if
            // that element is absent, so such a reply surfaces as an exception, not a null result.
            var results = XElement.Parse(XDocument.Parse(response).Descendants("ef_insercaoReturn").First().Value);
            var errNode = results.DescendantsAndSelf("ERRO").FirstOrDefault();
            if (errNode != null)
            {
                var errorCode = errNode.Attribute("codigo")?.Value;
                // Code and message are also stored in Exception.Data under CODE and MSG so callers
                // need not parse the text; a missing codigo attribute gives a null code.
                throw new Exception("Código de erro: " + errorCode + " Mensagem: " + errNode.Value)
                {
                    Data = { { "CODE", errorCode }, { "MSG", errNode.Value } }
                };
            }

            // Null when the reply carries no GRLNUMFENTI element and no ERRO.
            return results.DescendantsAndSelf(GrlEntMarkers.GRLNUMFENTI.ToString()).FirstOrDefault()?.Value;
        }
    }
}
