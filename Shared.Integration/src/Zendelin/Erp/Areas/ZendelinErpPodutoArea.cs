/*
 * Looks up products in the ERP PRODUTO area by up to four optional equality filters. Get turns
 * each supplied argument into a filter and wraps the filters and the token with
 * CreateBaseAreaConsult. It puts that block into a new ERP SOAP envelope and posts it through a
 * ZendelinWSConnectionAdapter built from the inherited Url. An exception element in the reply is
 * raised as an Exception. Otherwise each outermost PRODUTO element is parsed into a
 * ZendelinErpProduto.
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
	/// Product service.
	/// </summary>
	public class ZendelinErpPodutoArea : ZendelinErpBaseArea
	{
		#region Area

		/// <summary>
		/// Used both as the area name of the request and as the element name that Get collects from
		/// the reply.
		/// </summary>
		public static readonly string AREA = "PRODUTO";

		#endregion

		#region Get Functionality

		/// <summary>
		/// Gets the ErpProduto list.
		/// </summary>
		/// <param name="idprodutop">
		/// Identifier.
		/// </param>
		/// <param name="codprodutop">
		/// Product code.
		/// </param>
		/// <param name="idartigop">
		/// Items identifier.
		/// </param>
		/// <param name="codaplicp">
		/// Application code.
		/// </param>
		/// <param name="tokenId">
		/// Token id obtained with Login.
		/// </param>
		/// <returns>
		/// The ErpProduto list.
		/// </returns>
		public List<ZendelinErpProduto> Get(int idprodutop, string codprodutop, int idartigop, string codaplicp, string tokenId)
		{
			// Stays null only when CreateBaseAreaConsult returns no block. Otherwise Get returns a
			// list, which may be empty.
			List<ZendelinErpProduto> result = null;
			// Refilled from Markers.GrlOperators before every filter, so each filter is built with
			// the "=" code.
			string oper = string.Empty;

			List<XElement> filters = new List<XElement>();

			//build the xml envelope
			XDocument xmlEnvelope = ZendelinSoapEnvelopeManager.CreateZendelinErpSoapEnvelope();

			//build the inner block
			XDocument innerBlock = null;
			// Zero and negative ids count as absent, so idprodutop 0 adds no IDPRODUTOP filter.
			// With all four arguments absent, the consult is still sent with an empty filter list.
			if (idprodutop > 0 )
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("IDPRODUTOP", oper, idprodutop.ToString()));
			}
			// Null, empty or whitespace-only codes add no filter, and other codes are sent as
			// given, without trimming.
			if (!string.IsNullOrWhiteSpace(codprodutop))
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("CODPRODUTOP", oper, codprodutop));
			}
			if (idartigop>0)
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("IDARTIGOP", oper, idartigop.ToString()));
			}

			if (!string.IsNullOrWhiteSpace(codaplicp))
			{
				Markers.GrlOperators.TryGetValue("Equals", out oper);
				filters.Add(CreateFilter("CODAPLICP", oper, codaplicp));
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
					adapter.InsertSoapEnvelopeIntoWebRequest(xmlEnvelope);
					response = adapter.SubmitSoapRequest();
				}

				//get the result
				XElement responseBlock = GetResponseInnerBlock(response);

				// A business error comes back as an exception element, which may be the inner
				// block itself because DescendantsAndSelf is used, and it stops Get before any
				// parsing.
				var innerException = responseBlock?.DescendantsAndSelf("exception").FirstOrDefault();
				if (innerException != null)
				{
					//Erro de negocio na chamada dos webservices
					var codigo = innerException.Descendants("codigo")?.FirstOrDefault()?.Value;
					var erro = innerException.Descendants("erro")?.FirstOrDefault()?.Value;
					var detalhe = innerException.Descendants("detalhe")?.FirstOrDefault()?.Value;
					var errorMessage = $"Código de erro: {codigo} Mensagem: {erro}";
					// Details are added only when present and different from erro: codigo 12, erro
					// "X" and detalhe "X" give "Código de erro: 12 Mensagem: X".
					if (!string.IsNullOrWhiteSpace(detalhe) && !detalhe.Equals(erro))
					{
						errorMessage += $" Detalhes: {detalhe}";
					}
					throw new System.Exception(errorMessage);
				}

				// Each PRODUTO element under the response block, except a field nested in a product, becomes one product.
				List<XElement> descendants = responseBlock.Descendants(AREA)?.Where(e => !e.Ancestors(AREA).Any()).ToList();

				result = ParseResponse(descendants);
			}


			return result;
		}

		#endregion

		#region Parse

		/// <summary>
		/// Null or empty input gives an empty list rather than null, with one product per element
		/// in document order.
		/// </summary>
		private List<ZendelinErpProduto> ParseResponse(List<XElement> responseBlock)
		{
			List<ZendelinErpProduto> items = new List<ZendelinErpProduto>();

			if (responseBlock != null && responseBlock.Count > 0)
			{
				foreach (XElement elem in responseBlock)
				{
					ZendelinErpProduto newdata = ParseProduto(elem);
					items.Add(newdata);
				}
			}

			return items;
		}

		/// <summary>
		/// Each field takes the first matching descendant of elem, and a missing string field stays
		/// null through the ?. chain. Numeric fields pass their raw text, possibly null, to
		/// Parser.Parse along with 0 or 0.00M. Descendants skips elem itself, so Produto reads the
		/// nested PRODUTO field and not the product element.
		/// </summary>
		private ZendelinErpProduto ParseProduto(XElement elem)
		{
			ZendelinErpProduto produto = new ZendelinErpProduto
			{
				IdProduto = Parser.Parse(elem.Descendants("IDPRODUTO")?.FirstOrDefault()?.Value,0),
				CodProduto = elem.Descendants("CODPRODUTO")?.FirstOrDefault()?.Value,
				Produto = elem.Descendants("PRODUTO")?.FirstOrDefault()?.Value,
				VUnitProduto = Parser.Parse(elem.Descendants("VUNITPRODUTO")?.FirstOrDefault()?.Value,0.00M),
				IdArtProduto = Parser.Parse(elem.Descendants("IDARTPRODUTO")?.FirstOrDefault()?.Value,0),
				CodArtProduto = elem.Descendants("CODARTPRODUTO")?.FirstOrDefault()?.Value,
				CodAplic = elem.Descendants("CODAPLIC")?.FirstOrDefault()?.Value,
				TpGesProduto = elem.Descendants("TPGESPRODUTO")?.FirstOrDefault()?.Value,
				CodGesProduto = elem.Descendants("CODGESPRODUTO")?.FirstOrDefault()?.Value,
				AbateProduto = Parser.Parse(elem.Descendants("ABATEPRODUTO")?.FirstOrDefault()?.Value,0)
			};

			return produto;
		}
		#endregion
	}
}
