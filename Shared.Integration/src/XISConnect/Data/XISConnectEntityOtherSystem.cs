/*
 * Pairs the name of another system with the entity's identifier in that system, written as
 * otherSystemName and externalID.
 */
using System.Xml.Serialization;

namespace Shared.Integration.XISConnect.Data
{

    [XmlRoot("entityOtherSystemWSC")]
    public class XISConnectEntityOtherSystem
    {
        [XmlElement("otherSystemName")]
        public string SystemName { get; set; }

        [XmlElement("externalID")]
        public string SystemID { get; set; }
    }
}
