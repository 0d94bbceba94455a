/*
 * Looks up document types in the ERP TIPODOC area. Get builds equality filters from its optional
 * arguments and wraps them with the token through CreateBaseAreaConsult. It sends the block in a
 * new ERP SOAP envelope through ZendelinWSConnectionAdapter and extracts the reply's inner block.
 * Only when IsValidResponse accepts that block are the TIPODOC elements parsed into
 * ZendelinErpTipoDoc objects.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Zendelin.Managers;
using Shared.Integration.Zendelin.Adapters;
using Shared.Utils.Utilities;
using Shared.Integration.Zendelin.Constants;

namespace Shared.Integration.Zendelin.Erp.Areas
{
	/// <summary>
	/// Document type service.
	/// </summary>
	public class ZendelinErpTipoDocArea : ZendelinErpBaseArea
	{
		#region Area

		public static readonly string AREA = "TIPODOC";

		#endregion

		#region Get Functionality

		/// <summary>
		/// Gets the ErpTpDoc list.
		/// </summary>
		/// <param name="tpdocp">
		/// Document type.
		/// </param>
		/// <param name="codaplicp">
		/// Application code.
		/// </param>
		/// <param name="idtpdocump">
		/// Identifier
		/// </param>
		/// <param name="idareap">
		/// Area identifier.
		/// </param>
		/// <param name="codservp">
		/// Service code.
		/// </param>
		/// <param name="idtpprocp">
		/// Process Type Identifier.
		/// </param>
		/// <param name="tokenId">
		/// Token id obtained with Login.
		/// </param>
		/// <returns>
		/// The ErpTpDoc list.
		/// </returns>
		public List<ZendelinErpTipoDoc> Get(int tpdocp, string codaplicp, int idtpdocump, string idareap,  string codservp, int idtpprocp, string tokenId)
		{
			// Null when no consult block is built or IsValidResponse rejects the reply. An
			// accepted reply with no TIPODOC elements gives an empty list.
			List<ZendelinErpTipoDoc> result = null;
			string oper = string.Empty;

			List<XElement> filters = new List<XElement>();

			//build the xml envelope
			XDocument xmlEnvelope = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();

			//build the inner block
			XDocument innerBlock = null;
			
			// Unlike idtpdocump, 0 is a real value here: tpdocp 0 sends a TPDOCP "=" 0 filter, and
			// only a negative value leaves TPDOCP out.
			if (tpdocp >= 0 )
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("TPDOCP", oper, tpdocp.ToString()));
			}
			if (!string.IsNullOrWhiteSpace(codaplicp))
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("CODAPLICP", oper, codaplicp));
			}
			// Only positive ids filter, so 0 leaves IDTPDOCUMP out.
			if (idtpdocump>0)
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("IDTPDOCUMP", oper, idtpdocump.ToString()));
			}
			// idareap is a text filter, sent as given when it has any non-whitespace character.
			if (!string.IsNullOrWhiteSpace(idareap))
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("IDAREAP", oper, idareap));
			}
			if (!string.IsNullOrWhiteSpace(codservp))
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("CODSERVP", oper, codservp));
			}
			// Same rule as tpdocp: 0 filters on IDTPPROCP and negative values skip it.
			if (idtpprocp>=0 )
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("IDTPPROCP", oper, idtpprocp.ToString()));
			}
			innerBlock = CreateBaseAreaConsult(AREA, filters, tokenId);


			if (innerBlock != null)
			{
				//add the inner block to the soap envelope
				ZendelinSoapEnvelopeManager.AddErpGetInnerBlock(xmlEnvelope, innerBlock.ToString());

				string response = string.Empty;

				//set the inner block
				using (ZendelinWSConnectionAdapter adapter = new ZendelinWSConnectionAdapter(Url))
				{
					// The envelope must be inserted before SubmitSoapRequest, and the using block
					// disposes the adapter once the reply text is read.
					adapter.InsertSoapEnvelopeIntoWebRequest(xmlEnvelope);
					response = adapter.SubmitSoapRequest();
				}

				//get the result
				XElement responseBlock = GetResponseInnerBlock(response);

				if ( IsValidResponse(responseBlock))
				{
					// Collects every TIPODOC element at any depth under the block, nested ones
					// included, in document order.
					List<XElement> descendants = responseBlock.Descendants(AREA)?.ToList();
					result = ParseResponse(descendants);
				}
				
			}


			return result;
		}
		#endregion

		#region Parse

		/// <summary>
		/// Null or empty input gives an empty list, with one document type per element.
		/// </summary>
		private List<ZendelinErpTipoDoc> ParseResponse(List<XElement> responseBlock)
		{
			List<ZendelinErpTipoDoc> items = new List<ZendelinErpTipoDoc>();

			if (responseBlock != null && responseBlock.Count > 0)
			{
				foreach (XElement elem in responseBlock)
				{
					ZendelinErpTipoDoc newdata = ParseTipoDoc(elem);
					items.Add(newdata);
				}
			}

			return items;
		}

		/// <summary>
		/// Reads the first matching descendant for each field, and absent strings stay null through
		/// the ?. chain. The three numeric fields pass their text, possibly null, to Parser.Parse
		/// with 0. The "AREA" field is a literal element name, not the TIPODOC constant.
		/// </summary>
		private ZendelinErpTipoDoc ParseTipoDoc(XElement elem)
		{
			ZendelinErpTipoDoc tipoDoc = new ZendelinErpTipoDoc
			{
				IdTpDocum = Parser.Parse(elem.Descendants("IDTPDOCUM")?.FirstOrDefault()?.Value,0),
				TpDocum = elem.Descendants("TPDOCUM")?.FirstOrDefault()?.Value,
				TpDoc = Parser.Parse(elem.Descendants("TPDOC")?.FirstOrDefault()?.Value,0),
				IdArea = Parser.Parse(elem.Descendants("IDAREA")?.FirstOrDefault()?.Value,0),
				Area = elem.Descendants("AREA")?.FirstOrDefault()?.Value,
				CodAplic = elem.Descendants("CODAPLIC")?.FirstOrDefault()?.Value,
				CodServico = elem.Descendants("CODSERVICO")?.FirstOrDefault()?.Value,
				Servico = elem.Descendants("SERVICO")?.FirstOrDefault()?.Value
			};

			return tipoDoc;
		}
		#endregion
	}
}
