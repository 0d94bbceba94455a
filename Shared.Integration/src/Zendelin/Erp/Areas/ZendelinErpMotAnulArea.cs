using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Zendelin.Managers;
using Shared.Integration.Zendelin.Adapters;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Areas
{
	/// <summary>
	/// Cancellation reason service.
	/// </summary>
	public class ZendelinErpMotAnulArea : ZendelinErpBaseArea
	{

		#region Area

		/// <summary>
		/// Element name used both to name the consult and to find each result row in the response.
		/// </summary>
		public static readonly string AREA = "MOTANUL";

		#endregion

		#region Get Functionality

		/// <summary>
		/// Gets the ErpMotAnul list.
		/// </summary>
		/// <param name="tokenId">
		/// Token id obtained with Login.
		/// </param>
		/// <returns>
		/// The ErpMotAnul list.
		/// </returns>
		public List<ZendelinErpMotAnul> Get(string tokenId)
		{
			List<ZendelinErpMotAnul> result = null;
			string errorOutput = string.Empty;

			// Stays empty, so the consult carries only the area name and the token, with no filter
			// elements.
			List<XElement> filters = new List<XElement>();

			//build the xml envelope
			XDocument xmlEnvelope = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();

			//build the inner block
			XDocument innerBlock = null;
			innerBlock = CreateBaseAreaConsult(AREA, filters, tokenId);


			if (innerBlock != null)
			{
				//add the inner block to the soap envelope
				ZendelinSoapEnvelopeManager.AddErpGetInnerBlock(xmlEnvelope, innerBlock.ToString());

				string response = string.Empty;

				//set the inner block
				using (ZendelinWSConnectionAdapter adapter = new ZendelinWSConnectionAdapter(Url))
				{
					adapter.InsertSoapEnvelopeIntoWebRequest(xmlEnvelope);
					response = adapter.SubmitSoapRequest();
				}

				//get the result
				XElement responseBlock = GetResponseInnerBlock(response);
				// The return value is not checked here, so parsing goes ahead whatever it reports.
				base.IsValidResponse(responseBlock);

				// Every MOTANUL element under the response block that is not nested in another
				// MOTANUL element becomes one item in the list.
				List<XElement> descendants = responseBlock.Descendants(AREA)?.Where(e => !e.Ancestors(AREA).Any()).ToList();

				result = ParseResponse(descendants);
			}


			return result;
		}

		#endregion

		#region Parse

		/// <summary>
		/// Returns an empty list, never null, when there are no matching elements.
		/// </summary>
		private List<ZendelinErpMotAnul> ParseResponse(List<XElement> responseBlock)
		{
			List<ZendelinErpMotAnul> items = new List<ZendelinErpMotAnul>();

			if (responseBlock != null && responseBlock.Count > 0)
			{
				foreach (XElement elem in responseBlock)
				{
					ZendelinErpMotAnul newdata = ParseMotAnul(elem);
					items.Add(newdata);
				}
			}

			return items;
		}

		/// <summary>
		/// A missing IDMOTANUL gives the fallback 0, and a missing MOTANUL leaves the text null.
		/// </summary>
		private ZendelinErpMotAnul ParseMotAnul(XElement elem)
		{
			ZendelinErpMotAnul motAnul = new ZendelinErpMotAnul
			{
				IdMotAnul = Parser.Parse(	elem.Descendants("IDMOTANUL")?.FirstOrDefault()?.Value,0),
				MotAnul = elem.Descendants("MOTANUL")?.FirstOrDefault()?.Value
			};

			return motAnul;
		}
		#endregion
	}
}
