/*
 * Provides the request building and reply checking shared by the ERP area classes. A request is a
 * "requests" root that names the view and token, with one "filter" child per condition carrying
 * name, operator and value. The SOAP reply's ef_getReturn text is parsed as XML and scanned for an
 * exception element, which is turned into a thrown Exception. Url is read from configuration when
 * an instance is created.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using static Shared.Integration.Common.Configuration;

namespace Shared.Integration.Zendelin.Erp.Areas
{
    public class ZendelinErpBaseArea
    {
        public string Url = InvoiceIntegrationConfig.EndPointString;

        public virtual XDocument CreateBaseDocument(string marker, string tokenId)
        {
            return new XDocument(new XElement("requests",
                new XAttribute("view", marker),
                new XAttribute("tokenid", tokenId)));
        }

        public virtual XElement CreateFilter(string marker, string oper, string value)
        {
            return new XElement("filter",
                   new XAttribute("name", marker),
                   new XAttribute("oper", oper),
                   value);
        }

        public virtual XDocument CreateBaseAreaConsult(string area, List<XElement> filters, string tokenId)
        {
            XDocument requestDoc = CreateBaseDocument(area, tokenId);
            if (filters != null && filters.Count > 0)
            {
                // Filters are attached only when there are some. The root always exists here
                // because it was just created.
                requestDoc.Descendants("requests").FirstOrDefault()?.Add(filters);
            }
            return requestDoc;
        }

        public virtual XElement GetResponseInnerBlock(string soapResult)
        {
            var responseDoc = XDocument.Parse(soapResult);
            // The text content of ef_getReturn is itself XML, so the reply is parsed a second
            // time.
            return XElement.Parse(responseDoc.Descendants("ef_getReturn").FirstOrDefault()?.Value);
        }

        public virtual bool IsValidResponse(XElement elem)
        {
            // Never set to false: an error reply throws instead.
            bool validResponse = true;

            // Verifica se houve resultados e se alguma "exceção" ocorreu
            var exceptionDoc = elem?.DescendantsAndSelf("exception")?.FirstOrDefault();
            if (exceptionDoc != null)
            {
                string errCode = exceptionDoc.Descendants("codigo")?.FirstOrDefault()?.Value;
                string errMessage = exceptionDoc.Descendants("erro")?.FirstOrDefault()?.Value;
                string errDetail = exceptionDoc.Descendants("detalhe")?.FirstOrDefault()?.Value;

                string msgError = $"Código de erro: {errCode} Mensagem: {errMessage}";

                // Detail is appended only when it is non-blank and differs from the message. For
                // example, erro "X" with detalhe "X" gives "Código de erro: 5 Mensagem: X".
                if (!string.IsNullOrWhiteSpace(errDetail) && !errDetail.Equals(errMessage))
                {
                    msgError += $" Detalhes: {errDetail}";
                }

                throw new System.Exception(msgError);
            }
            return validResponse;
        }
    }
}
