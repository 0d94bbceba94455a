/*
 * Wraps one document together with the shared credentials context in a "dataWSC" request document.
 */
namespace Shared.Integration.XISConnect.Data
{
    using System.Xml.Serialization;

    [XmlRoot("dataWSC")]
    public class XISConnectDocumentContainer
    {
        [XmlElement("documentWSC")]
        public XISConnectDocument DataDocument { get; set; }

        [XmlElement("contextWSC")]
        public XISConnectCredentials Credentials = XISConnectCredentials.SingleInstance;
    }
}
