/*
 * Root collection element whose entityWSC children are the Items. The constructor starts Items
 * empty, so a new instance has a non-null list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Data
{
    [XmlRoot("collection")]
    public class XISConnectIdentityList
    {
        public XISConnectIdentityList()
        {
            Items = new List<XISConnectEntity>();
        }

        [XmlElement("entityWSC")]
        public List<XISConnectEntity> Items { get; set; }
        
    }
}
