/*
 * Queries a SOAP web service for entity data. CheckEntity sends a request document through
 * FCPWsConnectionAdapter to the configured endpoint and reads the response text. It then parses
 * the first WS_Message element's text as a nested XML document and looks for a matching Socio
 * entry. The result is desc, set to 0 at the start. The constructor supplies an
 * FCPEntityIntegrator as the entity integrator.
 */
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Shared.Integration.FCP.Adapters;
using Shared.Integration.Common;

namespace Shared.Integration.FCP
{
    public class FCPDataIntegrator : IDataIntegrator
    {
        public FCPDataIntegrator()
        {
            DataEntityIntegrator = new FCPEntityIntegrator();
        }

        public int CheckEntity(string socio)
        {
            int desc = 0;

            XDocument soapReqBody = new XDocument();

            string fcpResp = string.Empty;

            // The ?. yields a null endpoint when DataIntegrationConfig is null; the using block
            // disposes the adapter once the response has been read.
            using (FCPWsConnectionAdapter wsa = new FCPWsConnectionAdapter(Common.Configuration.DataIntegrationConfig?.EndPointString))
            {
                wsa.InsertSoapEnvelopeIntoWebRequest(soapReqBody);
                fcpResp = wsa.SubmitSoapRequest();
            }

            // An empty or whitespace response skips parsing and the method returns 0.
            if (!string.IsNullOrWhiteSpace(fcpResp))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading the response doesn't fetch external DTDs or entities.
                xmlDoc.XmlResolver = null;

                xmlDoc.LoadXml(fcpResp);

                var nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);

                nsmgr.AddNamespace("xmlns:ws", "http://Ws_Site_SMA");

                // Select a list of nodes using the namespace.

                XmlNodeList root = xmlDoc.SelectNodes("//WS_Message", nsmgr);

                // The unprefixed XPath matches WS_Message elements in no namespace, at any depth
                // in the response.
                int tot = root.Count;

                if (tot == 0)
                    return desc;

                // The first WS_Message holds an escaped XML document as text. If no such node
                // matches, the method has already returned 0.
                XDocument sociInfo = XDocument.Parse(root.Item(0).InnerText);

                // Matches the first Socio under ListaSocios whose Nome attribute equals the
                // literal "Nome"; a missing attribute casts to null and doesn't match.
                XElement dat = sociInfo.Descendants("ListaSocios").Descendants("Socio").Where(el => (string)el.Attribute("Nome") == "Nome").FirstOrDefault();

                // Null when no Socio matched; otherwise the concatenated text of the element.
                string n = dat?.Value;

            }

            return desc;
        }

        public IServiceCredentials Credentials { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public IIntegrator<IEnumerable<IDataConsent>> DataConsentsIntegrator { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
         
        public IIntegrator<IDataContent> DataContentIntegrator { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
         
        public IIntegrator<IDataDocument> DataDocumentIntegrator { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public IIntegrator<IDataEntity> DataEntityIntegrator { get; set; }
    }
}
