/*
 * Holds the request building and reply reading shared by the ERP area classes. A request is a
 * requests element whose view attribute names the area and whose tokenid attribute carries the
 * token, with filter elements added as its children. Replies are unwrapped from ef_getReturn and
 * checked for an exception block. Every method is virtual, so an area can replace any step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static Shared.Integration.Common.Configuration;

namespace Shared.Integration.Lorriria.Erp.Areas
{
  public class LorririaErpBaseArea
  {
    /// <summary>
    /// Read from configuration when each instance is created; the field is public, so a caller can
    /// point one instance at another endpoint.
    /// </summary>
    public string Url = InvoiceIntegrationConfig.EndPointString;

    #region Xml Manipulation
    public virtual XDocument CreateBaseDocument(string marker, string tokenId)
    {
      return new XDocument(new XElement("requests", new XAttribute("view", marker), new XAttribute("tokenid", tokenId)));
    }

    public virtual XElement CreateFilter(string marker, string oper, string value)
    {
      // For example, CreateFilter("IDTPPROCP", op, "3") gives a filter element with name
      // IDTPPROCP, oper op and text 3.
      return new XElement("filter", new XAttribute("name", marker), new XAttribute("oper", oper), value);
    }

    public virtual XDocument CreateBaseAreaConsult(string area, List<XElement> filters, string tokenId)
    {
      var doc = CreateBaseDocument(area, tokenId);

      if (filters != null && filters.Count > 0)
      {
        // Descendants searches the whole document, so the filters land under the root requests
        // element.
        doc.Descendants("requests")?.FirstOrDefault()?.Add(filters);
      }

      return doc;
    }

    public virtual XElement GetResponseInnerBlock(string soapResult)
    {
      // The ef_getReturn value is XML held as text, so it is parsed again into an element.
      return XElement.Parse(XDocument.Parse(soapResult).Descendants("ef_getReturn")?.FirstOrDefault()?.Value);
    }

    public virtual bool IsValidResponse(XElement elem)
    {
      var valid = true;
      var errBlock = elem?.DescendantsAndSelf("exception")?.FirstOrDefault();

      if (errBlock != null)
      {
        var codeErr = errBlock.Descendants("codigo")?.FirstOrDefault()?.Value;
        var descErr = errBlock.Descendants("erro")?.FirstOrDefault()?.Value;
        var detailErr = errBlock.Descendants("detalhe")?.FirstOrDefault()?.Value;

        var msg = $"Código de erro: {codeErr} Mensagem: {descErr}";

        if (!string.IsNullOrWhiteSpace(detailErr) && !detailErr.Equals(descErr))
        {
          msg += $" Detalhes: {detailErr}";
        }

        throw new System.Exception(msg);
      }

      // Returns true whenever it returns, because any error block ends in a thrown exception.
      return valid;
    }
    #endregion
  }
}
