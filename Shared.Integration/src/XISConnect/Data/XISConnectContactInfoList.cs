/*
 * Reads or writes a "collection" of contact elements, each held as one item of Items.
 */
namespace Shared.Integration.XISConnect.Data
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot("collection")]
    public class XISConnectContactInfoList
    {
        public XISConnectContactInfoList()
        {
            // A new list means Items is not null even when the XML has no contact elements.
            this.Items = new List<XISConnectContactInfo>();
        }

        [XmlElement("contactInfoWSC")]
        public List<XISConnectContactInfo> Items { get; set; }
    }
}
