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
    /// Classe de comportamento da interface ef_consulta relativo aos métodos relacionados com a GrlFreg.
    /// </summary>
    public class ZendelinGrlFregArea
    {
        /// <summary>
        /// Recolhe os dados para a GrlFreg.
        /// </summary>
        /// <param name="freg">Código da freguesia.</param>
        /// <param name="desigFreg">Designação da freguesia.</param>
        /// <param name="nivelFreg">Nível da freguesia.</param>
        /// <param name="sessionId">Identificação de sessão Zendelin.</param>
        /// <returns>Entidade de dados tipada ZendelinGrlFreg.</returns>
        public ZendelinGrlFreg Get(string freg, string desigFreg, string nivelFreg, string sessionId)
        {
            // Stays null when no search argument is given or when the response holds no matching
            // block, so callers must handle a null return as "not found".
            ZendelinGrlFreg result = null;

            // TryGetValue leaves this as null, not empty, when the operator key is missing from
            // Markers.GrlOperators, and the filter is then built with that null operator.
            var oper = string.Empty;

            // Create Soap envelope
            var envelope = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();

            // Only one filter is ever sent: the first non-blank argument wins, in the order code,
            // designation, level.
            XDocument consult = null;
            // create consult to insert into soap envelope...
            if (!string.IsNullOrWhiteSpace(freg))
            {
                // Code and level are matched exactly and sent as given, without case conversion.
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consult = CreateFregAreaConsult(FregMarkers.FREGUESIA, oper, freg, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigFreg))
            {
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                // The designation is upper-cased before a partial match, so mixed-case input still
                // finds stored names; ToUpper uses the current culture.
                consult = CreateFregAreaConsult(FregMarkers.DESIGFREG, oper, desigFreg.ToUpper(), 1);
            }
            else if (!string.IsNullOrWhiteSpace(nivelFreg))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consult = CreateFregAreaConsult(FregMarkers.NIVELFREG, oper, nivelFreg, 1);
            }

            // If a valid consult exists...
            if (consult != null)
            {
                // ...add the consult block to the soap envelope...
                ZendelinSoapEnvelopeManager.AddConsultBlock(envelope, sessionId, consult.ToString());

                // ...setup the connection...
                string webResponse = string.Empty;
                // The connection is disposed as soon as the response string is read, before any
                // parsing, so parse failures below cannot leave it open.
                using (ZendelinWSConnectionAdapter zendelinWSConnectionAdapter = new ZendelinWSConnectionAdapter(null))
                {
                    // ...insert the soap envelope...
                    zendelinWSConnectionAdapter.InsertSoapEnvelopeIntoWebRequest(envelope);

                    // ...and proceed to get the result...
                    webResponse = zendelinWSConnectionAdapter.SubmitSoapRequest();
                }

                // The service returns its payload as escaped XML text inside ef_consultaReturn, so
                // the response is parsed twice: once as SOAP, then the inner text as its own
                // document. A response without ef_consultaReturn throws here, because
                // FirstOrDefault returns null and .Value is read without a null check.
                List<XElement> innerBlockList = XElement.Parse(XDocument.Parse(webResponse)
                                .Descendants("ef_consultaReturn")?.FirstOrDefault().Value)
                                    ?.Descendants(Constants.GrlAreas.GRLFFREG.ToString())?.ToList();

                // evaluate result...
                result = ParseGrlFregResult(innerBlockList?.FirstOrDefault());
            }

            // return the fetched data...
            return result;
        }

        /// <summary>
        /// Cria uma lista genérica a partir da resposta do serviço ZENDELIN.
        /// </summary>
        /// <param name="innerBlockList">Lista de elementos XML com a resposta do serviço ZENDELIN.</param>
        /// <returns>Lista genérica.</returns>
        private List<ZendelinGrlFreg> ParseGrlFregResults(List<XElement> innerBlockList)
        {
            // Always returns a list, empty for null or empty input, never null.
            List<ZendelinGrlFreg> ret = new List<ZendelinGrlFreg>();

            // if there are any results from consult...
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                // enumerate each element...
                foreach (var item in innerBlockList)
                {
                    // ...add the result into the return object...
                    ret.Add(ParseGrlFregResult(item));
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
        private ZendelinGrlFreg ParseGrlFregResult(XElement innerBlock)
        {
            // Instantiate return object...
            ZendelinGrlFreg ret = null;

            // if block exists...
            if (innerBlock != null)
            {
                // ...instantiate return object...
                ret = new ZendelinGrlFreg();

                // Each field is optional; a missing element leaves the property at its default
                // instead of failing the whole record.
                var tmpXElem = innerBlock.Descendants(GrlFregMarkers.GRLFREGUESIA.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    ret.GrlFreguesia = tmpXElem.Value;
                }

                tmpXElem = innerBlock.Descendants(GrlFregMarkers.GRLDESIGFREG.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    ret.GrlDesigFreg = tmpXElem.Value;
                }

                tmpXElem = innerBlock.Descendants(GrlFregMarkers.GRLNIVELFREG.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    // A non-numeric or empty level becomes 0, so 0 can mean both "absent" and
                    // "unparseable".
                    Int32 intValue = 0;
                    Int32.TryParse(tmpXElem.Value, out intValue);
                    ret.GrlNivelFreg = intValue;
                }

                tmpXElem = innerBlock.Descendants(GrlFregMarkers.GRLDESIGCONCFRG.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    ret.GrlDesigConcFrg = tmpXElem.Value;
                }
            }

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
        private static XDocument CreateFregAreaConsult(FregMarkers marker, string oper, string value, int npag = 1)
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
                        new XAttribute("aplic", Constants.GrlAreas.GRLFFREG.ToString()),
                        new XAttribute("npag", npag)),
                    filter,
                    new XElement("field", new XAttribute("name", Constants.GrlFregMarkers.GRLFREGUESIA.ToString())),
                    new XElement("field", new XAttribute("name", Constants.GrlFregMarkers.GRLDESIGFREG.ToString())),
                    new XElement("field", new XAttribute("name", Constants.GrlFregMarkers.GRLNIVELFREG.ToString())),
                    new XElement("field", new XAttribute("name", Constants.GrlFregMarkers.GRLDESIGCONCFRG.ToString()))));

            // Example result for code "0101": a requests element with id 1, a fields element
            // naming the area with npag 1, a filter element holding the Equals operator and 0101,
            // and one field element for each of the four columns read back by ParseGrlFregResult.
            return consult;
        }
    }
}
