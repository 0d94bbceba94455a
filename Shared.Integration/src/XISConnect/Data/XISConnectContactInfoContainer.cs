/*
 * Wraps a single contact together with the shared credentials context in one "dataWSC" request
 * document.
 */
namespace Shared.Integration.XISConnect.Data
{
    using System.Xml.Serialization;

    [XmlRoot("dataWSC")]
    public class XISConnectContactInfoContainer
    {
        [XmlElement("contactInfoWSC")]
        public XISConnectContactInfo ContactInfo { get; set; }

        [XmlElement("contextWSC")]
        public XISConnectCredentials Credentials = XISConnectCredentials.SingleInstance;
    }
}
