/*
 * Looks up one member in the FCP member service. List builds a ConsultaSocio SOAP envelope from
 * the tax number and member number and posts it through an FCPWsConnectionAdapter. The reply's
 * WS_Message holds a second XML document as text, so it is parsed a second time, and its Socio
 * fields are read into a dictionary. Get is List's first result. Each call opens its own adapter,
 * so calls share no state. Every other member of the interface throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Shared.Integration.Common;
using Shared.Integration.FCP.Adapters;
using Shared.Integration.FCP.Data;
using Shared.Integration.Interfaces;
using Shared.Integration.Interfaces.Data;

namespace Shared.Integration.FCP
{
    /// <summary>
    /// Looks members up in the FCP member service by tax number and member number. The reply's
    /// WS_Message holds ListaSocios, whose Socio elements are the member's fields named by their
    /// Nome attribute; a member found has its number as ExternalID.
    /// </summary>
    public class FCPEntityIntegrator : IIntegrator<IDataEntity>
    {
        /// <summary>
        /// ConsultaSocio is in this namespace, while NIF and NumSocio are built from plain names
        /// and so carry no namespace.
        /// </summary>
        private static readonly XNamespace ws = "http://Ws_Site_SMA";
        private static readonly XNamespace soapenv = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Only the tax number is passed, so NumSocio goes out empty. When no member is found the
        /// result is null.
        /// </summary>
        public IDataEntity Get(string vat)
        {
            return List(vat).FirstOrDefault();
        }

        /// <summary>
        /// args: tax number, member number.
        /// </summary>
        public IEnumerable<IDataEntity> List(params string[] args)
        {
            // This list holds at most one entity.
            var list = new List<IDataEntity>();

            // A missing or null argument gives null content, so its element is written empty, for
            // example <NumSocio />.
            var envelope = new XDocument(
                new XElement(soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soapenv", soapenv),
                    new XAttribute(XNamespace.Xmlns + "ws", ws),
                    new XElement(soapenv + "Header"),
                    new XElement(soapenv + "Body",
                        new XElement(ws + "ConsultaSocio",
                            new XElement("NIF", args?.ElementAtOrDefault(0)),
                            new XElement("NumSocio", args?.ElementAtOrDefault(1))))));

            string fcpResp;
            using (var wsa = new FCPWsConnectionAdapter(Configuration.DataIntegrationConfig?.EndPointString))
            {
                // The envelope has to be written to the request stream before SubmitSoapRequest
                // reads the response.
                wsa.InsertSoapEnvelopeIntoWebRequest(envelope);
                fcpResp = wsa.SubmitSoapRequest();
            }

            // A blank reply gives an empty list.
            if (!string.IsNullOrWhiteSpace(fcpResp))
            {
                // The element is matched by its local name, so whatever namespace the reply uses
                // for WS_Message does not matter.
                var message = XDocument.Parse(fcpResp).Descendants().FirstOrDefault(e => e.Name.LocalName == "WS_Message");
                if (message != null && !string.IsNullOrWhiteSpace(message.Value))
                {
                    // Each Socio becomes one entry, for example <Socio Nome="NumSocio">123</Socio>
                    // becomes "NumSocio" → "123". Two Socio elements with the same Nome, or one
                    // with no Nome, make ToDictionary throw.
                    var fields = XDocument.Parse(message.Value).Descendants("ListaSocios").Descendants("Socio")
                        .ToDictionary(el => (string)el.Attribute("Nome"), el => el.Value);

                    // A reply without a non-blank NumSocio yields no entity.
                    if (fields.TryGetValue("NumSocio", out var numSocio) && !string.IsNullOrWhiteSpace(numSocio))
                    {
                        fields.TryGetValue("Nome", out var nome);
                        fields.TryGetValue("NIF", out var nif);
                        // The member number fills ID, ExternalID and MemberID. A missing Nome or
                        // NIF field leaves null.
                        list.Add(new FCPEntity { ID = numSocio, ExternalID = numSocio, MemberID = numSocio, FullName = nome, VatNo = nif });
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// The service is used only for lookups, so every member from here on throws.
        /// </summary>
        public Task<IDataEntity> GetAsync(string id)
        {
            throw new NotSupportedException();
        }

        public IDataEntity Find(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        public IDataEntity Find(params string[] args)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Insert(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Update(IDataEntity item)
        {
            throw new NotSupportedException();
        }

        public IOperationResult Delete(IDataEntity item)
        {
            throw new NotSupportedException();
        }
    }
}
