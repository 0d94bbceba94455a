using Shared.Integration.Zendelin.Adapters;
using Shared.Integration.Zendelin.Constants;
using Shared.Integration.Zendelin.Data;
using Shared.Integration.Zendelin.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Shared.Integration.Zendelin.Areas
{
    /// <summary>
    /// Classe de comportamento da interface ef_consulta relativo aos métodos relacionados com a GrlPais.
    /// </summary>
    public class ZendelinGrlPaisArea
    {
        /// <summary>
        /// Recolhe os dados para a GrlPais.
        /// </summary>
        /// <param name="codPais">Código do país.</param>
        /// <param name="desigPais">Designação do país.</param>
        /// <param name="sessionId">Identificação de sessão Zendelin.</param>
        /// <returns>Entidade de dados tipada ZendelinGrlPais.</returns>
        public ZendelinGrlPais Get(string codPais, string desigPais, string sessionId)
        {
            // Stays null when both arguments are blank or no GRLPAIS block comes back.
            ZendelinGrlPais result = null;

            // Null rather than empty if the operator key is absent from Markers.GrlOperators.
            var oper = string.Empty;

            // Create Soap envelope
            var envelope = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();

            // Exactly one filter: the country code takes priority over the designation.
            XDocument consult = null;
            // create consult to insert into soap envelope...
            if (!string.IsNullOrWhiteSpace(codPais)) 
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consult = CreatePaisAreaConsult(PaisMarkers.CODPAIS, oper, codPais, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigPais))
            {
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                // Designation input is upper-cased so the partial match ignores the caller's case.
                consult = CreatePaisAreaConsult(PaisMarkers.DESIGPAIS, oper, desigPais.ToUpper(), 1);
            }

            // If a valid consult exists...
            if (consult != null)
            {
                // ...add the consult block to the soap envelope...
                ZendelinSoapEnvelopeManager.AddConsultBlock(envelope, sessionId, consult.ToString());

                // ...setup the connection...
                string webResponse = string.Empty;
                // The connection is released before parsing begins.
                using (ZendelinWSConnectionAdapter zendelinWSConnectionAdapter = new ZendelinWSConnectionAdapter(null))
                {
                    // ...insert the soap envelope...
                    zendelinWSConnectionAdapter.InsertSoapEnvelopeIntoWebRequest(envelope);

                    // ...and proceed to get the result...
                    webResponse = zendelinWSConnectionAdapter.SubmitSoapRequest();
                }

                // The response needs two parses, SOAP first, then the escaped payload text. A
                // response without ef_consultaReturn throws instead of yielding null.
                List<XElement> innerBlockList = XElement.Parse(XDocument.Parse(webResponse)
                                .Descendants("ef_consultaReturn")?.FirstOrDefault().Value)
                                    ?.Descendants(Constants.GrlAreas.GRLPAIS.ToString())?.ToList();

                // evaluate result...
                result = ParseGrlPaisResult(innerBlockList?.FirstOrDefault());
            }

            // return the fetched data...
            return result;
        }

        /// <summary>
        /// Cria uma lista genérica a partir da resposta do serviço ZENDELIN.
        /// </summary>
        /// <param name="innerBlockList">Lista de elementos XML com a resposta do serviço ZENDELIN.</param>
        /// <returns>Lista genérica.</returns>
        private List<ZendelinGrlPais> ParseGrlPaisResults(List<XElement> innerBlockList)
        {
            // Always a list, empty when there is no input.
            List<ZendelinGrlPais> ret = new List<ZendelinGrlPais>();

            // if there are any results from consult...
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                // enumerate each element...
                foreach (var item in innerBlockList)
                {
                    // ...add the result into the return object...
                    ret.Add(ParseGrlPaisResult(item));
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
        private ZendelinGrlPais ParseGrlPaisResult(XElement innerBlock)
        {
            // Instantiate return object...
            ZendelinGrlPais ret = null;

            // if block exists...
            if (innerBlock != null)
            {
                // ...instantiate return object...
                ret = new ZendelinGrlPais();

                // The country code is kept as text, as returned, with no numeric conversion.
                var tmpXElem = innerBlock.Descendants(GrlPaisMarkers.GRLCODPAIS.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    ret.GrlCodPais = tmpXElem.Value;
                }

                tmpXElem = innerBlock.Descendants(GrlPaisMarkers.GRLDESIGPAIS.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    ret.GrlDesigPais = tmpXElem.Value;
                }
            }

            // Null only for a null block; missing fields stay unset.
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
        private static XDocument CreatePaisAreaConsult(PaisMarkers marker, string oper, string value, int npag = 1)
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
                        new XAttribute("aplic", Constants.GrlAreas.GRLPAIS.ToString()),
                        new XAttribute("npag", npag)),
                    filter,
                    new XElement("field", new XAttribute("name", Constants.GrlPaisMarkers.GRLCODPAIS.ToString())),
                    new XElement("field", new XAttribute("name", Constants.GrlPaisMarkers.GRLDESIGPAIS.ToString()))));

            // The field list must stay in step with the names read in ParseGrlPaisResult.
            return consult;
        }
    }
}
