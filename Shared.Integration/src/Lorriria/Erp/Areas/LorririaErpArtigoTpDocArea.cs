/*
 * Queries the ERP's ARTIGOTPDOC view for the articles tied to a document type and a process type,
 * returning LorririaErpArtigoTpDoc objects. Get turns each positive id into an equality filter and
 * has the base class build the request document. It places that document's text into a SOAP
 * envelope, sends it, and passes the reply to the base helpers GetResponseInnerBlock and
 * IsValidResponse before parsing each ARTIGOTPDOC element. Reply unwrapping and error detection
 * come from the base class, so overriding those virtual methods changes how this area reads its
 * replies.
 */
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
  public class LorririaErpArtigoTpDocArea : LorririaErpBaseArea
  {
    public static readonly string AREA = "ARTIGOTPDOC";

    /// <summary>
    /// Faz o pedido da informação relativa às linhas da ARTIGOTPDOC na ERP
    /// </summary>
    /// <param name="idtpdocump">id do Tipo de Documento</param>
    /// <param name="idtpprocp">id do Tipo de Processo</param>
    /// <returns>Lista LorririaErpArtigoTpDoc</returns>
    public List<LorririaErpArtigoTpDoc> Get(int idtpdocump, int idtpprocp, string tokenId)
    {
      List<LorririaErpArtigoTpDoc> artigoTpDocCollection = null;
      var oper = string.Empty;
      var responseBlock = new List<XElement>();
      // O tipo de documento é opcional, pelo que é feito um filtro no caso de ter sido preenchido;
      // todavia, caso não o seja, por defeito ele irá procura todos os tipos de documento que correspondam ao tipo de processo. 
      var doc = LorririaSoapEnvelopeManager.CreateLorririaErpSoapEnvelope();
      XDocument consult = null;

      // Zero or negative ids add no filter; with idtpdocump 0 and idtpprocp 3, only the IDTPPROCP
      // filter is sent, and with both at 0 the request carries no filter.
      if (idtpdocump > 0)
      {
        Markers.GrlOperators.TryGetValue("Equals", out oper);
        responseBlock.Add(CreateFilter("IDTPDOCUMP", oper, idtpdocump.ToString()));
      }

      if (idtpprocp > 0)
      {
        // Both filters take the same operator lookup, so when both ids are positive the request
        // carries two filter elements, document type first.
        Markers.GrlOperators.TryGetValue("Equals", out oper);
        responseBlock.Add(CreateFilter("IDTPPROCP", oper, idtpprocp.ToString()));
      }

      // O primeiro argumento identifica o nó inicial da temática no XML de retorno da consulta
      consult = CreateBaseAreaConsult(AREA, responseBlock, tokenId);

      if (consult != null)
      {
        var result = string.Empty;

        // The request text has to be in the envelope before the adapter copies the envelope into
        // the web request.
        LorririaSoapEnvelopeManager.AddErpGetInnerBlock(doc, consult.ToString());

        // Executa a chamada;
        using (var connAdapter = new LorririaWSConnectionAdapter(Url))
        {
          connAdapter.InsertSoapEnvelopeIntoWebRequest(doc);
          // The reply is read inside the using block, before the adapter is disposed.
          result = connAdapter.SubmitSoapRequest();
        }

        var elem = GetResponseInnerBlock(result);
        var validResponse = IsValidResponse(elem);

        // The base IsValidResponse throws on an error block instead of returning false, so with it
        // the collection stays null only when no request document was built.
        if (validResponse)
        {
          responseBlock = elem.Descendants(AREA)?.ToList();

          artigoTpDocCollection = ParseResponse(responseBlock);
        }
      }

      return artigoTpDocCollection;
    }

    private List<LorririaErpArtigoTpDoc> ParseResponse(List<XElement> responseBlock)
    {
      var response = new List<LorririaErpArtigoTpDoc>();

      // Null or empty input yields an empty list, not null.
      if (responseBlock != null && responseBlock.Count > 0)
      {
        foreach (var el in responseBlock)
        {
          var artigoTpDoc = ParseArtigoTpDoc(el);
          response.Add(artigoTpDoc);
        }
      }

      return response;
    }

    private LorririaErpArtigoTpDoc ParseArtigoTpDoc(XElement elem)
    {
      // Each field reads the first matching descendant of the row, and string fields stay null
      // when their element is missing. Numeric fields go through Parser.Parse with 0 as the second
      // argument, or 0.00M for ValArtigo. The two IVA flags are true only when the parsed value
      // equals 1, so 2 and 0 both give false.
      return new LorririaErpArtigoTpDoc
      {
        IdTpDocum = Parser.Parse(elem.Descendants("IDTPDOCUM").FirstOrDefault()?.Value, 0), IdArtigo = Parser.Parse(elem.Descendants("IDARTIGO").FirstOrDefault()?.Value, 0), CodArtigo = elem.Descendants("CODARTIGO").FirstOrDefault()?.Value,
        DesigArtigo = elem.Descendants("DESIGARTIGO").FirstOrDefault()?.Value, CodTpArtigo = Parser.Parse(elem.Descendants("CODTPARTIGO").FirstOrDefault()?.Value, 0), TpArtigo = elem.Descendants("TPARTIGO").FirstOrDefault()?.Value,
        BaseLegArtigo = elem.Descendants("BASELEGARTIGO").FirstOrDefault()?.Value, CodTpIVAArtigo = Parser.Parse(elem.Descendants("CODTPIVAARTIGO").FirstOrDefault()?.Value, 0), TpIVAArtigo = elem.Descendants("TPIVAARTIGO").FirstOrDefault()?.Value,
        IdIVAArtigo = Parser.Parse(elem.Descendants("IDIVAARTIGO").FirstOrDefault()?.Value, 0), IVAArtigo = elem.Descendants("IVAARTIGO").FirstOrDefault()?.Value, TaxaIVAartigo = elem.Descendants("TAXAIVAARTIGO").FirstOrDefault()?.Value,
        IVAIncArtigo = Parser.Parse(elem.Descendants("IVAINCARTIGO").FirstOrDefault()?.Value, 0) == 1, IVAInvArtigo = Parser.Parse(elem.Descendants("IVAINVARTIGO").FirstOrDefault()?.Value, 0) == 1,
        BaseIVAArtigo = elem.Descendants("BASEIVAARTIGO").FirstOrDefault()?.Value, TpSAFT = elem.Descendants("TPSAFT").FirstOrDefault()?.Value, TipoSAFT = elem.Descendants("TIPOSAFT").FirstOrDefault()?.Value,
        CodTpIsArtigo = Parser.Parse(elem.Descendants("CODTPISARTIGO").FirstOrDefault()?.Value, 0), TpIsArtigo = elem.Descendants("TPISARTIGO").FirstOrDefault()?.Value, IdIsArtigo = Parser.Parse(elem.Descendants("IDISARTIGO").FirstOrDefault()?.Value, 0),
        IsArtigo = elem.Descendants("ISARTIGO").FirstOrDefault()?.Value, CodTpValArtigo = elem.Descendants("CODTPVALARTIGO").FirstOrDefault()?.Value, TpValArtigo = elem.Descendants("TPVALARTIGO").FirstOrDefault()?.Value,
        ValArtigo = Parser.Parse(elem.Descendants("VALARTIGO").FirstOrDefault()?.Value, 0.00M)
      };
    }
  }
}
