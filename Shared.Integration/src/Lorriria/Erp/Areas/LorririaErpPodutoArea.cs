/*
 * Get turns whichever arguments are set into equality filters, passes them with the area name and
 * token to the base class to build a consult document, embeds that document as text in a SOAP
 * envelope and submits it through a connection adapter. The inner response block is first searched
 * for an exception element, which becomes a thrown Exception. Otherwise the top-level PRODUTO
 * records are handed to ParseResponse, which maps each one through ParseProduto. The filter names
 * sent end in P (IDPRODUTOP), while the fields read back do not (IDPRODUTO).
 */
using System;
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
    /// Queries the PRODUTO area with optional equality filters and maps each record to an
    /// LorririaErpProduto.
    /// </summary>
    public class LorririaErpPodutoArea : LorririaErpBaseArea
    {
        /// <summary>
        /// The same name labels the consult area in the request and the record elements searched
        /// for in the response.
        /// </summary>
        public static readonly string AREA = @"PRODUTO";
        

        /// <summary>
        /// Ids of 0 or below and blank codes add no filter, so with every argument unset all
        /// products are requested. Filters are combined in the order they are added.
        /// </summary>
        public List<LorririaErpProduto> Get(int idprodutop, string codprodutop, int idartigop, string codaplicp, string tokenId)
        {
            // Stays null only when the base class returns no consult document; otherwise Get
            // returns a list, possibly empty.
            List<LorririaErpProduto> result = null;
            var filter = string.Empty;

            var filters = new List<XElement>(); //empty filter

            //By ID
            if (idprodutop > 0)
            {
                // "Equals" maps to "=" in Markers; if the key were absent, filter would be set to
                // null.
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("IDPRODUTOP", filter, idprodutop.ToString()));
            }

            //By Cod
            if (!string.IsNullOrWhiteSpace(codprodutop))
            {
                // Each block repeats the same lookup, so every filter carries the same operator;
                // for example idprodutop 5 and codaplicp "X" give IDPRODUTOP = "5" followed by
                // CODAPLICP = "X".
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("CODPRODUTOP", filter, codprodutop));
            }

            //By IdArtigo
            if (idartigop > 0)
            {
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("IDARTIGOP", filter, idartigop.ToString()));
            }

            //By CodAplic
            if (!string.IsNullOrWhiteSpace(codaplicp))
            {
                Markers.GrlOperators.TryGetValue("Equals", out filter);
                filters.Add(CreateFilter("CODAPLICP", filter, codaplicp));
            }


            //Create soap Envelope
            var soapEnvelopeXml = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();

            XDocument areaDocument = null;

            // With no argument set, filters is empty and the base class is still called.
            areaDocument = CreateBaseAreaConsult(AREA, filters, tokenId);


            if (areaDocument != null)
            {
                LorririaSoapEnvelopeManager.AddErpGetInnerBlock(soapEnvelopeXml, areaDocument.ToString());
                var soapResult = string.Empty;
                // The adapter is disposed as soon as the response text is read, before any parsing
                // starts.
                using (var wsConnection = new LorririaWSConnectionAdapter(Url))
                {
                    //Insert soap request insert soap envelope into web request
                    wsConnection.InsertSoapEnvelopeIntoWebRequest(soapEnvelopeXml);

                    //get result
                    soapResult = wsConnection.SubmitSoapRequest();
                }

                //Get inner response block
                var resposeBlock = GetResponseInnerBlock(soapResult);

                // Exception Handling
                if (resposeBlock?.DescendantsAndSelf("exception")?.FirstOrDefault() is XElement erro)
                {
                    // Each of these values is null when its child element is missing, and the
                    // interpolated message then shows an empty slot.
                    var codigo = erro.Descendants(XName.Get("codigo"))?.FirstOrDefault()?.Value;
                    var erroTag = erro.Descendants(XName.Get("erro"))?.FirstOrDefault()?.Value;
                    var detalhe = erro.Descendants(XName.Get("detalhe"))?.FirstOrDefault()?.Value;
                    var message = $"Código de erro: {codigo} Mensagem: {erroTag}";
                    // Detail text is appended only when it adds something: erro "Falha" with
                    // detalhe "Falha" gives just code and message, while detalhe "Timeout" appends
                    // " Detalhes: Timeout".
                    if (!string.IsNullOrWhiteSpace(detalhe) && !detalhe.Equals(erroTag))
                    {
                        message += $" Detalhes: {detalhe}";
                    }
                    // An ERP exception therefore reaches the caller as a thrown Exception instead
                    // of an empty list.
                    throw new Exception(message);
                }
                // This runs without IsValidResponse; a null response block would throw here.
                var responseBlock = resposeBlock.Descendants(AREA)?.Where(e => !e.Ancestors(AREA).Any()).ToList();

                // Only outer records are passed on; the PRODUTO text field inside each record
                // shares the area name and is dropped by the ancestor check.
                result = ParseResponse(responseBlock);
            }

            return result;
        }

        private List<LorririaErpProduto> ParseResponse(List<XElement> responseBlock)
        {
            var result = new List<LorririaErpProduto>();
            // Null or empty input gives an empty list, never null.
            if (responseBlock != null && responseBlock.Count > 0)
            {
                foreach (var item in responseBlock)
                {
                    var produto = ParseProduto(item);

                    result.Add(produto);
                }
            }
            return result;
        }

        private LorririaErpProduto ParseProduto(XElement elem)
        {

            // Descendants excludes elem itself, so Produto reads the inner PRODUTO field; numeric
            // fields fall back to 0 or 0.00m when missing or unparsable, text fields to null.
            return new LorririaErpProduto
            {
                IdProduto = Parser.Parse<int>(elem.Descendants(XName.Get("IDPRODUTO"))?.FirstOrDefault()?.Value, 0),
                CodProduto = elem.Descendants(XName.Get("CODPRODUTO"))?.FirstOrDefault()?.Value,
                Produto = elem.Descendants(XName.Get("PRODUTO"))?.FirstOrDefault()?.Value,
                VUnitProduto = Parser.Parse<decimal>(elem.Descendants(XName.Get("VUNITPRODUTO"))?.FirstOrDefault()?.Value, 0.00m),
                IdArtProduto = Parser.Parse<int>(elem.Descendants(XName.Get("IDARTPRODUTO"))?.FirstOrDefault()?.Value, 0),
                CodArtProduto = elem.Descendants(XName.Get("CODARTPRODUTO"))?.FirstOrDefault()?.Value,
                CodAplic = elem.Descendants(XName.Get("CODAPLIC"))?.FirstOrDefault()?.Value,
                TpGesProduto = elem.Descendants(XName.Get("TPGESPRODUTO"))?.FirstOrDefault()?.Value,
                CodGesProduto = elem.Descendants(XName.Get("CODGESPRODUTO"))?.FirstOrDefault()?.Value,
                AbateProduto = Parser.Parse<int>(elem.Descendants(XName.Get("ABATEPRODUTO"))?.FirstOrDefault()?.Value, 0)
            };

        }

    }
}
