using Shared.Integration.Zendelin.Adapters;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Data;
using Shared.Integration.Zendelin.Managers;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Shared.Integration.Zendelin.Areas
{
    /// <summary>
    /// Classe de comportamento da interface ef_consulta relativo aos métodos relacionados com a GrlNaci.
    /// </summary>
    public class ZendelinGrlNaciArea
    {
        /// <summary>
        /// Recolhe os dados para a GrlNaci.
        /// </summary>
        /// <param name="codNaci">Código da nacionalidade.</param>
        /// <param name="desigNaci">Designação da nacionalidade.</param>
        /// <param name="sessionId">Identificação de sessão Zendelin.</param>
        /// <returns>Entidade de dados tipada ZendelinGrlNaci.</returns>
        public ZendelinGrlNaci Get(string codNaci, string desigNaci, string sessionId)
        {
            // Null means no search argument was given or nothing matched.
            ZendelinGrlNaci result = null;

            // Null, not empty, if the operator lookup fails.
            var oper = string.Empty;

            // Create Soap envelope
            var envelope = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();

            // Code wins over designation when both are supplied; only one filter is ever built.
            XDocument consult = null;
            // create consult to insert into soap envelope...
            if (!string.IsNullOrWhiteSpace(codNaci))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consult = CreateNaciAreaConsult(NaciMarkers.CODCNACI, oper, codNaci, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigNaci))
            {
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                // Upper-cased for a case-insensitive partial match against stored designations.
                consult = CreateNaciAreaConsult(NaciMarkers.DESIGNACI, oper, desigNaci.ToUpper(), 1);
            }

            // If a valid consult exists...
            if (consult != null)
            {
                // ...add the consult block to the soap envelope...
                ZendelinSoapEnvelopeManager.AddConsultBlock(envelope, sessionId, consult.ToString());

                // ...setup the connection...
                string webResponse = string.Empty;
                // The adapter is disposed right after the call, before the response is parsed.
                using (ZendelinWSConnectionAdapter zendelinWSConnectionAdapter = new ZendelinWSConnectionAdapter(null))
                {
                    // ...insert the soap envelope...
                    zendelinWSConnectionAdapter.InsertSoapEnvelopeIntoWebRequest(envelope);

                    // ...and proceed to get the result...
                    webResponse = zendelinWSConnectionAdapter.SubmitSoapRequest();
                }

                // The inner result is escaped XML inside ef_consultaReturn and is parsed a second
                // time. Without that element this line throws rather than returning null.
                List<XElement> innerBlockList = XElement.Parse(XDocument.Parse(webResponse)
                                .Descendants("ef_consultaReturn")?.FirstOrDefault().Value)
                                    ?.Descendants(Constants.GrlAreas.GRLNACI.ToString())?.ToList();

                // evaluate result...
                result = ParseGrlNaciResult(innerBlockList?.FirstOrDefault());
            }

            // return the fetched data...
            return result;
        }

        /// <summary>
        /// Cria uma lista genérica a partir da resposta do serviço ZENDELIN.
        /// </summary>
        /// <param name="innerBlockList">Lista de elementos XML com a resposta do serviço ZENDELIN.</param>
        /// <returns>Lista genérica.</returns>
        private List<ZendelinGrlNaci> ParseGrlNaciResults(List<XElement> innerBlockList)
        {
            // Never null; empty when there are no blocks.
            List<ZendelinGrlNaci> ret = new List<ZendelinGrlNaci>();

            // if there are any results from consult...
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                // enumerate each element...
                foreach (var item in innerBlockList)
                {
                    // ...add the result into the return object...
                    ret.Add(ParseGrlNaciResult(item));
                }
            }

            // return list...
            return ret;
        }

        /// <summary>
        /// Cria um objeto genérico a partir da resposta do serviço ZENDELIN.
        /// </summary>
        /// <param name="innerBlock">Objeto XML com a resposta do serviço ZENDELIN.</param>
        /// <returns>Objeto genérico.</returns>
        private ZendelinGrlNaci ParseGrlNaciResult(XElement innerBlock)
        {
            // Instantiate return object...
            ZendelinGrlNaci ret = null;

            // if block exists...
            if (innerBlock != null)
            {
                // ...instantiate return object...
                ret = new ZendelinGrlNaci();

                // The nationality code is kept as a string, so leading zeros and non-numeric codes
                // survive.
                var tmpXElem = innerBlock.Descendants(GrlNaciMarkers.GRLCODCNACI.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    ret.GrlCodNaci = tmpXElem.Value;
                }

                tmpXElem = innerBlock.Descendants(GrlNaciMarkers.GRLDESIGNACI.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    ret.GrlDesigNaci = tmpXElem.Value;
                }
            }

            // Fields absent from the block stay null on the returned object.
            return ret;
        }

        /// <summary>
        /// Cria o XElement com a consulta ao serviço ZENDELIN.
        /// </summary>
        /// <param name="marker">Campo de referência para a consulta.</param>
        /// <param name="oper">Operador da consulta.</param>
        /// <param name="value">Valor de pesquisa.</param>
        /// <param name="npag">Número de páginas</param>
        /// <returns>XDocument com o pedido para o serviço ZENDELIN.</returns>
        private static XDocument CreateNaciAreaConsult(NaciMarkers marker, string oper, string value, int npag = 1)
        {
            // Prepare the filter parameters block...
            XElement filter = new XElement("filter",
                    new XAttribute("name", marker.ToString()),
                    new XAttribute("oper", oper),
                    value);

            // Prepare the consult block...
            XDocument consult = new XDocument(new XElement("requests",
                new XAttribute("id", 1),
                     new XElement("fields",
                        new XAttribute("aplic", Constants.GrlAreas.GRLNACI.ToString()),
                        new XAttribute("npag", npag)),
                    filter,
                    new XElement("field", new XAttribute("name", Constants.GrlNaciMarkers.GRLCODCNACI.ToString())),
                    new XElement("field", new XAttribute("name", Constants.GrlNaciMarkers.GRLDESIGNACI.ToString()))));

            // Request example for a partial search on the name: a filter with the Contains
            // operator and the upper-cased text, npag 1, asking only for the code and designation
            // fields.
            return consult;
        }
    }
}
