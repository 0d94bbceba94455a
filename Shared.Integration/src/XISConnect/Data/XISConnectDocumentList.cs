/*
 * Root collection element whose documentWSC children are the Items. The constructor starts Items
 * as an empty list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Data
{
    [XmlRoot("collection")]
    public class XISConnectDocumentList
    {
        public XISConnectDocumentList()
        {
            Items = new List<XISConnectDocument>();
        }

        [XmlElement("documentWSC")]
        public List<XISConnectDocument> Items { get; set; }

    }
}
