/*
 * Builds the Zendelin SOAP envelopes by reusing the Lorriria builders and renaming the ACE
 * operation elements they produce. The Create methods return the Lorriria envelopes unchanged.
 * Each Add method first lets the base method add its block, then renames the first matching of_*
 * element in the ace namespace to its ef_* name. If the base method did not create that element,
 * First() throws.
 */
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Lorriria.Managers;

namespace Shared.Integration.Zendelin.Managers
{
    /// <summary>
    /// The envelopes of the Lorriria copy of this client; the ERP (ef_*) blocks are the same, and
    /// this service names its ACE operations ef_validauser, ef_consulta and ef_insercao.
    /// </summary>
    public class ZendelinSoapEnvelopeManager : LorririaSoapEnvelopeManager
    {
        public static XDocument CreateZendelinAceSoapEnvelope()
        {
            return CreateLorririaAceSoapEnvelope();
        }

        public static XDocument CreateZendelinErpSoapEnvelope()
        {
            return CreateLorririaErpSoapEnvelope();
        }

        public static new void AddAceAuthElement(XDocument doc, string user, string pass, string empcode)
        {
            LorririaSoapEnvelopeManager.AddAceAuthElement(doc, user, pass, empcode);
            doc.Descendants(ace + "of_validauser").First().Name = ace + "ef_validauser";
        }

        public static new bool AddConsultBlock(XDocument doc, string sessionId, string consultParam)
        {
            LorririaSoapEnvelopeManager.AddConsultBlock(doc, sessionId, consultParam);
            doc.Descendants(ace + "of_consulta").First().Name = ace + "ef_consulta";
            // This returns true whenever the rename succeeds, whatever the base call produced.
            return true;
        }

        public static new void AddInsertBlock(XDocument doc, string sessionId, XCData insertParam)
        {
            LorririaSoapEnvelopeManager.AddInsertBlock(doc, sessionId, insertParam);
            doc.Descendants(ace + "of_insercao").First().Name = ace + "ef_insercao";
        }
    }
}
