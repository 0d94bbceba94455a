/*
 * Queries the ERP's AREAFACT view over SOAP and turns the returned rows into LorririaErpAreaFact
 * objects. Get builds a filter list and has the base class wrap it in a request document. It then
 * embeds that document's text in a SOAP envelope, sends it through the connection adapter and
 * parses the reply twice, because the ef_getReturn element carries the inner XML as text. An
 * exception block in that inner XML becomes a thrown Exception. Otherwise each AREAFACT element
 * goes through ParseResponse and ParseAreaFact.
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
  public class LorririaErpAreaFactArea : LorririaErpBaseArea
  {
    public static readonly string AREA = "AREAFACT";

    /// <summary>
    /// Faz o pedido da informação relativa às linhas da AREAFACT na ERP
    /// </summary>
    /// <param name="codaplicp">código da Aplicação</param>
    /// <returns>Lista LorririaErpAreaFact</returns>
    public List<LorririaErpAreaFact> Get(string codaplicp, string tokenId)
    {
      List<LorririaErpAreaFact> areaFactCollection = null;
      var oper = string.Empty;
      var responseBlock = new List<XElement>();
      var doc = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();

      XDocument consult = null;

      // A blank or whitespace code adds no filter, so the request goes out with no filter children
      // at all.
      if (!string.IsNullOrWhiteSpace(codaplicp))
      {
        Markers.GrlOperators.TryGetValue("Equals", out oper);
        responseBlock.Add(CreateFilter("CODAPLICP", oper, codaplicp));
      }

      // O primeiro argumento identifica o nó inicial da temática no XML de retorno da consulta
      consult = CreateBaseAreaConsult(AREA, responseBlock, tokenId);

      if (consult != null)
      {
        // The request text has to be in the envelope before the envelope is handed to the adapter
        // below.
        LorririaSoapEnvelopeManager.AddErpGetInnerBlock(doc, consult.ToString());

        var result = string.Empty;

        // Executa a chamada;
        using (var connAdapter = new LorririaWSConnectionAdapter(Url))
        {
          connAdapter.InsertSoapEnvelopeIntoWebRequest(doc);
          result = connAdapter.SubmitSoapRequest();
        }

        // The ef_getReturn text is itself an XML document, so it is parsed a second time to reach
        // the view's rows and any error block.
        var elem = XElement.Parse(XDocument.Parse(result).Descendants("ef_getReturn").FirstOrDefault().Value);

        // DescendantsAndSelf also catches a reply whose root element is the exception element
        // itself.
        var errBlock = elem?.DescendantsAndSelf("exception").FirstOrDefault();

        if (errBlock != null)
        {
          var codeErr = errBlock.Descendants("codigo").FirstOrDefault()?.Value;
          var descErr = errBlock.Descendants("erro").FirstOrDefault()?.Value;
          var detailErr = errBlock.Descendants("detalhe").FirstOrDefault()?.Value;

          var msg = $"Código de erro: {codeErr} Mensagem: {descErr}";

          // Detail is appended only when it adds something: with codigo 7, erro "X" and detalhe
          // "X", the message is "Código de erro: 7 Mensagem: X".
          if (!string.IsNullOrWhiteSpace(detailErr) && !detailErr.Equals(descErr))
          {
            msg += $" Detalhes: {detailErr}";
          }

          throw new Exception(msg);
        }

        responseBlock = elem.Descendants(AREA)?.ToList();

        areaFactCollection = ParseResponse(responseBlock);
      }

      // Null only when no request document was built; a reply with no rows gives an empty list.
      return areaFactCollection;
    }

    private List<LorririaErpAreaFact> ParseResponse(List<XElement> responseBlock)
    {
      var response = new List<LorririaErpAreaFact>();

      // Null or empty input yields an empty list, not null.
      if (responseBlock != null && responseBlock.Count > 0)
      {
        foreach (var el in responseBlock)
        {
          var areaFact = ParseAreaFact(el);
          response.Add(areaFact);
        }
      }

      return response;
    }

    private LorririaErpAreaFact ParseAreaFact(XElement elem)
    {
      // Each field takes the first matching descendant of the row, and a missing element leaves a
      // string property null.
      return new LorririaErpAreaFact
      {
        IdArea = Parser.Parse(elem.Descendants("IDAREA").FirstOrDefault()?.Value, 0),
        Area = elem.Descendants("AREA").FirstOrDefault()?.Value,
        CodAplic = elem.Descendants("CODAPLIC").FirstOrDefault()?.Value,
        CodPerPag = elem.Descendants("CODPERPAG").FirstOrDefault()?.Value,
        PerPag = elem.Descendants("PERPAG").FirstOrDefault()?.Value,
      };
    }
  }
}
