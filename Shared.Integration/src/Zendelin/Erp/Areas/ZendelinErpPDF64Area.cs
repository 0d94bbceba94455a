using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using Shared.Integration.Zendelin.Erp.Data;
using Shared.Integration.Zendelin.Managers;
using Shared.Integration.Zendelin.Adapters;

namespace Shared.Integration.Zendelin.Erp.Areas
{
	/// <summary>
	/// Documents with PDF64 field service.
	/// </summary>
	public  class ZendelinErpPDF64Area : ZendelinErpBaseArea
	{
		#region Area

		public static readonly string AREA = "PDF64";

		#endregion

		#region Get Functionality

		/// <summary>
		/// Gets the area.
		/// </summary>
		/// <param name="doc">
		/// Document with the identifier.
		/// </param>
		/// <param name="tokenId">
		/// Token id obtained with Login.
		/// </param>
		/// <returns>
		/// The ErpPDF64.
		/// </returns>
		public ZendelinErpPDF64 Get(ZendelinErpPDF64 doc, string tokenId)
		{
			ZendelinErpPDF64 result = null;

			List<XElement> filters = new List<XElement>();

			//build the xml envelope
			XDocument xmlEnvelope = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();

			//build the inner block
			XDocument innerBlock = null;

			// A negative IdDoc leaves innerBlock null, so no request is sent and the method
			// returns null.
			if (doc.IdDoc >= 0)
			{
				innerBlock = CreateInputParam(doc.IdDoc, tokenId);
			}

			if (innerBlock != null)
			{
				//add the inner block to the soap envelope
				ZendelinSoapEnvelopeManager.AddErpGetPdfInnerBlock(xmlEnvelope, innerBlock.ToString());

				string response = string.Empty;

				//set the inner block
				using (ZendelinWSConnectionAdapter adapter = new ZendelinWSConnectionAdapter(Url))
				{
					adapter.InsertSoapEnvelopeIntoWebRequest(xmlEnvelope);
					response = adapter.SubmitSoapRequest();
				}

				//get the result
				XElement responseBlock = GetResponseInnerBlock(response);

				// On an invalid response, result stays null and doc is not touched.
				if (IsValidResponse(responseBlock))
				{
					XElement item = responseBlock.Descendants("DULPDF")?.FirstOrDefault();
					doc.DULPDF = item?.Value;

					// Bytes is only set when text is present. Text that is not valid base64 makes
					// FromBase64String throw a FormatException.
					if (!(string.IsNullOrWhiteSpace(doc.DULPDF)))
					{
						doc.Bytes = System.Convert.FromBase64String(doc.DULPDF);
					}

					// The same instance that was passed in is returned, now filled with DULPDF and
					// Bytes.
					result = doc;
				}
			}

			return result;
		}

		#endregion

		#region For Response

		/// <summary>
		/// The PDF reply wraps the XML as text inside ef_get_pdf_base64Return. The element is found
		/// first, then its value is parsed a second time as XML.
		/// </summary>
		public override XElement GetResponseInnerBlock(string soapResult)
		{
			XElement result = XDocument.Parse(soapResult).Descendants("ef_get_pdf_base64Return")?.FirstOrDefault();
			return XElement.Parse(result?.Value);
		}

		#endregion

		#region For posting

		/// <summary>
		/// Builds &lt;PDF64 tokenid="..."&gt;&lt;IDDOC&gt;n&lt;/IDDOC&gt;&lt;/PDF64&gt;.
		/// </summary>
		public virtual XDocument CreateInputParam(int iddoc, string tokenId)
		{
			XDocument Doc = new XDocument(
				new XElement(AREA,
				new XAttribute("tokenid", tokenId), //token id
				new XElement("IDDOC", iddoc)
				)
			);

			return Doc;
		}

		#endregion
	}
}
