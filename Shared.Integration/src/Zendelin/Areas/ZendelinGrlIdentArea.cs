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
    /// Classe de comportamento da interface ef_consulta relativo aos métodos relacionados com a GrlIdent.
    /// </summary>
    public class ZendelinGrlIdentArea
    {
        /// <summary>
        /// Recolhe os dados para a GrlIdent.
        /// </summary>
        /// <param name="codTpIdent">Código do tipo de identificação.</param>
        /// <param name="desigIdent">Designação do tipo de identificação.</param>
        /// <param name="sessionId">Identificação de sessão Zendelin.</param>
        /// <returns>Entidade de dados tipada ZendelinGrlIdent.</returns>
        public ZendelinGrlIdent Get(string codTpIdent, string desigIdent, string sessionId)
        {
            // Stays null when both search arguments are blank or the response holds no GRLIDENT
            // block.
            ZendelinGrlIdent result = null;

            // Left null, not empty, if the operator key is missing from Markers.GrlOperators.
            var oper = string.Empty;

            // Create Soap envelope
            var envelope = ZendelinSoapEnvelopeManager.CreateZendelinAceSoapEnvelope();

            // Only one filter is sent: the code takes priority over the designation when both are
            // given.
            XDocument consult = null;
            // create consult to insert into soap envelope...
            if (!string.IsNullOrWhiteSpace(codTpIdent))
            {
                Markers.GrlOperators.TryGetValue("Equals", out oper);
                consult = CreateIdentAreaConsult(IdentMarkers.CODTPIDENT, oper, codTpIdent, 1);
            }
            else if (!string.IsNullOrWhiteSpace(desigIdent))
            {
                // Partial designation searches are upper-cased first so matching does not depend
                // on input case.
                Markers.GrlOperators.TryGetValue("Contains", out oper);
                consult = CreateIdentAreaConsult(IdentMarkers.DESIGIDENT, oper, desigIdent.ToUpper(), 1);
            }

            // If a valid consult exists...
            if (consult != null)
            {
                // ...add the consult block to the soap envelope...
                ZendelinSoapEnvelopeManager.AddConsultBlock(envelope, sessionId, consult.ToString());

                // ...setup the connection...
                string webResponse = string.Empty;
                // Disposed before parsing, so the connection is released even if the response
                // turns out to be malformed.
                using (ZendelinWSConnectionAdapter zendelinWSConnectionAdapter = new ZendelinWSConnectionAdapter(null))
                {
                    // ...insert the soap envelope...
                    zendelinWSConnectionAdapter.InsertSoapEnvelopeIntoWebRequest(envelope);

                    // ...and proceed to get the result...
                    webResponse = zendelinWSConnectionAdapter.SubmitSoapRequest();
                }

                // The payload is XML carried as text inside ef_consultaReturn and needs a second
                // parse. A missing ef_consultaReturn throws, since .Value is read from a possibly
                // null element.
                List<XElement> innerBlockList = XElement.Parse(XDocument.Parse(webResponse)
                                .Descendants("ef_consultaReturn")?.FirstOrDefault().Value)
                                    ?.Descendants(Constants.GrlAreas.GRLIDENT.ToString())?.ToList();

                // evaluate result...
                result = ParseGrlIdentResult(innerBlockList?.FirstOrDefault());
            }

            // return the fetched data...
            return result;
        }

        /// <summary>
        /// Cria uma lista genérica a partir da resposta do serviço ZENDELIN.
        /// </summary>
        /// <param name="innerBlockList">Lista de elementos XML com a resposta do serviço ZENDELIN.</param>
        /// <returns>Lista genérica.</returns>
        private List<ZendelinGrlIdent> ParseGrlIdentResults(List<XElement> innerBlockList)
        {
            // Returns an empty list, never null, when there are no blocks.
            List<ZendelinGrlIdent> ret = new List<ZendelinGrlIdent>();

            // if there are any results from consult...
            if (innerBlockList != null && innerBlockList.Count > 0)
            {
                // enumerate each element...
                foreach (var item in innerBlockList)
                {
                    // ...add the result into the return object...
                    ret.Add(ParseGrlIdentResult(item));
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
        private ZendelinGrlIdent ParseGrlIdentResult(XElement innerBlock)
        {
            // Instantiate return object...
            ZendelinGrlIdent ret = null;

            // if block exists...
            if (innerBlock != null)
            {
                // ...instantiate return object...
                ret = new ZendelinGrlIdent();

                // The type code is numeric; an empty or non-numeric value is stored as 0.
                var tmpXElem = innerBlock.Descendants(GrlIdentMarkers.GRLCODTPIDENT.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    Int32 intValue = 0;
                    Int32.TryParse(tmpXElem.Value, out intValue);
                    ret.GrlCodTpIdent = intValue;
                }

                tmpXElem = innerBlock.Descendants(GrlIdentMarkers.GRLDESIGIDENT.ToString())?.FirstOrDefault();
                if (tmpXElem != null)
                {
                    ret.GrlDesigIdent = tmpXElem.Value;
                }
            }

            // Null only when no block was passed; otherwise an object whose missing fields keep
            // their defaults.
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
        private static XDocument CreateIdentAreaConsult(IdentMarkers marker, string oper, string value, int npag = 1)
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
                        new XAttribute("aplic", Constants.GrlAreas.GRLIDENT.ToString()),
                        new XAttribute("npag", npag)),
                    filter,
                    new XElement("field", new XAttribute("name", Constants.GrlIdentMarkers.GRLCODTPIDENT.ToString())),
                    new XElement("field", new XAttribute("name", Constants.GrlIdentMarkers.GRLDESIGIDENT.ToString()))));

            // The requested field names must match those read in ParseGrlIdentResult, or the
            // parsed values stay empty.
            return consult;
        }
    }
}
