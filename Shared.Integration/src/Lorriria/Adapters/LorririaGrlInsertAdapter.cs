/*
 * Reads and writes ERP customer records through the ACE service, using whatever session id
 * LorririaAuthenticationAdapter.SessionID holds at call time. Reads delegate to
 * LorririaGrlConsultAdapter. Writes wrap one GRLENT record in a requests document, put it as CDATA
 * into the insert block, post it, and parse the XML text the reply returns inside
 * of_insercaoReturn. An ERRO element becomes an exception. Otherwise the write returns the
 * record's GRLNUMFENTI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Shared.Integration.Lorriria.Data;
using Shared.Integration.Lorriria.Managers;

namespace Shared.Integration.Lorriria.Adapters {
	/// <summary>
	/// Reads customers by taxpayer number and writes GRLENT records through the ACE service
	/// (of_insercao); a write returns the entity number the service gives back.
	/// </summary>
	public class LorririaGrlInsertAdapter {
		/// <summary>
		/// Only the taxpayer number is given, and the other two criteria are passed as null.
		/// </summary>
		public LorririaGrlEntity GetEntityByNif(string nif) {
			return new LorririaGrlConsultAdapter().GrlEntArea(null, nif, null, LorririaAuthenticationAdapter.SessionID);
		}

		public IEnumerable<LorririaGrlEntity> GetEntitiesListByNif(string nif) {
			return new LorririaGrlConsultAdapter().GrlEntAreaList(null, nif, null, LorririaAuthenticationAdapter.SessionID);
		}

		public string GrlInsertEntity(LorririaGrlEntity entity) {
			return SubmitEntity(entity, "I");
		}

		public string GrlUpdatetEntity(LorririaGrlEntity entity) {
			return SubmitEntity(entity, "A");
		}

		/// <summary>
		/// oper "I" inserts, "A" updates the record keyed by GRLNUMFENTI.
		/// </summary>
		private static string SubmitEntity(LorririaGrlEntity entity, string oper) {
			// The request carries id 1 and the operation letter. Its only child is the GRLENT
			// record.
			var innerDoc = new XDocument(new XElement("requests", new XAttribute("id", 1), new XAttribute("oper", oper), ToGrlEntRecord(entity)));

			var doc = LorririaSoapEnvelopeManager.CreateLorririaAceSoapEnvelope();
			// The inner document is sent as text in CDATA, so the service receives it as one
			// string and not as child elements of the envelope.
			LorririaSoapEnvelopeManager.AddInsertBlock(doc, LorririaAuthenticationAdapter.SessionID, new XCData(innerDoc.ToString()));

			string resultInfo;
			// A null url posts to the data-integration endpoint.
			using (var conn = new LorririaWSConnectionAdapter(null)) {
				conn.InsertSoapEnvelopeIntoWebRequest(doc);
				resultInfo = conn.SubmitSoapRequest();
			}

			// Like the consults, the reply carries its result as XML text inside of_insercaoReturn.
			var innerBlock = XElement.Parse(XDocument.Parse(resultInfo).Descendants("of_insercaoReturn").First().Value);
			// DescendantsAndSelf finds ERRO whether it is the root of the inner block or nested
			// inside it.
			var error = innerBlock.DescendantsAndSelf("ERRO").FirstOrDefault();
			if (error != null) {
				var code = error.Attribute("codigo")?.Value;
				// Data keeps the code and message apart under CODE and MSG, so callers need not
				// parse the text.
				Exception ex = new Exception("Código de erro: " + code + " Mensagem: " + error.Value);
				ex.Data.Add("CODE", code);
				ex.Data.Add("MSG", error.Value);
				throw ex;
			}

			// Null when the reply carries no GRLNUMFENTI, as can happen on an update that returns
			// no number.
			return innerBlock.DescendantsAndSelf(GrlEntMarkers.GRLNUMFENTI.ToString()).FirstOrDefault()?.Value;
		}

		/// <summary>
		/// Through dynamic, any object with these property names fits. A null value writes an empty
		/// element, and element order is fixed by this list.
		/// </summary>
		internal static XElement ToGrlEntRecord(dynamic e) {
			return new XElement(GrlAreas.GRLENT.ToString(),
				new XElement(GrlEntMarkers.GRLNUMFENTI.ToString(), e.GrlNumFEnti),
				new XElement(GrlEntMarkers.GRLTPENTI.ToString(), e.GrlTpEnti),
				new XElement(GrlEntMarkers.GRLNOMEFENTI.ToString(), e.GrlNomeFEnti),
				new XElement(GrlEntMarkers.GRLDTNASC.ToString(), e.GrlDtNasc),
				new XElement(GrlEntMarkers.GRLSEXO.ToString(), e.GrlSexo),
				new XElement(GrlEntMarkers.GRLCODCNACI.ToString(), e.GrlCodCNaci),
				new XElement(GrlEntMarkers.GRLNUMCONTRIB.ToString(), e.GrlNumContrib),
				new XElement(GrlEntMarkers.GRLTELEFONE.ToString(), e.GrlTelefone),
				new XElement(GrlEntMarkers.GRLEMAIL.ToString(), e.GrlEmail),
				new XElement(GrlEntMarkers.GRLCODTPIDENT.ToString(), e.GrlCodTpIdent),
				new XElement(GrlEntMarkers.GRLNUMIDENT.ToString(), e.GrlNumIdent),
				new XElement(GrlEntMarkers.GRLTPMORAD.ToString(), e.GrlTpMorad),
				new XElement(GrlEntMarkers.GRLNUMMORA.ToString(), e.GrlNumMora),
				new XElement(GrlEntMarkers.GRLDESIGRUARESID.ToString(), e.GrlDesigRuaResid),
				new XElement(GrlEntMarkers.GRLSONUMERORESID.ToString(), e.GrlSoNumeroResid),
				new XElement(GrlEntMarkers.GRLNUMPOST.ToString(), e.GrlNumPost),
				new XElement(GrlEntMarkers.GRLCODPOSTRESID.ToString(), e.GrlCodPostResid),
				new XElement(GrlEntMarkers.GRLDESIGPOSTRESID.ToString(), e.GrlDesigPostResid),
				new XElement(GrlEntMarkers.GRLCODFREGRESID.ToString(), e.GrlCodFregResid),
				new XElement(GrlEntMarkers.GRLDESIGFREGRESID.ToString(), e.GrlDesigFregResid),
				new XElement(GrlEntMarkers.GRLCODCONCRESID.ToString(), e.GrlCodConcResid),
				new XElement(GrlEntMarkers.GRLDESIGCONCRESID.ToString(), e.GrlDesigConcResid),
				new XElement(GrlEntMarkers.GRLSITIO.ToString(), e.GrlSitio),
				new XElement(GrlEntMarkers.GRLCODPAIS.ToString(), e.GrlCodPais));
		}
	}
}
