/*
 * A name and value pair, written as an additionalDataWSC element with name and stringValue
 * children.
 */
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Data
{
    [XmlRoot("additionalDataWSC")]
    public class XISConnectAdditionalData
    {
        [XmlElement("name")]
        public string Name { get; set; }

        [XmlElement("stringValue")]
        public string Value { get; set; }
    }
}
